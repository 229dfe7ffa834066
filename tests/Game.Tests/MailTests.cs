using Xunit;

public class MailTests
{
    [Fact]
    public void AMailShowsAndItsAttachedSilverIsTakenOnce()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnMail\n" +
            "until UI_carMail/mailInfo/mailText/showText Your first prize\n" +
            "until UI_carMail/mailAttach/attachments/Attach001/lblNum 1000\n" +
            "click UI_carMail/mailAttach/btnGet\n" +
            "until UI_carMain/objTop/objSilver/labSilver 21,000\n" +
            "click UI_carMail/mailAttach/btnGet\n" +
            "wait 2\n" +
            "show");
        Assert.Contains("showText Your first prize: shown", output);
        Assert.Contains("labSilver 21,000: shown", output);
        Assert.Contains("labSilver label=\"21,000\"", output);
        Assert.DoesNotContain("labSilver label=\"22,000\"", output);
    }
}
