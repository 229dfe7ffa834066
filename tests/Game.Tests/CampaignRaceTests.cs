using System;
using Xunit;

public class CampaignRaceTests
{
    const string ToFight = Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\n" +
            "until UI_newCarMap/UIPanel\n" +
            "wait 1\n" +
            "click UI_newCarMap/UIPanel/Section/btnBig1\n" +
            "until UI_SmallMap1/UIPanel\n" +
            "wait 1\n" +
            "click UI_SmallMap1/UIPanel/btnSmall1\n" +
            "until UI_carFight\n" +
            "wait 1\n" +
            "";

    [Fact]
    public void AWonMapRacePaysItsRewardAndReturnsToTheGarage()
    {
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        string output = Session.Run(ToFight +
            "click UI_carFight/btnStartFight\n" +
            "until UI_carDuihua/moveObj\n" +
            "click UI_carDuihua/objBj\n" +
            "wait 1\n" +
            "click UI_carDuihua/objBj\n" +
            "wait 1\n" +
            "click UI_carDuihua/objBj\n" +
            "wait 10\n" +
            "click UI_carDial1/Speed/btnStart OnPress\n" +
            "wait 2\n" +
            Session.ShiftToTheResult +
            "click UI_carResult/panelResult/btnBack\n" +
            "until UI_carMain/objTop/objSilver/labSilver 20,200\n" +
            "until UI_carMain/objTop/objOil/labOil 15/30",
            Session.Player("PlayerData.OilCd=" + now));
        Assert.Contains("resultIco sprite=win", output);
        Assert.Contains("labMoney label=\"200\"", output);
        Assert.Contains("until UI_carMain/objTop/objSilver/labSilver 20,200: shown", output);
        Assert.Contains("until UI_carMain/objTop/objOil/labOil 15/30: shown", output);
    }

    [Fact]
    public void QuittingARaceFromThePauseNoticeGoesBackWithoutAReward()
    {
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        string output = Session.Run(ToFight +
            "click UI_carFight/btnStartFight\n" +
            "until UI_carDial1/Speed\n" +
            "wait 2\n" +
            "key Escape\n" +
            "until UI_Notice/Panel02/noticeInfo Text 265\n" +
            "click UI_Notice/Panel02/btnYES2\n" +
            "until UI_carMain/objTop/objOil/labOil 15/30\n" +
            "wait 1\n" +
            "show",
            Session.Player("PlayerData.OilCd=" + now));
        Assert.Contains("until UI_Notice/Panel02/noticeInfo Text 265: shown", output);
        Assert.Contains("until UI_carMain/objTop/objOil/labOil 15/30: shown", output);
        Assert.Contains("labSilver label=\"20,000\"", output);
        Assert.DoesNotContain("UI_carResult", output);
    }

    [Fact]
    public void ARaceWithTooLittleFuelIsRefused()
    {
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        string output = Session.Run(ToFight + "click UI_carFight/btnStartFight\nwait 1\nshow",
            Session.Player("PlayerData.OilCd=" + now, "PlayerData.Oil=2"));
        Assert.Contains("Label label=\"Text 55\"", output);
        Assert.DoesNotContain("changeto=track01", output);
    }
}
