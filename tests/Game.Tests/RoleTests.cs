using System.Linq;
using Xunit;

public class RoleTests
{
    [Fact]
    public void APlayerWithNoNameCreatesOneAndReachesTheGarage()
    {
        // An empty name is tried first, and the dump after that start must show the Text 202 label
        // before Racer is typed.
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
        // The head icon follows the girl button pressed before the name was typed.
        Assert.Contains("icoHead sprite=woman_tou_", output);
    }
}

public class TutorialTests
{
    [Fact]
    public void ANewPlayerDrivesBothGuideRacesThenNamesACharacter()
    {
        GameServer.PlayerState player = Session.Player("PlayerData.GuideState=0", "PlayerData.Nickname=");
        // The shared gear-shifting script is pointed at the guide's dial and stripped of its
        // closing wait and show, so the script goes straight on to the UI_carDrama pictures. Those
        // pictures take seven clicks before the name entry appears.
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
        // Both guide races and the naming together move the stage from 0 to 1.
        Assert.Equal(1u, player.Data.GuideState);
    }
}

public class GarageGuideTests
{
    /// <summary>
    /// Waits for the result panel plus one second; both the practice race and stage three use it.
    /// </summary>
    const string Race = "until UI_carResult/panelResult\nwait 1\n";
    /// <summary>Stage 3, from the older map's first section to the rival's word after the race.</summary>
    const string StageThree =
        "until UI_carMap/animation/btnSection1\nwait 1\nclick UI_carMap/animation/btnSection1\nwait 1\n" +
        "click UI_carTrack/objTrack1\nwait 1\n" +
        "click UI_HMD3/btnGo\nuntil UI_carReport/btnBegin\nwait 1\n" +
        "click UI_carReport/btnBegin\nwait 1\n" +
        "click UI_carChoose/btnOperate\n" +
        "until UI_carDuihua/moveObj\nclick UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\n" + Race +
        "click UI_carResult/panelResult\nuntil UI_HMD4/TX/labInfo\n";

    [Fact]
    public void StagesOneToThreeBuyACarPracticeAndRaceTheRivalWhoHasAWord()
    {
        // Starts at stage 1; buying the car, the practice race and stage three together carry it
        // to stage 4.
        GameServer.PlayerState player = Session.Player("PlayerData.GuideState=1");
        // The drag onto name2 picks the car that the buy button then pays for, and the practice
        // race ticks its checkbox before it starts.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnChoose\n" +
            "until UI_Guide/labInfo Each tier has its cars\nclick UI_Guide/btnNext\nwait 1\n" +
            "drag UI_carShop/carChoose/nameShow/moveObj/name2\nwait 1\n" +
            "click UI_carShop/panelLeft/BuyOrChange/btn_buy\n" +
            "until UI_carMap/btnPractice\nclick UI_carMap/btnPractice\nwait 1\n" +
            "click UI_carPractice/btnnandu1\nwait 1\n" +
            "click UI_carPractice/btnPlay\nwait 1\n" +
            "click UI_carChoose/Checkbox CheckBox\nclick UI_carChoose/btnOperate\n" + Race +
            "click UI_carResult/panelResult/btnBack\n" + StageThree + "wait 1\nshow\n" +
            "click UI_HMD4/btnOk\nwait 1\n" +
            "click UI_carResult/panelResult/btnBack\nuntil UI_carMain/objTop\nwait 2",
            player);
        // The car id that the drag and the buy left as the current car.
        Assert.Equal(1000002u, player.Data.Curcar);
        Assert.Contains("changeto=track01", output);
        Assert.Contains("labName label=\"Rival 1\"", output);
        Assert.Contains("nowGuideID=2031", output);
        Assert.Equal(4u, player.Data.GuideState);
    }

    [Fact]
    public void StageThreeOnItsOwnRunsTheRivalsFirstRaceInFull()
    {
        // Stage three alone needs only the log-in and the shared script, and it takes the stage
        // from 3 to 4.
        GameServer.PlayerState player = Session.Player("PlayerData.GuideState=3");
        string output = Session.Run(Session.LogIn + StageThree, player);
        Assert.Contains("until UI_HMD4/TX/labInfo: shown", output);
        Assert.Equal(4u, player.Data.GuideState);
    }

    [Fact]
    public void StageFourLeadsThroughTheRaceMapToAFight()
    {
        GameServer.PlayerState player = Session.Player("PlayerData.GuideState=4");
        // Opens the first big section and its first small map; the guide's difficulty tip must be
        // dismissed before the fight button is clicked.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel\nwait 1\n" +
            "click UI_newCarMap/UIPanel/Section/btnBig1\nuntil UI_SmallMap1/UIPanel\nwait 1\n" +
            "click UI_SmallMap1/UIPanel/btnSmall1\n" +
            "until UI_Guide/labInfo Pick a difficulty\nclick UI_Guide/btnNext\nwait 1\n" +
            "click UI_carFight/btnStartFight\nuntil UI_carDuihua/moveObj",
            player);
        Assert.Contains("until UI_carDuihua/moveObj: shown", output);
        Assert.Equal(5u, player.Data.GuideState);
    }

    [Fact]
    public void StageFiveClaimsTheFirstTask()
    {
        // Seeds task 100001 with 2, as in the task tests' hand-in, so stage five has a finished
        // task to claim from the task list.
        GameServer.PlayerState player = Session.Player("PlayerData.GuideState=5", "task=100001,2");
        string output = Session.Run(Session.LogIn +
            "until UI_Guide/labInfo Your first task is done\nclick UI_Guide/btnNext\nwait 2\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent1\n" +
            "until UI_carTask/ScrollView/UIGrid/task100001/btnstage\nwait 1\n" +
            "click UI_carTask/ScrollView/UIGrid/task100001/btnstage\nwait 1",
            player);
        Assert.Contains("until UI_carTask/ScrollView/UIGrid/task100001/btnstage: shown", output);
        Assert.Equal(6u, player.Data.GuideState);
    }

    [Fact]
    public void StageSixUpgradesThePartTheMapUnlockedAndEndsTheGuide()
    {
        // Seeds the race map 101013 and expects one upgrade in the workshop to move the stage from
        // 6 to 7.
        GameServer.PlayerState player = Session.Player("PlayerData.GuideState=6", "PlayerData.RaceMap=101013");
        string output = Session.Run(Session.LogIn + "wait 2\n" +
            "click UI_carMain/objBottom/btnRefit\n" +
            "until UI_Guide/labInfo The workshop tunes your car\nclick UI_Guide/btnNext\nwait 1\n" +
            "click UI_carMake/mainBottom/btnupgrade\nwait 1\n" +
            "click UI_carMake/UI_carGrade/upgrade/priceobj/btnUpdate\n" +
            "until UI_Guide/labInfo The car is faster now\nclick UI_Guide/btnNext\nwait 1",
            player);
        // Guide id 2101 must have been printed during the workshop steps.
        Assert.Contains("nowGuideID=2101", output);
        Assert.Equal(7u, player.Data.GuideState);
    }
}
