/*
 * Walks through task, liveness, activity and achievement rewards after log-in and checks that each
 * pays once. The checks cover the silver label after the claim, the claim control being gone or
 * refused afterwards, and the screens that follow. Seeded task and activity rows and the race map
 * decide which rewards are ready.
 */
using Xunit;

public class TaskTests
{
    [Fact]
    public void HandingInADoneTaskPaysItsRewardAndShowsItsPopup()
    {
        // Task 100001 is seeded with 2 and its prize shows 500; after the hand-in the script waits
        // for silver 20,600, the focus popup and task 100007 in the list.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent1\n" +
            "until UI_carTask/ScrollView/UIGrid/task100001/prize01/prizeNum 500\n" +
            "wait 1\n" +
            "click UI_carTask/ScrollView/UIGrid/task100001/btnstage\n" +
            "until UI_carMain/objTop/objSilver/labSilver 20,600\n" +
            "until UI_CarFocus\nuntil UI_carTask/ScrollView/UIGrid/task100007",
            Session.Player("task=100001,2"));
        Assert.Contains("prizeNum 500: shown", output);
        Assert.Contains("labSilver 20,600: shown", output);
        Assert.Contains("until UI_CarFocus: shown", output);
        Assert.Contains("task100007: shown", output);
    }

    [Fact]
    public void AWonRaceFinishesItsTaskAndOpensALivenessBoxOnce()
    {
        // The task starts seeded with 1, and a won race on the first small map makes its row read
        // (1/1). Two return clicks then lead back to the garage's side list.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel\nwait 1\n" +
            "click UI_newCarMap/UIPanel/Section/btnBig1\nuntil UI_SmallMap1/UIPanel\nwait 1\n" +
            "click UI_SmallMap1/UIPanel/btnSmall1\nuntil UI_carFight\nwait 1\n" +
            "click UI_carFight/btnStartFight\nuntil UI_carDuihua/moveObj\n" +
            "click UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\nwait 10\n" +
            "click UI_carDial1/Speed/btnStart OnPress\nwait 2\n" +
            Session.ShiftToTheResult +
            "click UI_carResult/panelResult/btnBack\nuntil UI_MapTask/task1/Label2 (1/1)\nwait 1\n" +
            "click UI_carMain/objTop/objReturn/btnReturn\nwait 1\nclick UI_carMain/objTop/objReturn/btnReturn\nwait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent3\n" +
            "until UI_carLiveness/R/box1/box1 1jixiangzi\n" +
            "click UI_carLiveness/R/btnGet\n" +
            "until UI_carLiveness/R/box1/box1 1ji_lingqu\nuntil UI_carMain/objTop/objSilver/labSilver 20,400\nwait 1\nshow",
            Session.Player("task=100001,1"));
        Assert.Contains("Label2 (1/1): shown", output);
        string after = output.Substring(output.LastIndexOf("> show"));
        Assert.Contains("labNum2 label=\"1/1\"", after);
        Assert.Contains("labSilver label=\"20,400\"", after);
        Assert.Contains("box2 sprite=2jixiangzi_hui", after);
        // After the first box is taken, the second stays grey and no btnGet is left in the dump.
        Assert.DoesNotContain("btnGet", after);
    }

    [Fact]
    public void ADoneActivityPaysOnce()
    {
        // Path to the first activity row, joined with each button inside it.
        const string Row = "UI_carActivity/ScrollView/Grid/activity1/";
        // With this seeded race map the activity screen opens; with the default player, as in the
        // next test, it does not.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent2\n" +
            "until " + Row + "objLeft/LabelNum (1/1)\nwait 1\n" +
            "click " + Row + "objRight/btnInfo\nuntil UI_carActivity/objInfo/labInfo Race once\n" +
            "click " + Row + "objRight/btnR\n" +
            "until UI_carMain/objTop/objSilver/labSilver 20,100\nwait 1\nshow",
            Session.Player("PlayerData.RaceMap=101061", "act=1,1,2"));
        string after = output.Substring(output.LastIndexOf("> show"));
        Assert.Contains("labSilver label=\"20,100\"", after);
        // Progress is read from the last dump along with the paid silver, and btnR must be gone so
        // that no second payout can be asked for.
        Assert.Contains("ProgressNum label=\"130/2500\"", after);
        Assert.DoesNotContain("btnR", after);
    }

    [Fact]
    public void ActivitiesStayShutBeforeTheirMapRace()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent2\n" +
            "until UI_Notice/Panel00/Label Text 252\nwait 1\nshow");
        Assert.Contains("Label Text 252: shown", output);
        // The activity screen must not appear anywhere in the output.
        Assert.DoesNotContain("UI_carActivity", output);
    }

    [Fact]
    public void AReachedAchievementIsTakenOnceAndAnUnreachedOneNot()
    {
        const string Grid = "UI_carAchieve/PanelView/ScrollView/UIGrid/";
        // Achievement 1004 under btnZonghe is ready and gets taken; 1002 under btnChexing is not
        // reached, so its click must be refused and silver must stay at 20,200.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent5\nwait 1\n" +
            "click UI_carAchieve/btnZonghe\nuntil " + Grid + "1004/btnGet/btnIco lj_cj_lingqu\n" +
            "click " + Grid + "1004/btnGet\n" +
            "until " + Grid + "1004/btnGet/btnIco lj_cj_yilingqu\n" +
            "click UI_carAchieve/btnChexing\nuntil " + Grid + "1002/btnGet/btnIco lj_cj_weidacheng\n" +
            "click " + Grid + "1002/btnGet\nwait 1\nshow");
        Assert.Contains("1004/btnGet/btnIco lj_cj_yilingqu: shown", output);
        Assert.Contains("click refused: 2DUI/" + Grid + "1002/btnGet", output);
        Assert.Contains("labSilver label=\"20,200\"", output.Substring(output.LastIndexOf("> show")));
    }
}
