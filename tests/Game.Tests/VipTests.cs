/*
 * Opens the VIP screen for a level-1 player and checks that only the level-1 gift can be taken,
 * and only once.
 */
using Xunit;

public class VipTests
{
    [Fact]
    public void TheGiftOfTheReachedVipLevelIsTakenOnce()
    {
        // The level-2 gift is clicked first and refused, and the second vip1 click after the gain
        // popup is refused too.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objTop/objLv/VipIco\n" +
            "until UI_carVIP/ScrollView/Grid/vip1/lblVipLevel1 1\n" +
            "wait 1\n" +
            "click UI_carVIP/ScrollView/Grid/vip2/btnGet\n" +
            "click UI_carVIP/ScrollView/Grid/vip1/btnGet\n" +
            "until UI_GainItem\n" +
            "wait 1\n" +
            "click UI_carVIP/ScrollView/Grid/vip1/btnGet",
            Session.Player("PlayerData.Vip=1", "Extern.IsGet=1"));
        Assert.Contains("click refused: 2DUI/UI_carVIP/ScrollView/Grid/vip2/btnGet", output);
        Assert.Contains("until UI_GainItem: shown", output);
        Assert.Contains("click refused: 2DUI/UI_carVIP/ScrollView/Grid/vip1/btnGet", output);
    }
}
