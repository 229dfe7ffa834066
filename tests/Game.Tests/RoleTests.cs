using System.Linq;
using Xunit;

public class RoleTests
{
    [Fact]
    public void APlayerWithNoNameCreatesOneAndReachesTheGarage()
    {
        string output = Session.Run(
            Session.LogIn.Replace("until UI_carMain/objTop\n", "until UI_RoleChoose/obj\n") +
            "click UI_RoleChoose/btnGirl\n" +
            "type UI_RoleChoose/obj/Input\n" +
            "click UI_RoleChoose/btnStart\n" +
            "wait 1\n" +
            "show\n" +
            "type UI_RoleChoose/obj/Input Racer\n" +
            "click UI_RoleChoose/btnStart\n" +
            "until UI_carMain/objTop\n" +
            "wait 1\n" +
            "show",
            Session.Player("PlayerData.Nickname="), "--guide", "false");
        Assert.Contains("Label label=\"Text 202\"", output);
        Assert.Contains("playerName label=\"Racer\"", output);
        Assert.Contains("icoHead sprite=woman_tou_", output);
    }
}

public class TutorialTests
{
    [Fact]
    public void ANewPlayerDrivesBothGuideRacesThenNamesACharacter()
    {
        GameServer.PlayerState player = Session.Player("PlayerData.GuideState=0", "PlayerData.Nickname=");
        string output = Session.Run(
            Session.LogIn.Replace("until UI_carMain/objTop\n", "until UI_Guide/labInfo Welcome to the garage\nwait 1\n") +
            "click UI_GuidecarMain/btnGame\n" +
            "click UI_Guide/btnNext\nwait 0.5\nclick UI_Guide/btnNext\nwait 0.5\nclick UI_Guide/btnNext\nwait 0.5\n" +
            "click UI_GuidecarMain/btnGame\n" +
            "until UI_Guide3/tip/labInfo Hold the pedal to rev the engine\n" +
            "press UI_carDial6/Speed/btnStart down\n" +
            "click UI_carDial6/Speed/btnStart OnPress\n" +
            "until UI_Guide3/tip/labInfo Shift up in the green zone\n" +
            "click UI_carDial6/Speed/btnShiftUp\nwait 1\n" +
            "until UI_Guide3/tip/labInfo Shift up in the green zone\n" +
            "click UI_carDial6/Speed/btnShiftUp\nwait 3\n" +
            "click UI_carDial6/Speed/btnShiftUp\nwait 3\n" +
            "click UI_carDial6/Speed/btnShiftUp\n" +
            "until UI_Guide/labInfo Well driven; one more race\nwait 1\n" +
            "click UI_Guide/btnNext\nwait 1\n" +
            "click UI_GuidecarMain/btnGame\n" +
            "until UI_carDial6/Speed/btnStart\nwait 10\n" +
            "click UI_carDial6/Speed/btnStart OnPress\nwait 2\n" +
            Session.ShiftToTheResult.Replace("UI_carDial1", "UI_carDial6").Replace("until UI_carResult/panelResult\nwait 2\nshow\n", "") +
            "until UI_carDrama/showPic\n" +
            string.Concat(Enumerable.Repeat("click UI_carDrama/showPic\n", 7)) +
            "until UI_RoleChoose/obj\n" +
            "type UI_RoleChoose/obj/Input Rookie\n" +
            "click UI_RoleChoose/btnStart\n" +
            "until UI_carMain/objTop\nwait 1\nshow",
            player);
        // The first click on Race comes before the guide points at it, and starts nothing.
        Assert.Equal(2, output.Split("changeto=track01").Length - 1);
        Assert.Contains("until UI_Guide/labInfo Well driven; one more race: shown", output);
        Assert.Contains("playerName label=\"Rookie\"", output);
        Assert.Equal(1u, player.Data.GuideState);
    }
}

public class OlderMapTests
{
    [Fact]
    public void TheGarageGuideOpensTheOlderMapWhoseFirstSectionFetchesItsRaces()
    {
        GameServer.PlayerState player = Session.Player("PlayerData.GuideState=1", "PlayerData.RaceMap=101031");
        string output = Session.Run(Session.LogIn.Replace("until UI_carMain/objTop\n", "until UI_carMap/animation/btnSection1/labName Boss 1\nwait 1\n") +
            "click UI_carMap/animation/btnSection1\n" +
            "until UI_Guide/labInfo Each section holds its races\n" +
            "click UI_Guide/btnNext\nwait 1\n" +
            "click UI_carMap/btnBack\nuntil UI_carMain/objTop\nwait 1",
            player);
        Assert.Contains("mm id is : 101023", output);
        Assert.DoesNotContain("mm id is : 101031", output);
        Assert.Contains("until UI_carMain/objTop: shown", output);
        Assert.Equal(2u, player.Data.GuideState);
    }
}

