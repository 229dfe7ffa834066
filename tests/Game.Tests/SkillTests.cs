/*
 * Trains skill 10001 from the skill screen and checks how a training ends, either by gold or by
 * waiting. It also checks how the countdown follows game time, and that too little silver is
 * refused.
 */
using Xunit;

public class SkillTests
{
    /// <summary>
    /// Shared start: it waits for level 0, presses and releases the skill's button, and confirms
    /// the 100 cost dialog; later tests swap the level and cost text.
    /// </summary>
    const string Train =
        Session.LogIn + "wait 1\n" +
        "click UI_carMain/objRight/ScrollView/objMove/btnEvent8\n" +
        "until UI_carSkill/10001/Status/lab_skillLv 0\nwait 1\n" +
        "press UI_carSkill/10001/btn down\npress UI_carSkill/10001/btn up\n" +
        "until UI_carMsgAB/Money1/labmoney1 100\n" +
        "click UI_carMsgAB/btnOk\n";

    [Fact]
    public void TrainingASkillAndFinishingItForGoldRaisesItsLevel()
    {
        string output = Session.Run(Train +
            "until UI_carSkill/10001/btn/spr_btn fastTraining\n" +
            "press UI_carSkill/10001/btn down\npress UI_carSkill/10001/btn up\n" +
            "until UI_carMsgAB/Money1/Spr_money1 jinbi_01\n" +
            "click UI_carMsgAB/btnOk\n" +
            "until UI_carSkill/10001/Status/lab_skillLv 1\nwait 1\nshow");
        string after = output.Substring(output.LastIndexOf("> show"));
        Assert.Contains("labSilver label=\"19,900\"", after);
        // Silver is 19,900 here and in the waiting test, while gold is 490 against 500, so the
        // gold finish costs 10 gold and no silver.
        Assert.Contains("labGold label=\"490\"", after);
        Assert.Contains("spr_btn sprite=startTraining", after);
    }

    [Fact]
    public void ATrainingEndsByItselfOnceItsTimeHasPassed()
    {
        string output = Session.Run(Train +
            "until UI_carSkill/10001/btn/spr_btn fastTraining\nwait 130\n" +
            "until UI_carSkill/10001/Status/lab_skillLv 1\nwait 1\nshow");
        string after = output.Substring(output.LastIndexOf("> show"));
        Assert.Contains("lab_skillLv 1: shown", output);
        Assert.Contains("labSilver label=\"19,900\"", after);
        Assert.Contains("labGold label=\"500\"", after);
    }

    [Fact]
    public void ATrainingsCountdownFallsByTheGameTimeWaited()
    {
        string output = Session.Run(Train.Replace("lab_skillLv 0", "lab_skillLv 5").Replace("labmoney1 100", "labmoney1 600") +
            "until UI_carSkill/10001/btn/spr_btn fastTraining\nwait 1\nshow\nwait 60\nshow",
            Session.Player("PlayerData.Lv=6", "skill=10001,5"));
        string[] shown = output.Split("> show");
        // Takes the first labCDTime value in a segment between shows, parses it as a TimeSpan and
        // returns its total seconds.
        System.Func<string, int> left = s => (int)System.TimeSpan.Parse(System.Text.RegularExpressions.Regex.Match(s, "labCDTime label=\"([0-9:]+)\"").Groups[1].Value).TotalSeconds;
        Assert.InRange(left(shown[1]), 350, 360);
        // The first dump, one second after confirming, must read 350 to 360 seconds, and the 60
        // seconds waited must take off 55 to 65.
        Assert.InRange(left(shown[1]) - left(shown[2]), 55, 65);
    }

    [Fact]
    public void ASkillThePlayerCannotAffordIsRefused()
    {
        // Fifty silver is below the 100 cost, so Text 40 appears and the button never turns to
        // fastTraining.
        string output = Session.Run(Train + "wait 1\nshow", Session.Player("PlayerData.Silver=50"));
        Assert.Contains("Text 40", output);
        Assert.DoesNotContain("fastTraining", output);
    }
}
