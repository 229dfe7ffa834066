// Stand-in for Unity's Android Java bridge: no Java here, each call is logged and answered with a plain value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Answers by method or field name; the host may set them. Anything else answers the type's default.</summary>
        public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
        /// <summary>What the phone's Java side does for a call ("class.method"), where the host plays it.</summary>
        public static readonly Dictionary<string, Action<object[]>> Handlers = new Dictionary<string, Action<object[]>>();
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        static T Answer<T>(string name)
        {
            object v;
            if (Answers.TryGetValue(name, out v)) return (T)Convert.ChangeType(v, typeof(T));
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }

        void Record(string name, object[] args)
        {
            string call = className + "." + name + "(" + string.Join(", ", Array.ConvertAll(args, a => "" + a)) + ")";
            Debug.Log("Java " + call);
            Action<object[]> handler;
            if (Handlers.TryGetValue(className + "." + name, out handler)) handler(args);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Answer<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return Answer<T>(methodName); }
        public T Get<T>(string fieldName) { return Answer<T>(fieldName); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
