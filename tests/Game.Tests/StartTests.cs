/*
 * Starts the Player through Session with scripted device commands and checks its login flow by
 * searching the printed text: the version label, a log-in that reaches the garage, recovery from a
 * refused connect once the server comes up late, and entering with a server id the list lacks.
 */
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
        // Session.LogIn stops once the garage's top bar is shown; the extra second lets its labels
        // fill before show prints them.
        string output = Session.Run(Session.LogIn + "wait 1\nshow");
        Assert.Contains("until UI_carMain/objTop: shown", output);
        Assert.Contains("labCarName label=\"Falcon GT\"", output);
        Assert.Contains("labGold label=\"500\"", output);
        Assert.Contains("playerName label=\"Tester\"", output);
    }

    /// <summary>A log-in with nothing on the gate port: the connect is refused and times out.</summary>
    const string LogInWithNoServer =
        "until UI_carLogin/objLogin\n" +
        "type UI_carLogin/objLogin/objUname/Input tester\n" +
        "click UI_carLogin/objLogin/btnLogin\n" +
        "until UI_Connect/Panel02";

    [Fact]
    public void ARefusedLogInEndsOnTheConnectFailurePanelAndItsRetryReachesTheServerList()
    {
        // The server starts on the gate port only after the failure panel has been printed, so the
        // first connect is refused and the retry through btnYES finds it listening.
        string output = Session.RunServerLater(LogInWithNoServer, "until UI_Connect/Panel02:",
            "click UI_Connect/Panel02/btnYES\n" +
            "until UI_carLogin/objServer\n" +
            "click UI_carLogin/objServer/objBase/btnGame\n" +
            "until UI_carMain/objTop");
        Assert.Contains("until UI_Connect/Panel02: shown", output);
        Assert.Contains("until UI_carLogin/objServer: shown", output);
        Assert.Contains("until UI_carMain/objTop: shown", output);
    }

    [Fact]
    public void AfterALogInThatTimedOutTheLogInButtonConnectsAgain()
    {
        // Same late start, but the retry goes through the login button rather than the panel.
        string output = Session.RunServerLater(LogInWithNoServer, "until UI_Connect/Panel02:",
            "click UI_carLogin/objLogin/btnLogin\n" +
            "until UI_carLogin/objServer");
        Assert.Contains("until UI_carLogin/objServer: shown", output);
    }

    [Fact]
    public void EnteringWithAServerIdTheListLacksStaysOnTheLoginScreen()
    {
        // No name is typed here; btnChange opens the list and server2 is picked, an id the
        // server's list lacks, so entering is refused.
        string output = Session.Run(
            "until UI_carLogin/objLogin\n" +
            "click UI_carLogin/objLogin/btnLogin\n" +
            "until UI_carLogin/objServer\n" +
            "click UI_carLogin/objServer/objBase/btnChange\n" +
            "click UI_carLogin/objServer/objServerList/objList/UIScrollView/UIGrid/server2\n" +
            "click UI_carLogin/objServer/objBase/btnGame\n" +
            "wait 2\n" +
            "show");
        Assert.Contains("can not find serverID=2", output);
        // The show tree indents children by two spaces, so this checks objServer is still under
        // UI_carLogin.
        Assert.Contains("  UI_carLogin\n    objServer", output);
        Assert.DoesNotContain("UI_carMain", output);
    }
}
