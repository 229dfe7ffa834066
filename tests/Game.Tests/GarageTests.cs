/*
 * Covers the garage features reachable right after logging in: quitting, saved settings, buying
 * and refilling fuel, the daily sign-in, and the car park that stays closed. Garage prefixes each
 * script with the login and a one-second wait. Several tests set the player's fuel timer to the
 * current Unix time through Session.Player, so the tank starts at 20 of 30 units and refills on a
 * known schedule.
 */
using System;
using System.IO;
using Xunit;

public class GarageTests
{
    const string Garage = Session.LogIn + "wait 1\n";

    [Fact]
    public void EscapeWithNothingOpenAsksToQuitAndYesQuits()
    {
        string output = Session.Run(Garage + "key Escape\nwait 1\nshow\nclick UI_Notice/Panel02/btnYES2\nwait 1\nshow");
        Assert.Contains("noticeInfo label=\"Text 228\"", output);
        Assert.Contains("Application.Quit", output);
        Assert.DoesNotContain("> show\n> ", output.Substring(output.IndexOf("btnYES2")));
    }

    [Fact]
    public void SoundAndQualitySettingsAreReadBackAtTheNextStart()
    {
        // A fresh data folder keeps out settings saved by other tests; both sessions share it, so
        // the second one reads what the first saved.
        string data = Path.Combine(Path.GetTempPath(), "car-test-settings-" + Guid.NewGuid().ToString("N"));
        const string open = "click UI_carMain/objRight/ScrollView/objMove/btnEvent9\nuntil UI_carSetting/btnSound\nwait 1\n";
        try
        {
            Session.Run(Garage + open + "click UI_carSetting/btnSound\nclick UI_carSetting/PicsQuality/ToggleLOW\nwait 1", null, "--data", data);
            string output = Session.Run(Garage + open + "show", null, "--data", data);
            // Sound was switched off while music was left on.
            Assert.Contains("btnSound sprite=sy_kaiguanguan", output);
            Assert.Contains("btnMusic sprite=sy_kaiguankai", output);
            Assert.Contains("ToggleLOW toggle=on", output);
        }
        finally { Directory.Delete(data, true); }
    }

    [Fact]
    public void BuyingFuelFillsTheTankForGoldAndTooLittleGoldIsRefused()
    {
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        const string buy = "click UI_carMain/objTop/objOil/btnAddOil\nuntil UI_carOil/MoneyJinbi\nwait 1\nclick UI_carOil/btnBuy\nwait 1\n";
        // The purchase shows up as gold at 480 and a remaining purchase count of 0.
        string output = Session.Run(Garage + buy + "until UI_carMain/objTop/objGold/labGold 480\nuntil UI_carOil/CiShu 0\nshow", Session.Player("PlayerData.OilCd=" + now));
        Assert.Contains("until UI_carOil/CiShu 0: shown", output);
        Assert.Contains("CiShu label=\"0\"", output);
        Assert.Contains("labGold label=\"480\"", output);
        Assert.Contains("labOil label=\"30/30\"", output);

        // With only 10 gold the buy is refused with notice Text 41, and the tank stays at 20/30.
        string poor = Session.Run(Garage + buy + "show", Session.Player("PlayerData.OilCd=" + now, "PlayerData.Gold=10"));
        Assert.Contains("Label label=\"Text 41\"", poor);
        Assert.Contains("labOil label=\"20/30\"", poor);
    }

    [Fact]
    public void FuelComesBackOneUnitPerHalfHourOfGameTime()
    {
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        // Waiting 1805 seconds covers one half hour with a few seconds to spare, so exactly one
        // unit comes back: 20/30 becomes 21/30.
        string output = Session.Run(Garage + "until UI_carMain/objTop/objOil/labOil 20/30\nwait 1805\nuntil UI_carMain/objTop/objOil/labOil 21/30",
            Session.Player("PlayerData.OilCd=" + now));
        Assert.Contains("labOil 21/30: shown", output);
    }

    [Fact]
    public void SigningInPaysTheDayTheCalendarShows()
    {
        // With Dailysign at 2, clicking day 3 pays the x300 shown on the calendar, taking silver
        // from 20,000 to 20,300.
        string output = Session.Run(Garage + "until UI_newCarSign/bjobj\nwait 1\nshow\nclick UI_newCarSign/UIPanel/day3\n" +
            "until UI_carMain/objTop/objSilver/labSilver 20,300",
            Session.Player("Activity.Loginreward=false", "Activity.Dailysign=2"));
        Assert.Contains("lblNum label=\"x300\"", output);
        Assert.Contains("labSilver 20,300: shown", output);
    }

    [Fact]
    public void TheServersBroadcastShowsAndTheDailySignInIsSent()
    {
        // Clicking day 1 sends the sign-in; the run ends once the finish message shows Text 238.
        string output = Session.Run(Garage + "until UI_newCarSign/bjobj\nwait 1\nclick UI_newCarSign/UIPanel/day1\nuntil UI_FinishMsg/objMove/labMsg Text 238\nshow",
            Session.Player("Activity.Loginreward=false"));
        Assert.Contains("labMsg label=\"[ffffff]Welcome, Tester[-]\"", output);
        Assert.Contains("until UI_FinishMsg/objMove/labMsg Text 238: shown", output);
    }

    [Fact]
    public void TheCarParkStaysClosed()
    {
        // The park button shows only notice Text 192 and never changes scene.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnPark\nuntil UI_Notice/Panel00/Label Text 192\nwait 1");
        Assert.Contains("Label Text 192: shown", output);
        Assert.DoesNotContain("ChangeScene To:Park", output);
    }
}
