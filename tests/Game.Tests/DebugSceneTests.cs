/*
 * Starts the game on its own debug scenes with Session.RunAlone and command-line switches, then
 * checks what those scenes print. One test stands up a one-shot loopback TCP echo and redirects
 * the scene's host to it. The others drive the GM console and check that the debug switch decides
 * whether the log is written to the data folder.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

public class DebugSceneTests
{
    [Fact]
    public void MainLogicsGradeRollNeverGoesPastItsTopBand()
    {
        // Rolls run 1 to 100 and the excellent band ends at 100, so no roll of the hundred counted or the eight
        // listed is perfect.
        string output = Session.RunAlone("wait 1", "--scene", "MainLogic");
        // The total count is printed on its own line as well as one line for each band.
        Assert.Matches("(?m)^bad=\\d+$", output);
        Assert.Contains("\nperfect=0\n", output.Replace("\r", ""));
        Assert.Equal(8, Regex.Matches(output, "(?m)^(bad|good|excellent|perfect)=$").Count);
        Assert.DoesNotMatch("(?m)^perfect=$", output);
    }

    [Fact]
    public void MnaTestsSyncButtonSendsAndReceivesThroughALoopbackEcho()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for the
        // redirect.
        TcpListener echo = new TcpListener(IPAddress.Loopback, 0);
        echo.Start();
        System.Threading.Tasks.Task.Run(() =>
        {
            using (TcpClient c = echo.AcceptTcpClient())
            {
                // The echo serves one connection: a single read of up to 16 bytes, then exactly
                // those bytes are written back.
                byte[] b = new byte[16];
                int n = c.GetStream().Read(b, 0, b.Length);
                c.GetStream().Write(b, 0, n);
            }
        });
        string output = Session.RunAlone("wait 1\ngui 开始同步socket测试\nwait 1",
            "--scene", "MnaTest", "--redirect", "tcptest.example:80=127.0.0.1:" + ((IPEndPoint)echo.LocalEndpoint).Port);
        echo.Stop();
        Assert.Contains("connectcode :0", output);
        Assert.Contains("sendcode:2", output);
        Assert.Contains("receivecode:2", output);
    }

    [Fact]
    public void TheGMConsoleSendsACommandAndListsTheAnswer()
    {
        // The extra arguments open the console as the start scene; the second command is sent with
        // Return instead of the button.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "type UI_CarGM/Input gold 900\nclick UI_CarGM/btnSend\n" +
            "until UI_CarGM/textList gold = 900\n" +
            "type UI_CarGM/Input fly\nkey Return\n" +
            "until UI_carMain/objTop/objGold/labGold 900\nwait 1\nshow",
            null, "--scene", "UI_CarGM");
        // Both answers stay in the list, with the unknown command after the first answer.
        Assert.Contains("textList label=\"gold = 900\\nunknown command: fly\"", output);
        Assert.Contains("labGold 900: shown", output);
    }

    [Fact]
    public void DebugModeWritesTheLogToTheDevice()
    {
        string data = Path.Combine(Path.GetTempPath(), "car-test-log-" + System.Guid.NewGuid().ToString("N"));
        try
        {
            // Each run gets its own data folder, so a log missing from the quiet run cannot be
            // confused with the log from the loud one.
            string quiet = Session.RunAlone("until UI_carLogin/objLogin", "--debug", "false", "--data", data + "-quiet");
            Assert.DoesNotContain("NeedUpdateLocalVersionFile", quiet);
            Assert.False(File.Exists(Path.Combine(data + "-quiet", "log.txt")));
            string loud = Session.RunAlone("until UI_carLogin/objLogin", "--debug", "true", "--data", data);
            Assert.Contains("NeedUpdateLocalVersionFile", loud);
            Assert.Contains("NeedUpdateLocalVersionFile", File.ReadAllText(Path.Combine(data, "log.txt")));
        }
        finally
        {
            // Either folder may be missing if a run failed early, so each is checked before it is
            // deleted.
            foreach (string d in new[] { data, data + "-quiet" }) if (Directory.Exists(d)) Directory.Delete(d, true);
        }
    }
}
