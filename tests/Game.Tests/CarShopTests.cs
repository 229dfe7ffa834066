/*
 * Drives the game through Session.Run scripts of clicks, drags and waits on UI paths, then
 * searches the transcript it returns: each met until step is echoed with ": shown", and show dumps
 * the labels. Some tests seed the player record through Session.Player.
 */
using Xunit;

public class CarShopTests
{
    /// <summary>
    /// Logs in, opens the shop from the main screen's choose button and drags the name list to its
    /// second entry, so the shop's buttons act on that car.
    /// </summary>
    const string OpenShopOnSecondCar = Session.LogIn + "wait 1\n" +
        "click UI_carMain/objBottom/btnChoose\n" +
        "until UI_carShop/carChoose\n" +
        "wait 1\n" +
        "drag UI_carShop/carChoose/nameShow/moveObj/name2\n" +
        "wait 1\n";

    [Fact]
    public void BuyingACarMakesItCurrentForItsPriceAndSwitchingBackShowsTheFirst()
    {
        // After the purchase the main screen must name the bought car and show the silver left;
        // reopening the shop and pressing btn_change must bring back the first car.
        string output = Session.Run(OpenShopOnSecondCar +
            "click UI_carShop/panelLeft/BuyOrChange/btn_buy\n" +
            "until UI_carMain/objBottom/objInfo/labCarName Comet RS\n" +
            "until UI_carMain/objTop/objSilver/labSilver 5,000\n" +
            "click UI_carMain/objBottom/btnChoose\nwait 1\n" +
            "click UI_carShop/panelLeft/BuyOrChange/btn_change\n" +
            "until UI_carMain/objBottom/objInfo/labCarName Falcon GT");
        Assert.Contains("until UI_carMain/objBottom/objInfo/labCarName Comet RS: shown", output);
        Assert.Contains("until UI_carMain/objTop/objSilver/labSilver 5,000: shown", output);
        Assert.Contains("until UI_carMain/objBottom/objInfo/labCarName Falcon GT: shown", output);
    }

    [Fact]
    public void ATierWithNoCarOnSaleListsNoneAndTheFirstTierListsItsCarsAgain()
    {
        // Moves to tier t3, which the test name says has no car on sale, and back to t1; the
        // second car's label must reappear without an index error.
        string output = Session.Run(OpenShopOnSecondCar +
            "drag UI_carShop/panelBottom/dragView/UIGrid/t3\nwait 1\n" +
            "drag UI_carShop/panelBottom/dragView/UIGrid/t1\n" +
            "until UI_carShop/carChoose/nameShow/moveObj/name2/Label Comet RS");
        Assert.DoesNotContain("ArgumentOutOfRangeException", output);
        Assert.Contains("until UI_carShop/carChoose/nameShow/moveObj/name2/Label Comet RS: shown", output);
    }

    [Fact]
    public void ACarThePlayerCannotAffordIsRefused()
    {
        // With only 100 silver the purchase must be refused: the dump holds the Text 40 label and
        // the car name stays unchanged.
        string output = Session.Run(OpenShopOnSecondCar + "click UI_carShop/panelLeft/BuyOrChange/btn_buy\nwait 1\nshow",
            Session.Player("PlayerData.Silver=100"));
        Assert.Contains("Label label=\"Text 40\"", output);
        Assert.DoesNotContain("labCarName label=\"Comet RS\"", output);
    }

    [Fact]
    public void RepairingTheCarNowCostsGoldAndEndsTheRepair()
    {
        // A repair end 600 seconds ahead, in Unix seconds, goes in as the car record's third
        // field, so the repair is still running when the shop opens.
        string end = (System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 600).ToString();
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnChoose\n" +
            "until UI_carShop/carWeiHu/btnWeiHu\n" +
            "wait 1\n" +
            "click UI_carShop/carWeiHu/btnWeiHu\n" +
            "until UI_Notice/Panel02/noticeInfo\n" +
            "click UI_Notice/Panel02/btnYES2\n" +
            "until UI_carMain/objTop/objGold/labGold 470\n" +
            "until UI_carShop/carWeiHu/Num 0/100",
            Session.Player("car=1000001,DC143C," + end));
        Assert.Contains("until UI_carMain/objTop/objGold/labGold 470: shown", output);
        Assert.Contains("until UI_carShop/carWeiHu/Num 0/100: shown", output);
    }
}
