using Xunit;

public class ChatTests
{
    [Fact]
    public void APublicMessageComesBackFromTheServerAndAnEmptyOneIsNotSent()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnTalk\n" +
            "until UI_carChat/objPubSend/Input\n" +
            "wait 1\n" +
            "click UI_carChat/btnSend\n" +
            "type UI_carChat/objPubSend/Input hello track\n" +
            "click UI_carChat/btnSend\n" +
            "until UI_carChat/objChat/UIScrollView/UIGrid/tem1/labValue [ffffff]hello track[-]\n" +
            "wait 1\n" +
            "show");
        Assert.Contains("tem1/labValue [ffffff]hello track[-]: shown", output);
        Assert.Contains("labName label=\"[1af34d]Tester[-]\"", output);
        Assert.DoesNotContain("tem2", output);
    }

    [Fact]
    public void AMessageLongerThanOneKilobyteFrameIsSentWhole()
    {
        string text = new string('x', 800);
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnTalk\n" +
            "until UI_carChat/objPubSend/Input\n" +
            "wait 1\n" +
            "type UI_carChat/objPubSend/Input " + text + "\n" +
            "click UI_carChat/btnSend\n" +
            "until UI_carChat/objChat/UIScrollView/UIGrid/tem1/labValue [ffffff]" + text + "[-]");
        Assert.Contains("tem1/labValue [ffffff]" + text + "[-]: shown", output);
    }
}
