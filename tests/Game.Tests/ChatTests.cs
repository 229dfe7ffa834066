/*
 * Runs scripted game sessions through Session.Run, one command per line (click, type, key, wait,
 * until a path or text appears, show), and searches the transcript it returns. These tests cover
 * the chat panel: a public message echoed by the server, a long message, and a message sent as the
 * panel reopens.
 */
using Xunit;

public class ChatTests
{
    [Fact]
    public void APublicMessageComesBackFromTheServerAndAnEmptyOneIsNotSent()
    {
        // The first send happens before any text is typed; only the typed message may reach the
        // list, which the absence of a second row checks.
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
        // The text is one repeated character, so a message cut short or split would not match the
        // full row.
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

    [Fact]
    public void AMessageThatArrivesAsTheChatReopensIsListedOnce()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnTalk\nuntil UI_carChat/objPubSend/Input\nwait 1\n" +
            "type UI_carChat/objPubSend/Input one\nclick UI_carChat/btnSend\nwait 1\nkey Escape\nwait 1\n" +
            "click UI_carMain/objBottom/btnTalk\ntype UI_carChat/objPubSend/Input two\nclick UI_carChat/btnSend\nwait 1\nshow");
        // Only the last show is checked, and it must list the second message exactly once after
        // the panel was closed and opened again.
        string shown = output.Substring(output.LastIndexOf("> show"));
        Assert.Contains("labValue label=\"[ffffff]one[-]\"", shown);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(shown, "labValue label=\"\\[ffffff\\]two"));
    }
}
