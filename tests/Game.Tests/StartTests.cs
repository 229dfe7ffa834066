using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheLoginScreenAfterTheVersionCheck()
    {
        string output = Session.Run("until UI_carLogin/objLogin\nshow");
        Assert.Contains("until UI_carLogin/objLogin: shown", output);
        Assert.Contains("labVer label=\"1.0.0.0\"", output);
    }

    [Fact]
    public void LogInThroughGateAndServerListReachesTheGarage()
    {
        string output = Session.Run(Session.LogIn + "wait 1\nshow");
        Assert.Contains("until UI_carMain/objTop: shown", output);
        Assert.Contains("labCarName label=\"Falcon GT\"", output);
        Assert.Contains("labGold label=\"500\"", output);
        Assert.Contains("playerName label=\"Tester\"", output);
    }
}
