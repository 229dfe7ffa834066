/*
 * Boots the game through one startup coroutine. Awake sets logging, picks the Java bridge class
 * from the SDK flags and reads device info on Android; Start then waits for the version check and
 * download, the SDK login, the game-server connection, the managers added by AddManager and the
 * player data, then picks the first scene. On the QQ path checkLogin asks the Android activity to
 * log in, qqMsg takes the comma-separated result, qqLogin requests the login URL with up to 10
 * tries and startLogin turns the JSON reply into a token and server list.
 */
using VALDENOR.Car;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using Msg;

public class CRGameStart : MonoBehaviour {
    public static CRGameStart instance;
    public bool useAnySDK = false;
    public bool useQQSDK = false;

    public bool isOutLine = false;
    public bool isDebug = false;
    public bool isLoadOk = false;
    /// <summary>
    /// Name of the Java class the bridge calls go through, set in Awake; when both SDK flags are
    /// on, the QQ name wins because it is assigned last.
    /// </summary>
    public static string UnityCall;
    public bool isGuide = true;
    //是否已经登陆中
    public static bool isLogining = false;
    //是否已经登陆成功
    public static bool isLogined = false;
    /// <summary>
    /// Base of the login request; qqMsg appends the QQ query string to it.
    /// </summary>
    private string qqUrl = "http://203.0.113.10:9002/client/login/qauth";
    void Awake() {
        instance = this;
        Debuger.EnableLog = false;
        if (isDebug) {
            Debuger.EnableLog = true;
            if (!gameObject.GetComponent<WriteLogOnPhone>()) {
                gameObject.AddComponent<WriteLogOnPhone>();
            }
        }
        if (useAnySDK) {
            UnityCall = "com.valdenor.car.UnityCall";
        }
        if (useQQSDK) {
            UnityCall = "com.tencent.tmgp.qhhdrace.UnityCall";
        }

        // Must run after UnityCall is chosen, since initAndroid builds its bridge class from it.
        initAndroid();

        //any初始化
        if (Application.platform == RuntimePlatform.Android && useAnySDK) {
            GameObject go = Instantiate(Resources.Load("Prefab/AnySDKMain")) as GameObject;
            go.transform.position = Vector3.zero;
            Debuger.LogError("any sdk start!");
        }
    }

    IEnumerator Start() {
        //解决利用Awake方法中加载二进制获取DownLoad文件有时候失败 需要等待几帧后再加载
        yield return 0;
        yield return 0;
        yield return 0;
        // isLoadOk stays false until AddManager has finished below.
        isLoadOk = false;
        UI_carLogin.instance.ShowType(6);
        // runInBackground keeps the game updating while unfocused, and NeverSleep keeps the screen
        // on during loading and play.
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        gameObject.AddComponent<CRPlayerPrefs>();
        if (Application.platform == RuntimePlatform.Android && useAnySDK) {
            // On Android with AnySDK, waits for the SDK to finish initialising before the version
            // check starts.
            while (!anysdk.AnySDK.isInitOk) {
                yield return 0;
            }
        }

        gameObject.AddComponent<CheckVersion>();
        CheckVersion.instance.waitCheckStarTest();

        // Blocks until the download stage reports done; nothing below runs before that.
        while (!CheckVersion.isDownLoadOk) {
            yield return 0;
        }

        // AnySDK logs in through the SDK, the QQ path calls checkLogin, and any other platform
        // shows the login UI.
        if (Application.platform == RuntimePlatform.Android && useAnySDK) {
            anysdk.AnySDKUser.login();
            //必须要先调用这个，才可以进行充值，否则会出现得到充值序列号，但是弹出充值进度条后就崩溃的现象
            anysdk.AnySDKIAP.resetPayStatus();
            UI_carLogin.instance.ShowType(2);
        } else if (Application.platform == RuntimePlatform.Android && useQQSDK) {
            checkLogin(1);
            UI_carLogin.instance.ShowType(2);
        } else {
            UI_carLogin.instance.Show(true);
        }

        //连接上服务器
        while (!NetworkMgr.m_IsConnectGameServer) {
            yield return 0;
        }
        UI_Connect.instance.ShowType(1);
        UI_carLogin.instance.SaveServer();

        //开始加载各种内容
        yield return StartCoroutine(AddManager());
        // Set only after every manager is added and the UI manager reports loaded.
        isLoadOk = true;

        //请求玩家数据
        NetworkMgr.m_pSend.SEND_CG_REQ_ENTERGAME(NetworkMgr.instance.token);
        while (!CRPlayerManager.isLoadOk) {//之后转去判断是否选车
            yield return 0;
        }

        Debuger.Log("****Player Data Load OK!");
        Destroy(UI_carLogin.instance.gameObject);
        UI_Connect.instance.Show(false);
        //引导部分
        if (isGuide) {
            // With the guide on, a nonzero GuideState goes straight to the garage; 0 sends
            // SEND_CG_GuideRecord(900000) and opens the guide scene.
            if (CRPlayerManager.mPlayerData.GuideState != 0) {
                CRSceneManager.instance.ChangeScene(CRSceneType.CST_Garage);
            } else {
                NetworkMgr.m_pSend.SEND_CG_GuideRecord(900000);
                CRSceneManager.instance.ChangeScene(CRSceneType.CST_Guide);
            }
        } else if (CRPlayerManager.mPlayerData.Nickname != string.Empty) {
            CRSceneManager.instance.ChangeScene(CRSceneType.CST_Garage);
        } else {
            UI_carLoading.instance.Show(false);
            CRUIManager.instance.Show2DUI("UI_RoleChoose");
        }
    }

    /// <summary>
    /// Does nothing off Android. It hands the current activity to the bridge's initHandler, logs
    /// device facts, and passes the OS version, network type and carrier code to MCSocket.
    /// </summary>
    void initAndroid() {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass jo2 = new AndroidJavaClass(UnityCall);
        jo2.CallStatic("initHandler", jo);
        bool isSDCard = jo2.CallStatic<bool>("checkSDCard");
        int osVersion = jo2.CallStatic<int>("currentVersion");
        long displayMemory = jo2.CallStatic<long>("displayMemory", jo);
        int cmType = jo2.CallStatic<int>("get_MOBILE_ISP", jo);
        int netType = jo2.CallStatic<int>("getNetworkType", jo);

        string versionCode = jo2.CallStatic<string>("getVersionName", jo);
        Debuger.LogError("osVersion:" + osVersion);
        Debuger.LogError("Version:" + versionCode);
        Debuger.LogError("isSDCard:" + isSDCard);
        Debuger.LogError("运营商:" + cmType);
        Debuger.LogError("网络状态:" + netType);
        Debuger.LogError("系统剩余内存:" + displayMemory + "MB");
        MCSocket.osVersion = osVersion.ToString();
        MCSocket.netType = netType;
        MCSocket.cmType = cmType;
    }

    /// <summary>
    /// Download must finish before config is added, and config before the other managers; after
    /// that only the UI manager's load flag is waited on.
    /// </summary>
    IEnumerator AddManager() {
        gameObject.AddComponent<CRDownLoadManager> ();
		while(!CRDownLoadManager.isLoadOk) {
			yield return 0;
		}
        Debuger.Log("****DownLoad OK!");

        //加载二进制数据
        gameObject.AddComponent<CRConfigManager> ();
		while(!CRConfigManager.loadOK) {
			yield return 0;
		}
        Debuger.Log("****Config OK!");

        gameObject.AddComponent<CRSceneManager> ();
        gameObject.AddComponent<CRVoiceManager> ();
        gameObject.AddComponent<CRUIManager> ();
        gameObject.AddComponent<CRCarManager>();
        gameObject.AddComponent<CRPlayerManager>();
        gameObject.AddComponent<CRSkillManager>();
        gameObject.AddComponent<CRRaceManager> ();
		gameObject.AddComponent<CRTimeManager> ();
        gameObject.AddComponent<CREventManager>();
        gameObject.AddComponent<CRGuideManger> ();
        gameObject.AddComponent<CRAchiveManager>();
        gameObject.AddComponent<CRCarParkManager>();

        gameObject.AddComponent<CRInputManager> ();
        gameObject.AddComponent<CRMailManager> ();
        gameObject.AddComponent<CRChatManager> ();
        gameObject.AddComponent<CRFriendManager> ();
        gameObject.AddComponent<CRCarMakeManager> ();
        gameObject.AddComponent<CRLadderManager> ();
        gameObject.AddComponent<CRTaskManager> ();
		gameObject.AddComponent<CRTierGameManager> ();
		gameObject.AddComponent<CRMainRankManager> ();
		gameObject.AddComponent<CRActivityManager> ();
		gameObject.AddComponent<CRParticleManager>();
        while (CRUIManager.isLoadOk == false) {
            yield return 0;
        }
        Debuger.Log("****UI OK!");
    }

    void closeGame(string s) {
        Application.Quit();
    }

    void downUpdate(string msg) {
    }

    void Notify(string msg) {
        Debuger.LogError(msg);
    }

    void downNewVersion(string s) {
        Debuger.LogError("downNewVersion");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass jo2 = new AndroidJavaClass(UnityCall);
        // The APK URL joins the resource server URL, the AnySDK channel id and a fixed file name;
        // the file is saved under persistentDataPath.
        string url = CheckVersion.SERVER_RES_URL + "apk/" + anysdk.AnySDK.getChannelId() + "/car.apk";
        string path = Application.persistentDataPath + "/";
        jo2.CallStatic("showDownloadDialog", jo, url, path);

    }

    /// <summary>
    /// Returns true only when already logged in; while a login runs, or when it starts one, it
    /// returns false and qqMsg records the outcome.
    /// </summary>
    public bool checkLogin(int type) {
        if (isLogining) {
            return false;
        }
        if (isLogined) {
            return true;
        }
        isLogining = true;
        isLogined = false;

        Debuger.LogError("QQlogin");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("StartQQ");

        return false;
    }

    /// <summary>
    /// Clears both flags so checkLogin can start over, then asks the activity to log out.
    /// </summary>
    public void qqLogout() {
        isLogining = false;
        isLogined = false;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("QQlogout");
    }

    /// <summary>
    /// An empty message counts as failure. Otherwise it needs at least five comma-separated fields,
    /// in the order openid, openkey, pay_token, pf, pfkey, which become the query string.
    /// </summary>
    void qqMsg(string msg) {
        if (string.IsNullOrEmpty(msg)) {
            Debuger.LogError("QQ登录失败");
            qqLogout();
            return;
        }
        Debuger.LogError("QQ登录成功");
        isLogining = false;
        isLogined = true;
        string[] lm = msg.Split(new char[] { ',' });
        string value = qqUrl + "?openid=" + lm[0] + "&openkey=" + lm[1] + "&pay_token=" + lm[2] + "&pf=" + lm[3] + "&pfkey=" + lm[4];
        StartCoroutine(qqLogin(value));
    }

    IEnumerator qqLogin(string url) {
        // Up to 10 tries, 0.1 s apart. A success breaks out before times is decremented, so times
        // reaches 0 only when every try failed.
        int times = 10;
        while (times > 0) {
            WWW w = new WWW(url);
            yield return w;
            if (w.error == null) {
                startLogin(w.text);
                break;
            }
            yield return new WaitForSeconds(0.1f);
            times--;
        }
        if (times == 0) {
            qqLogout();
        }
    }

    public void startLogin(string msg) {
        JsonData jd = JsonMapper.ToObject(msg);
        // Only status 0 succeeds; 5 is logged as a server-list failure and any other nonzero value
        // as a login failure, and both reset the login.
        int status = (int)jd["status"];
        if (status != 0) {
            if (status == 5) {
                Debuger.LogError("获取服务器列表失败==" + msg);
            } else {
                Debuger.LogError("登录失败==" + msg);
            }
            qqLogout();
            return;
        }
        //登录成功 保存token
        string token = (string)jd["token"];
        // Stored as UTF-8 bytes for the later enter-game request.
        NetworkMgr.instance.token = Encoding.UTF8.GetBytes(token);
        // 存储服务器列表
        JsonData sl = jd["slist"];
        for (int i = 0; i < sl.Count; ++i) {
            JsonData data = sl[i];
            ServerInfo svfo = new ServerInfo();
            svfo.Ip = (string)data["ip"];
            svfo.Port = (uint)(long)data["port"];
            svfo.Url = (string)data["url"];
            svfo.Sid = (uint)(long)data["sid"];
            svfo.Sname = (string)data["sname"];
            svfo.State = (uint)(long)data["state"];
            // Servers are keyed by Sid, so a repeated Sid replaces the earlier entry; newestServer
            // ends as the highest Sid, e.g. Sids 3, 7, 5 leave 7.
            NetworkMgr.instance.allServers[svfo.Sid] = svfo;
            if (NetworkMgr.instance.newestServer == null) {
                NetworkMgr.instance.newestServer = svfo;
            } else {
                if (svfo.Sid > NetworkMgr.instance.newestServer.Sid) {
                    NetworkMgr.instance.newestServer = svfo;
                }
            }
        }
        // The login UI is updated only while that screen still exists.
        if (UI_carLogin.instance) {
            UI_carLogin.instance.ShowType(2);
            CheckVersion.instance.getUpdateTxt();
        }
    }

    void pay_Succ(string payChannel) {
        Debuger.LogError("payChannel=" + payChannel);
        NetworkMgr.m_pSend.Send(MsgId.ID_VipRecharge);
    }

    public void qqPay(uint coin) {
        // Pays into the highest-Sid server chosen in startLogin, with coin multiplied by 10 first,
        // e.g. 6 is sent as 60.
        string sid = NetworkMgr.instance.newestServer.Sid.ToString();
        coin *= 10;
        Debuger.LogError("qqPay sid=" + sid + " coin=" + coin);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("payWithCoin", sid, coin.ToString());
    }
}
