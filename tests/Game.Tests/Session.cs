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
        System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return Play(commands, port, new[] { "--until-seconds", "30" }.Concat(options).ToArray());
    }

    static string Play(string commands, int gatePort, params string[] options)
    {
        string data = Path.Combine(Path.GetTempPath(), "car-test-" + Guid.NewGuid().ToString("N"));
        string input = Path.GetTempFileName();
        File.WriteAllText(input, commands + "\nquit\n");
        try
        {
            ProcessStartInfo psi = new ProcessStartInfo("dotnet");
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            foreach (string o in new[] { "--data", data, "--gate-port", gatePort.ToString(), "--input", input, "--until-seconds", "60" }.Concat(options))
                psi.ArgumentList.Add(o);
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
                System.Threading.Tasks.Task<string> output = p.StandardOutput.ReadToEndAsync();
                bool exited = p.WaitForExit(300000);
                if (!exited) p.Kill(true);
                return output.Result + err.Result + (exited ? "" : "\n(killed: still running)");
            }
        }
        finally
        {
            if (Directory.Exists(data)) Directory.Delete(data, true);
            File.Delete(input);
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
