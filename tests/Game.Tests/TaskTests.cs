using Xunit;

public class TaskTests
{
    [Fact]
    public void HandingInADoneTaskPaysItsRewardAndShowsItsPopup()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent1\n" +
            "until UI_carTask/ScrollView/UIGrid/task100001/prize01/prizeNum 500\n" +
            "wait 1\n" +
            "click UI_carTask/ScrollView/UIGrid/task100001/btnstage\n" +
            "until UI_carMain/objTop/objSilver/labSilver 20,500\n" +
            "until UI_CarFocus",
            Session.Player("task=100001,2"));
        Assert.Contains("prizeNum 500: shown", output);
        Assert.Contains("labSilver 20,500: shown", output);
        Assert.Contains("until UI_CarFocus: shown", output);
    }

    [Fact]
    public void AWonRaceFinishesItsTaskAndOpensALivenessBoxOnce()
    {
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
            "until UI_carLiveness/R/box1/box1 1ji_lingqu\nwait 1\nshow",
            Session.Player("task=100001,1"));
        Assert.Contains("Label2 (1/1): shown", output);
        string after = output.Substring(output.LastIndexOf("> show"));
        Assert.Contains("labNum2 label=\"1/1\"", after);
        Assert.Contains("labSilver label=\"20,400\"", after);
        Assert.Contains("box2 sprite=2jixiangzi_hui", after);
        Assert.DoesNotContain("btnGet", after);
    }
}
