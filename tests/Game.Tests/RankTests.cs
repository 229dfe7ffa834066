/*
 * Opens the level ranking after logging in, then checks the printed widget dump for the order of
 * the player rows and for a hidden own rank.
 */
using Xunit;

public class RankTests
{
    [Fact]
    public void TheLevelRankingListsPlayersByLevelAndHidesTheOwnRankBelowLevelTen()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent6\n" +
            "until UI_MainRank/NoRank\n" +
            "wait 1\n" +
            "show");
        int tester = output.IndexOf("PlayerName label=\"Tester\"");
        int bob = output.IndexOf("PlayerName label=\"Bob\"");
        int ann = output.IndexOf("PlayerName label=\"Ann\"");
        // Tester must be found past index 0 and listed before Bob, and Bob before Ann.
        Assert.True(tester > 0 && tester < bob && bob < ann);
        Assert.DoesNotContain("MyRankNum", output.Substring(output.LastIndexOf("> show")));
    }
}
