/*
 * Buys a fuel can in the item shop and uses it from the bag, and checks that a purchase the
 * player's gold cannot cover is refused. BuyFuelCan holds the login and purchase steps and ends
 * once gold reads 490.
 */
using System;
using Xunit;

public class ItemTests
{
    const string BuyFuelCan = Session.LogIn + "wait 1\n" +
        "click UI_carMain/objRight/ScrollView/objMove/btnEvent4\n" +
        "until UI_ItemShop/ScrollView/UIGrid/shopItem1/ItemName Fuel can\n" +
        "wait 1\n" +
        "click UI_ItemShop/ScrollView/UIGrid/shopItem1/btnBuy\n" +
        "until UI_carMain/objTop/objGold/labGold 490\n";

    [Fact]
    public void AFuelCanBoughtInTheShopIsUsedFromTheBag()
    {
        // A fuel timer set to now starts the tank below full, so using the can shows as the tank
        // reaching 30/30.
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        string output = Session.Run(BuyFuelCan +
            "key Escape\n" +
            "wait 1\n" +
            "click UI_carMain/objBottom/btnBag\n" +
            "until UI_ItemBag/panelL/UIScrollView/UIGrid/temple1/ObjItem2\n" +
            "wait 1\n" +
            "click UI_ItemBag/panelL/UIScrollView/UIGrid/temple1/ObjItem2\n" +
            "wait 1\n" +
            "click UI_ItemBag/panelR/btnUse\n" +
            "until UI_carMain/objTop/objOil/labOil 30/30",
            Session.Player("PlayerData.OilCd=" + now));
        Assert.Contains("labGold 490: shown", output);
        Assert.Contains("labOil 30/30: shown", output);
    }

    [Fact]
    public void AnItemThePlayerCannotAffordIsRefused()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objRight/ScrollView/objMove/btnEvent4\n" +
            "until UI_ItemShop/ScrollView/UIGrid/shopItem1/ItemName Fuel can\n" +
            "wait 1\n" +
            "click UI_ItemShop/ScrollView/UIGrid/shopItem1/btnBuy\n" +
            "wait 1\n" +
            "show",
            Session.Player("PlayerData.Gold=5"));
        // With 5 gold the shop refuses with notice Text 41, the same notice the fuel panel shows
        // when gold is short.
        Assert.Contains("Label label=\"Text 41\"", output);
    }
}
