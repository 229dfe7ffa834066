// Stand-in for the Unity player loop: scene objects, script messages, the frame, destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the player loop, which the host drives by calling Frame. Scene roots, queued
    /// destroys, coroutines, Invokes and the set of started components are held in static
    /// collections. Script messages are found by reflection and cached by type, name and argument
    /// count. Destroy requests and level loads wait until the end of a frame. A level load then
    /// destroys every root not kept, passes the name to SceneLoader and completes its
    /// AsyncOperations. Reset clears all of this for a fresh start.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> scriptTypes = new Dictionary<string, Type>();
        static string pendingLevel;
        static readonly List<AsyncOperation> pendingLevelOps = new List<AsyncOperation>();

        /// <summary>As in the Unity player, an exception that escapes a script's own thread is logged, not fatal.</summary>
        static Engine()
        {
            System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e => { Debug.LogException(e); return true; });
        }

        public static int frameCount;
        public static float step = 1f / 30f;

        /// <summary>Fills a scene with its objects; set by the host. Called with the scene's name after a level load.</summary>
        public static Action<string> SceneLoader;
        public static string loadedLevelName = "";
        public static bool quitRequested;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>A blank object standing in for scene content (the host's scene table): missing children and components are made on demand.</summary>
        public static GameObject CreateBlank(string name)
        {
            GameObject go = new GameObject(name);
            go.activeSelfFlag = false;
            go.placeholder = true;
            return go;
        }

        internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static List<GameObject> Roots() { return roots.ToList(); }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in root.Walk(true))
                    if (!go.destroyed) yield return go;
        }

        public static Type FindScriptType(string name)
        {
            Type found;
            if (scriptTypes.TryGetValue(name, out found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t;
                try { t = asm.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract); }
                catch (ReflectionTypeLoadException) { continue; }
                if (t != null) { found = t; break; }
            }
            scriptTypes[name] = found;
            return found;
        }

        static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethod) { m = mi; break; }
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a script method by name, as Unity's messages do: with the argument when the method takes one.</summary>
        public static object CallMethod(Component target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 1);
            object[] args = new object[] { arg };
            if (m == null || (arg == null && m.GetParameters()[0].ParameterType.IsValueType)) { m = FindMethod(target.GetType(), name, 0); args = new object[0]; }
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void CallMessage(Component target, string name, object arg)
        {
            object r = CallMethod(target, name, arg);
            if (r is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)r, null);
        }

        public static bool HasMethod(Component target, string name)
        {
            return FindMethod(target.GetType(), name, 1) != null || FindMethod(target.GetType(), name, 0) != null;
        }

        internal static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            CallMessage(c, "Awake", null);
            if (c is Behaviour && ((Behaviour)c).enabledFlag && !c.destroyed && c.gameObjectRef.activeInHierarchy)
                CallMessage(c, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in go.Walk(false).ToList())
                foreach (Component c in g.components.ToArray())
                {
                    if (!g.activeInHierarchy) break;
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour && ((Behaviour)c).enabledFlag) CallMessage(c, "OnEnable", null);
                }
        }

        internal static void Deactivate(GameObject go) { DeactivateWalk(go, true); }

        static void DeactivateWalk(GameObject go, bool first)
        {
            if (!first && !go.activeSelfFlag) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabledFlag) CallMessage(c, "OnDisable", null);
                if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null);
            }
            foreach (Transform t in go.transform.children.ToArray()) DeactivateWalk(t.gameObject, false);
        }

        internal static void QueueDestroy(Object obj) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Transform) DestroyNow(((Transform)obj).gameObject);
            else if (obj is Component)
            {
                Component c = (Component)obj;
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabledFlag && c.gameObjectRef.activeInHierarchy) CallMessage(c, "OnDisable", null);
                if (c.awoken) CallMessage(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObjectRef.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c.awoken) CallMessage(c, "OnDestroy", null);
            go.destroyed = true;
            foreach (Component c in go.components) { c.destroyed = true; Forget(c); }
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
        }

        static void Forget(Component c)
        {
            started.Remove(c);
            if (c is MonoBehaviour) { StopCoroutines((MonoBehaviour)c, null); CancelInvoke((MonoBehaviour)c, null); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine(owner, routine, name);
            co.Step();
            co.lastStepFrame = frameCount;
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && (name == null || co.methodName == name)) co.done = true;
            coroutines.RemoveAll(co => co.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static AsyncOperation LoadLevel(string name)
        {
            pendingLevel = name;
            AsyncOperation op = new AsyncOperation();
            pendingLevelOps.Add(op);
            return op;
        }

        /// <summary>The scripts, and the built-in Animation, whose clips advance each frame.</summary>
        static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in AllSceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if ((c is MonoBehaviour || c is Animation) && c.awoken && ((Behaviour)c).enabledFlag) list.Add((Behaviour)c);
            return list;
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabledFlag && b.gameObjectRef.activeInHierarchy; }

        /// <summary>Runs one frame: Starts, Update, Invokes, coroutines, LateUpdate, OnGUI, then destroys and level loads.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance();
            Input.BeginFrame();

            // Unity's loop also runs FixedUpdate and a physics step, but this frame never calls
            // them.
            foreach (Behaviour b in LiveBehaviours())
                if (Live(b) && started.Add(b)) CallMessage(b, "Start", null);
            foreach (Behaviour b in LiveBehaviours())
                if (started.Contains(b) && Live(b)) CallMessage(b, "Update", null);

            foreach (InvokeEntry inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || Time.time < inv.time) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.repeat >= 0f) inv.time = Math.Max(inv.time + inv.repeat, Time.time + 1e-6f); else invokes.Remove(inv);
                CallMessage(inv.owner, inv.method, null);
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObjectRef.activeInHierarchy) { co.done = true; continue; }
                if (co.Ready()) co.Step();
            }
            coroutines.RemoveAll(co => co.done);

            foreach (Behaviour b in LiveBehaviours())
                if (started.Contains(b) && Live(b)) CallMessage(b, "LateUpdate", null);
            // Unity calls OnGUI several times a frame, once per GUI event; here it runs once per
            // frame.
            foreach (Behaviour b in LiveBehaviours())
                if (Live(b)) CallMessage(b, "OnGUI", null);

            EndOfFrame();
        }

        static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            WWW.Poll();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject root in roots.ToArray())
                    if (!root.keepOnLoad) DestroyNow(root);
                loadedLevelName = level;
                if (SceneLoader != null) SceneLoader(level);
                foreach (AsyncOperation op in pendingLevelOps) { op.progress = 1f; op.isDone = true; }
                pendingLevelOps.Clear();
            }
        }

        /// <summary>Copies the serialized state of one component into its clone, pointing references inside the copied tree at the copies.</summary>
        internal static void Remap(Component made, Dictionary<Object, Object> map)
        {
            // Every instance field is visited, private and unserialized ones too, where Unity's
            // Instantiate copies only serialized fields. Array fields and generic list fields
            // declared outside this assembly get new copies whose elements are remapped. An Object
            // reference is swapped only when it is a key of map.
            for (Type t = made.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(made);
                    Object mapped;
                    if (v is Object)
                    {
                        if (map.TryGetValue((Object)v, out mapped)) f.SetValue(made, mapped);
                    }
                    else if (v is Array && !f.IsInitOnly)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++) a.SetValue(MapValue(a.GetValue(i), map), i);
                        f.SetValue(made, a);
                    }
                    else if (v is IList && v.GetType().IsGenericType && !f.IsInitOnly && f.DeclaringType.Assembly != typeof(Engine).Assembly)
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object o in (IList)v) copy.Add(MapValue(o, map));
                        f.SetValue(made, copy);
                    }
                }
        }

        static object MapValue(object o, Dictionary<Object, Object> map)
        {
            Object mapped;
            return o is Object && map.TryGetValue((Object)o, out mapped) ? mapped : o;
        }

        /// <summary>Destroys every scene object and forgets all state; for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); started.Clear();
            pendingLevel = null; pendingLevelOps.Clear(); loadedLevelName = ""; quitRequested = false;
            frameCount = 0;
            Time.Reset();
            Input.Reset();
        }
    }
}
