// Stand-in for Unity's asset loading: Resources from a folder, WWW, asset bundles, async operations and the asset types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        public float progress;
        public int priority;
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public byte[] bytes { get { return data; } }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
    }

    public class Texture : Object
    {
        public int width = 2, height = 2;
    }


    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Cubemap : Texture { }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        /// <summary>
        /// Any name that has not been seen before makes a new shader and keeps it, so this never
        /// returns null. Unity's Shader.Find returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; shaders[name] = s; }
            return s;
        }
    }

    /// <summary>Keeps what the scripts set on it; nothing is drawn.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Vector2 mainTextureOffset;

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; props = new Dictionary<string, object>(source.props); name = source.name; }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetFloat(string prop, float value) { props[prop] = value; }
        public void SetColor(string prop, Color value) { props[prop] = value; }
        public Color GetColor(string prop) { object v; return props.TryGetValue(prop, out v) ? (Color)v : Color.white; }
        public void SetTexture(string prop, Texture value) { props[prop] = value; }
        public Texture GetTexture(string prop) { object v; return props.TryGetValue(prop, out v) ? (Texture)v : null; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        public bool isReadyToPlay { get { return true; } }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public class AnimationClip : Object
    {
        public WrapMode wrapMode;
        public float length = 1f;
    }

    public static class Resources
    {
        /// <summary>The folder that stands for the project's Resources folders; the host sets it.</summary>
        public static string root = Path.Combine("src", "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        /// <summary>The scripts of a prefab that are not named after it (prefab name → script names); the host sets them.</summary>
        public static readonly Dictionary<string, string[]> prefabScripts = new Dictionary<string, string[]>();
        static readonly string[] textExtensions = { ".txt", ".bytes", ".xml", ".csv", ".json" };

        static string TextFile(string path)
        {
            foreach (string ext in textExtensions)
            {
                string f = Path.Combine(root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        static string LastPart(string path) { return path.TrimEnd('/').Split('/').Last(); }

        public static Object Load(string path) { return Load(path, null); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (type == null ? "" : type.Name);
            Object found;
            if (cache.TryGetValue(key, out found) && found) return found;
            string file = TextFile(path);
            // A path with no text file still gives an asset here: a blank placeholder is made and
            // cached. Unity's Resources.Load returns null for a missing asset. The only null here
            // is a TextAsset request that has no file.
            if (file != null && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
                found = new TextAsset(LastPart(path), File.ReadAllBytes(file));
            else if (type == typeof(TextAsset))
                found = null;
            else
                found = Placeholder(path, type);
            cache[key] = found;
            return found;
        }

        /// <summary>A blank engine asset named by the path's last part; a GameObject gets the game's component of the same name.</summary>
        internal static Object Placeholder(string path, Type type)
        {
            string name = LastPart(path);
            string lower = path.ToLowerInvariant();
            if (type == null || type == typeof(Object))
                type = lower.StartsWith("audio/") ? typeof(AudioClip)
                    : lower.StartsWith("image/") ? typeof(Texture2D)
                    : lower.StartsWith("prefab/animation/") ? typeof(AnimationClip)
                    : typeof(GameObject);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, true);
                go.placeholder = true;
                Type script = Engine.FindScriptType(name);
                if (script != null) go.AddComponent(script);
                string[] scripts;
                if (prefabScripts.TryGetValue(name, out scripts))
                    foreach (string other in scripts) go.AddComponent(Engine.FindScriptType(other));
                return typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
            }
            Object o = type == typeof(Texture2D) || type == typeof(Texture) ? new Texture2D(2, 2)
                : (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            List<Object> list = new List<Object>();
            // Only files with a text extension become assets, sorted by path. Unity's LoadAll
            // returns assets of every type under the path.
            foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                if (textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                    list.Add(new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f)));
            return list.ToArray();
        }

        public static Object[] LoadAll(string path, Type type) { return LoadAll(path).Where(o => type.IsInstanceOfType(o)).ToArray(); }

        /// <summary>
        /// Nothing is freed, and the operation comes back already done. Unity's UnloadUnusedAssets
        /// finishes on later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset;
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle;
    }

    /// <summary>A blank bundle: its assets are placeholders named by the bundle's file.</summary>
    public class AssetBundle : Object
    {
        readonly byte[] data;

        internal AssetBundle(string name, byte[] data) { this.name = name; this.data = data; }

        /// <summary>The blank bundle file may name its main asset's type (for example "Cubemap"); a GameObject otherwise.
        /// A file that starts with the line "TextAsset" holds one text asset: the rest of the file.</summary>
        public Object mainAsset
        {
            get
            {
                const string text = "TextAsset\n";
                if (data != null && data.Length >= text.Length && Encoding.ASCII.GetString(data, 0, text.Length) == text)
                    return new TextAsset(name, data.Skip(text.Length).ToArray());
                return Resources.Placeholder(name, MainType);
            }
        }

        Type MainType
        {
            get
            {
                string kind = data == null || data.Length == 0 || data.Length > 64 ? "" : Encoding.ASCII.GetString(data).Trim();
                Type t = kind.Length == 0 ? null : typeof(Object).Assembly.GetType("UnityEngine." + kind);
                return t != null && typeof(Object).IsAssignableFrom(t) ? t : typeof(GameObject);
            }
        }

        /// <summary>
        /// Any name gives a new placeholder. Unity returns null for a name the bundle does not
        /// hold.
        /// </summary>
        public Object Load(string assetName) { return Resources.Placeholder(assetName, typeof(GameObject)); }
        public Object Load(string assetName, Type type) { return Resources.Placeholder(assetName, type); }

        public AssetBundleRequest LoadAsync(string assetName, Type type)
        {
            return new AssetBundleRequest { asset = Resources.Placeholder(assetName, type), isDone = true, progress = 1f };
        }

        public Object[] LoadAll() { return new[] { mainAsset }; }

        public Object[] LoadAll(Type type)
        {
            // A text bundle's file reads "TextAsset FOLDER": it was built from that Resources folder's text files.
            string kind = data == null || data.Length > 64 ? "" : Encoding.ASCII.GetString(data);
            if (type == typeof(TextAsset) && kind.StartsWith("TextAsset ")) return Resources.LoadAll(kind.Substring("TextAsset ".Length).Trim());
            if (type == typeof(TextAsset)) return new Object[] { new TextAsset(name, data ?? new byte[0]) };
            return new[] { Resources.Placeholder(name, type) };
        }

        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            // The request is finished at once, and the bytes are kept as given rather than read as
            // a bundle. Unity's CreateFromMemory finishes on a later frame.
            return new AssetBundleCreateRequest { assetBundle = new AssetBundle("bundle", binary), isDone = true, progress = 1f };
        }
    }

    /// <summary>file:// reads the file, http:// makes a real GET; either is done on a later frame.</summary>
    public class WWW : IDisposable
    {
        static readonly List<WWW> running = new List<WWW>();
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> task;
        readonly int startFrame;
        byte[] data;
        AssetBundle bundle;

        public readonly string url;
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }

        public WWW(string url)
        {
            this.url = url;
            startFrame = Engine.frameCount;
            task = Fetch(url);
            running.Add(this);
        }

        static Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = url.Substring("file://".Length);
                int query = path.IndexOf('?');
                if (query >= 0) path = path.Substring(0, query);
                path = Uri.UnescapeDataString(path);
                if (path.StartsWith("/") && path.Length > 2 && path[2] == ':') path = path.Substring(1);
                return Task.Run(() => File.ReadAllBytes(path));
            }
            foreach (KeyValuePair<string, string> r in redirects) url = url.Replace("//" + r.Key + "/", "//" + r.Value + "/");
            return http.GetByteArrayAsync(url);
        }

        /// <summary>The device's host table: an address the code names (host:port) → the one that answers; the host sets it.</summary>
        public static readonly Dictionary<string, string> redirects = new Dictionary<string, string>();

        internal static void Poll()
        {
            foreach (WWW w in running.ToArray())
            {
                if (!w.task.IsCompleted || Engine.frameCount <= w.startFrame) continue;
                if (w.task.IsFaulted || w.task.IsCanceled)
                {
                    Exception e = w.task.Exception == null ? null : w.task.Exception.GetBaseException();
                    w.error = e == null ? "canceled" : e.Message;
                }
                else w.data = w.task.Result;
                w.isDone = true;
                running.Remove(w);
            }
        }

        public byte[] bytes { get { return data ?? new byte[0]; } }
        public string text { get { return data == null ? "" : new TextAsset("", data).text; } }
        public Texture2D texture { get { return new Texture2D(2, 2); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && data != null)
                    bundle = new AssetBundle(Path.GetFileNameWithoutExtension(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).LocalPath : url), data);
                return bundle;
            }
        }

        public void Dispose() { running.Remove(this); }
    }
}
