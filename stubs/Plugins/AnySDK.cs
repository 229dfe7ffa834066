// Stand-in for the AnySDK (PluginX) framework: no SDK here; calls go to the engine's Java stand-in, pay requests answer not paid.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace anysdk
{
    public class AnySDKProtocol : MonoBehaviour
    {
        static readonly List<MonoBehaviour> callbacks = new List<MonoBehaviour>();

        protected virtual AndroidJavaClass getAndroidJavaClass() { return null; }

        AndroidJavaClass Java { get { return getAndroidJavaClass() ?? new AndroidJavaClass("com.anysdk.framework.unity.PluginX"); } }

        protected string _getPluginName() { return Java.CallStatic<string>("getPluginName"); }
        protected string _getPluginVersion() { return Java.CallStatic<string>("getPluginVersion"); }
        protected string _getSDKVersion() { return Java.CallStatic<string>("getSDKVersion"); }
        protected void _setDebugMode(bool debug) { Java.CallStatic("setDebugMode", debug); }
        protected bool _isSupportFunction(string functionName) { return Java.CallStatic<bool>("isSupportFunction", functionName); }
        protected void _callFunction(string functionName) { Java.CallStatic("callFunction", functionName); }
        protected void _callFunction(string functionName, ArrayList paramList) { Java.CallStatic("callFunction", functionName, paramList); }
        protected void _callFunction(string functionName, Dictionary<string, string> datas) { Java.CallStatic("callFunction", functionName, datas); }

        /// <summary>The framework reports its start-up to each registered receiver.</summary>
        protected void _registerPluginXActionCallback(MonoBehaviour callback)
        {
            callbacks.Add(callback);
            Engine.CallMethod(callback, "onUserPluginXInitSuccess", "init");
        }

        protected void _unRegisterPluginXActionCallback(MonoBehaviour callback) { callbacks.Remove(callback); }
    }

    public static class AnySDK
    {
        public static bool isInitOk;
        /// <summary>
        /// A fixed channel id in this stub, where the framework reports the id of the channel the
        /// game was packaged for.
        /// </summary>
        public static string getChannelId() { return "000000"; }
    }

    public static class AnySDKIAP
    {
        public static bool paid;

        public static void resetPayStatus() { paid = false; }

        /// <summary>No billing service here: the request is logged and stays unpaid.</summary>
        public static void payForProduct(Dictionary<string, string> info)
        {
            Debug.Log("AnySDKIAP.payForProduct " + string.Join(",", info.Keys) + ": not paid");
        }
    }
}
