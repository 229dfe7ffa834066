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
