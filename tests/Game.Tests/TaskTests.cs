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
}
