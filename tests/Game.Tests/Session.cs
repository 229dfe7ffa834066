using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as its README starts it: the server stand-in on free loopback ports and the Player
/// in its own process (the game keeps static state), fed device commands; returns what it printed.
/// </summary>
public static class Session
{
    public static string Root
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    /// <summary>The phone's locale (the Player's LANG) for the next runs; null keeps this machine's.</summary>
    public static string Lang;

    public static GameServer.PlayerState Player(params string[] changes)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, File.ReadAllLines(Path.Combine(Root, "stubs", "GameServer", "player.txt")).Concat(changes));
        try { return GameServer.PlayerState.Load(file); }
        finally { File.Delete(file); }
    }

    public static string Run(string commands, GameServer.PlayerState player = null, params string[] options)
    {
        GameServer.Server server = new GameServer.Server("127.0.0.1", 0, 0, player ?? Player());
        // The phone's SDK log-ins reach the server stand-in's web port: the AnySDK login server, and the QQ one the code names.
        string web = "127.0.0.1:" + server.WebPort;
        try { return Play(commands, server.GatePort, new[] { "--sdk-login-url", "http://" + web + "/client/login/anysdk", "--redirect", "203.0.113.10:9002=" + web }.Concat(options).ToArray()); }
        finally { server.Stop(); }
    }

    /// <summary>With no server: the gate port is a free one that nothing listens on.</summary>
    public static string RunAlone(string commands, params string[] options)
    {
        return Play(commands, FreePort(), new[] { "--until-seconds", "30" }.Concat(options).ToArray());
    }

    /// <summary>
    /// The commands before run with nothing listening on the gate port; once the Player has printed
    /// <paramref name="seen"/>, the server stand-in starts on that port and the commands after run.
    /// </summary>
    public static string RunServerLater(string before, string seen, string after)
    {
        int port = FreePort();
        GameServer.Server server = null;
        try { return Play(before, port, new string[0], seen, () => server = new GameServer.Server("127.0.0.1", port, 0, Player()), after); }
        finally { if (server != null) server.Stop(); }
    }

    static int FreePort()
    {
        System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static string Play(string commands, int gatePort, string[] options, string seen = null, Action then = null, string after = "")
    {
        string data = Path.Combine(Path.GetTempPath(), "car-test-" + Guid.NewGuid().ToString("N"));
        // One clock for the game and the server stand-in: the time the game has reached.
        GameServer.Handlers.Clock = data + ".clock";
        try
        {
            ProcessStartInfo psi = new ProcessStartInfo("dotnet");
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            foreach (string o in new[] { "--data", data, "--clock", GameServer.Handlers.Clock, "--gate-port", gatePort.ToString(), "--until-seconds", "60" }.Concat(options))
                psi.ArgumentList.Add(o);
            if (Lang != null) psi.Environment["LANG"] = Lang;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                System.Text.StringBuilder output = new System.Text.StringBuilder();
                System.Threading.ManualResetEventSlim saw = new System.Threading.ManualResetEventSlim(seen == null);
                p.OutputDataReceived += (sender, e) =>
                {
                    if (e.Data == null) { saw.Set(); return; }
                    lock (output) output.AppendLine(e.Data);
                    if (seen != null && e.Data.Contains(seen)) saw.Set();
                };
                p.BeginOutputReadLine();
                System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
                try
                {
                    p.StandardInput.WriteLine(commands);
                    p.StandardInput.Flush();
                    if (seen != null && saw.Wait(300000) && !p.HasExited) then();
                    p.StandardInput.WriteLine(after + "\nquit");
                    p.StandardInput.Close();
                }
                catch (IOException) { } // the game ended before reading all its input
                bool exited = p.WaitForExit(300000);
                if (!exited) p.Kill(true);
                else p.WaitForExit();
                lock (output) return output + err.Result + (exited ? "" : "\n(killed: still running)");
            }
        }
        finally
        {
            if (Directory.Exists(data)) Directory.Delete(data, true);
            File.Delete(GameServer.Handlers.Clock);
            File.Delete(GameServer.Handlers.Clock + ".new");
            GameServer.Handlers.Clock = null;
        }
    }

    /// <summary>Once the race is under way: up through the gears until the result screen.</summary>
    public const string ShiftToTheResult =
        "click UI_carDial1/Speed/btnShiftUp\nwait 3\n" +
        "click UI_carDial1/Speed/btnShiftUp\nwait 3\n" +
        "click UI_carDial1/Speed/btnShiftUp\nwait 4\n" +
        "click UI_carDial1/Speed/btnShiftUp\nwait 5\n" +
        "until UI_carResult/panelResult\nwait 2\nshow\n";

    public const string LogIn =
        "until UI_carLogin/objLogin\n" +
        "type UI_carLogin/objLogin/objUname/Input tester\n" +
        "type UI_carLogin/objLogin/objPass/Input secret\n" +
        "click UI_carLogin/objLogin/btnLogin\n" +
        "until UI_carLogin/objServer\n" +
        "click UI_carLogin/objServer/objBase/btnGame\n" +
        "until UI_carMain/objTop\n";
}
