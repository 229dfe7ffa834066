// Stand-in for the host program: settings, the first scene, the frame loop, the device commands and the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public class Settings
    {
        public string Resources;
        public string Data = Path.Combine(Path.GetTempPath(), "car-player-data");
        public RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public bool Debug = true;
        public bool Guide = true;
        public bool AnySDK;
        public bool QQSDK;
        public string GateIP = "127.0.0.1";
        public int GatePort = 9100;
        public string ResUrl;
        public string Scene = Scenes.First;
        public string Input = "-";
        public float UntilSeconds = 20f;
        /// <summary>The phone: what its Java side answers (method → value), its host table, the SDK account and the
        /// login server the SDK asks.</summary>
        public Dictionary<string, string> Java = new Dictionary<string, string> { { "getVersionName", "1.0" }, { "checkSDCard", "true" }, { "currentVersion", "19" }, { "displayMemory", "512" }, { "get_MOBILE_ISP", "1" }, { "getNetworkType", "1" } };
        public Dictionary<string, string> Redirects = new Dictionary<string, string>();
        public string Account = "tester";
        public string SdkLoginUrl = "http://127.0.0.1:9102/client/login/anysdk";
        /// <summary>A file that gets the time the game has reached (the start time plus the game time), for the server stand-in.</summary>
        public string Clock;

        public static string RepoRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
            return dir ?? Directory.GetCurrentDirectory();
        }

        public static Settings Parse(string[] args)
        {
            string root = RepoRoot();
            Settings s = new Settings();
            s.Resources = Path.Combine(root, "src", "Resources");
            s.ResUrl = "file://" + Path.Combine(root, "stubs", "GameServer", "cdn") + "/";
            for (int i = 0; i < args.Length; i++)
            {
                string v = i + 1 < args.Length ? args[i + 1] : "";
                switch (args[i])
                {
                    case "--resources": s.Resources = v; i++; break;
                    case "--data": s.Data = v; i++; break;
                    case "--platform": s.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), v); i++; break;
                    case "--debug": s.Debug = bool.Parse(v); i++; break;
                    case "--guide": s.Guide = bool.Parse(v); i++; break;
                    case "--anysdk": s.AnySDK = bool.Parse(v); i++; break;
                    case "--qqsdk": s.QQSDK = bool.Parse(v); i++; break;
                    case "--gate-ip": s.GateIP = v; i++; break;
                    case "--gate-port": s.GatePort = int.Parse(v); i++; break;
                    case "--res-url": s.ResUrl = v; i++; break;
                    case "--scene": s.Scene = v; i++; break;
                    case "--input": s.Input = v; i++; break;
                    case "--java": s.Java[v.Split('=')[0]] = v.Substring(v.IndexOf('=') + 1); i++; break;
                    case "--redirect": s.Redirects[v.Split('=')[0]] = v.Substring(v.IndexOf('=') + 1); i++; break;
                    case "--account": s.Account = v; i++; break;
                    case "--sdk-login-url": s.SdkLoginUrl = v; i++; break;
                    case "--clock": s.Clock = v; i++; break;
                    case "--until-seconds": s.UntilSeconds = float.Parse(v, CultureInfo.InvariantCulture); i++; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return s;
        }
    }

    public class Host
    {
        readonly Settings settings;
        readonly TextWriter output;

        public Host(Settings settings, TextWriter output)
        {
            this.settings = settings;
            this.output = output;
        }

        /// <summary>Points the engine at the settings and loads the start scene.</summary>
        public void Start()
        {
            Engine.Reset();
            UnityEngine.Debug.logSink = line => { lock (output) output.WriteLine(line); };
            Application.persistentDataPath = settings.Data;
            Application.platform = settings.Platform;
            Resources.root = settings.Resources;
            Directory.CreateDirectory(settings.Data);
            CheckVersion.SERVER_RES_URL = settings.ResUrl;
            Scenes.Use(settings);
            foreach (KeyValuePair<string, string> a in settings.Java) AndroidJavaObject.Answers[a.Key] = a.Value;
            foreach (KeyValuePair<string, string> r in settings.Redirects) WWW.redirects[r.Key] = r.Value;
            // The AnySDK framework's prefab holds its user receiver; its login asks the game's login server and
            // reports the answer back to that receiver.
            Resources.prefabScripts["AnySDKMain"] = new[] { "AnySDKUser" };
            AndroidJavaObject.Handlers["com.anysdk.framework.unity.PluginXUser.login"] = args =>
            {
                System.Threading.Tasks.Task<string> login = new System.Net.Http.HttpClient().GetStringAsync(settings.SdkLoginUrl + "?openid=" + Uri.EscapeDataString(settings.Account));
                login.ContinueWith(t => Later(() =>
                {
                    bool ok = t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion;
                    foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                        if (mb.GetType().Name == "AnySDKUser")
                            Engine.CallMethod(mb, ok ? "onUserLoginSuccess" : "onUserLoginNetworkError", ok ? t.Result : "");
                }));
            };
            Application.LoadLevel(settings.Scene);
            Frame();
        }

        readonly List<Action> later = new List<Action>();
        readonly long startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        long clockWritten = -1;

        /// <summary>Something the phone reports back on the main thread, at the next frame.</summary>
        void Later(Action a) { lock (later) later.Add(a); }

        /// <summary>
        /// One frame runs only when this is called (from Start, each command, wait and until),
        /// where the Unity player runs frames on its own in real time.
        /// </summary>
        public void Frame()
        {
            Action[] due;
            lock (later) { due = later.ToArray(); later.Clear(); }
            foreach (Action a in due) a();
            Engine.Frame();
            long now = startTime + (long)Time.time;
            if (settings.Clock != null && now != clockWritten)
            {
                // Written whole, then moved over the old one, so the server never reads half a number.
                File.WriteAllText(settings.Clock + ".new", now.ToString(CultureInfo.InvariantCulture));
                File.Move(settings.Clock + ".new", settings.Clock, true);
                clockWritten = now;
            }
            Thread.Sleep(1);
        }

        /// <summary>
        /// Game time moves by Engine.step per frame, not by the clock: with a step of 0.02, wait 1
        /// runs 50 frames however long they take, and too small a time still runs one frame.
        /// </summary>
        public void Frames(float seconds)
        {
            int n = Math.Max(1, (int)Math.Ceiling(seconds / Engine.step));
            for (int i = 0; i < n && !Engine.quitRequested; i++) Frame();
        }

        static GameObject Root(string name)
        {
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                if (go.transform.parent == null && go.name == name) return go;
            return null;
        }

        /// <summary>
        /// A path under 2DUI (or from a scene root when it starts with '/'). Only with make set does a
        /// missing child of a blank object below the screen's root stand for prefab content and get made.
        /// </summary>
        public static GameObject Find(string path, bool make)
        {
            string[] parts = path.TrimStart('/').Split('/');
            GameObject root = Root(path.StartsWith("/") ? parts[0] : "2DUI");
            if (root == null) return null;
            Transform t = root.transform;
            for (int i = path.StartsWith("/") ? 1 : 0; i < parts.Length && t != null; i++)
            {
                Transform next = t.FindExisting(parts[i]);
                if (next == null && make && t != root.transform && t.IsPlaceholder) next = t.Find(parts[i]);
                t = next;
            }
            return t == null ? null : t.gameObject;
        }

        /// <summary>Runs one device command; false when the session should end.</summary>
        public bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            string[] parts = line.Split(new[] { ' ' }, 2);
            string cmd = parts[0];
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            output.WriteLine("> " + line);
            switch (cmd)
            {
                case "click":
                {
                    string[] a = rest.Split(' ');
                    GameObject go = Find(a[0], true);
                    if (go == null) output.WriteLine("no object " + a[0]);
                    else UICamera.Click(go, a.Length > 1 ? a[1] : "OnButtonClick");
                    Frame();
                    break;
                }
                case "press":
                {
                    string[] a = rest.Split(' ');
                    GameObject go = Find(a[0], true);
                    if (go == null) output.WriteLine("no object " + a[0]);
                    else UICamera.Press(go, a.Length > 1 && a[1] == "down");
                    // The finger stays on the screen while the press is held.
                    Input.touches.Clear();
                    if (a.Length > 1 && a[1] == "down") Input.touches.Add(new Touch());
                    Frame();
                    break;
                }
                case "drag":
                {
                    // A swipe that ends with PATH centred in the list above it.
                    GameObject go = Find(rest, true);
                    UICenterOnChild center = null;
                    for (Transform t = go == null ? null : go.transform.parent; t != null && center == null; t = t.parent)
                        center = t.GetComponents<UICenterOnChild>().Length > 0 ? t.GetComponent<UICenterOnChild>() : null;
                    if (center == null) output.WriteLine("no list to drag " + rest);
                    else center.CenterOn(go.transform);
                    Frame();
                    break;
                }
                case "type":
                {
                    string[] a = rest.Split(new[] { ' ' }, 2);
                    GameObject go = Find(a[0], true);
                    UIInput input = go == null ? null : go.GetComponent<UIInput>();
                    if (input == null) output.WriteLine("no input " + a[0]);
                    else input.value = a.Length > 1 ? a[1] : "";
                    Frame();
                    break;
                }
                case "key":
                {
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), rest);
                    UnityEngine.Input.PressKey(key);
                    Frame();
                    UnityEngine.Input.ReleaseKey(key);
                    Frame();
                    break;
                }
                case "wait":
                    Frames(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "until":
                {
                    // until PATH [TEXT]: until the object is shown (and shows TEXT), at most UntilSeconds of real time.
                    string[] a = rest.Split(new[] { ' ' }, 2);
                    string text = a.Length > 1 ? a[1] : null;
                    Stopwatch clock = Stopwatch.StartNew();
                    bool shown = false;
                    while (clock.Elapsed.TotalSeconds < settings.UntilSeconds && !Engine.quitRequested)
                    {
                        GameObject go = Find(a[0], false);
                        shown = go != null && go.activeInHierarchy && (text == null || Shows(go, text));
                        if (shown) break;
                        Frame();
                    }
                    output.WriteLine(shown ? "until " + rest + ": shown" : "until " + rest + ": not shown after " + settings.UntilSeconds + " s");
                    break;
                }
                case "show":
                    Show(output);
                    break;
                case "gui":
                    // gui TEXT: a tap on the OnGUI button drawn with that text.
                    GUI.pressed = rest;
                    Frame();
                    break;
                case "java":
                case "page":
                {
                    // java|page OBJECT METHOD [ARG]: the phone's Java side, or the web build's page, calls a script (SendMessage).
                    string[] a = rest.Split(new[] { ' ' }, 3);
                    GameObject go = Root(a[0]);
                    if (go == null) output.WriteLine("no object " + a[0]);
                    else go.SendMessage(a[1], a.Length > 2 ? a[2] : "");
                    Frame();
                    break;
                }
                case "event":
                {
                    // event PATH METHOD [ARG]: a clip's animation event on that object, as the engine calls it at its
                    // mark: the method of its scripts, with ARG as the method's int, float or string.
                    string[] a = rest.Split(new[] { ' ' }, 3);
                    GameObject go = Find(a[0], false);
                    if (go == null) output.WriteLine("no object " + a[0]);
                    else foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    {
                        System.Reflection.MethodInfo m = mb.GetType().GetMethod(a[1], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                        if (m == null) continue;
                        System.Reflection.ParameterInfo[] p = m.GetParameters();
                        Engine.CallMethod(mb, a[1], p.Length == 0 ? null : Convert.ChangeType(a.Length > 2 ? a[2] : "", p[0].ParameterType, CultureInfo.InvariantCulture));
                    }
                    Frame();
                    break;
                }
                case "quit":
                    return false;
                default:
                    output.WriteLine("unknown command " + cmd);
                    break;
            }
            return !Engine.quitRequested;
        }

        static bool Shows(GameObject go, string text)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb is UILabel && ((UILabel)mb).text == text || mb is UISprite && ((UISprite)mb).spriteName == text || mb is UIInput && ((UIInput)mb).value == text)
                    return true;
            return false;
        }

        /// <summary>The screen: every active object under 2DUI with what it shows, indented by depth.</summary>
        public static void Show(TextWriter w)
        {
            GameObject ui = Root("2DUI");
            if (ui != null) Show(w, ui.transform, 0);
        }

        static void Show(TextWriter w, Transform t, int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            StringBuilder sb = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
            foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
            {
                if (mb is UILabel && ((UILabel)mb).text.Length > 0) sb.Append(" label=\"").Append(((UILabel)mb).text.Replace("\n", "\\n")).Append('"');
                else if (mb is UISprite && ((UISprite)mb).spriteName.Length > 0) sb.Append(" sprite=").Append(((UISprite)mb).spriteName);
                else if (mb is UIInput) sb.Append(" input=\"").Append(((UIInput)mb).value).Append('"');
                else if (mb is UIToggle) sb.Append(" toggle=").Append(((UIToggle)mb).value ? "on" : "off");
                else if (mb is UIProgressBar) sb.Append(" slider=").Append(((UIProgressBar)mb).value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            w.WriteLine(sb.ToString());
            foreach (Transform c in t) Show(w, c, depth + 1);
        }

        public static int Main(string[] args)
        {
            Settings settings = Settings.Parse(args);
            Host host = new Host(settings, Console.Out);
            host.Start();
            TextReader input = settings.Input == "-" ? Console.In : new StreamReader(settings.Input);
            string line;
            while ((line = input.ReadLine()) != null)
                if (!host.Run(line)) break;
            Console.WriteLine("bye");
            Environment.Exit(0);
            return 0;
        }
    }
}
