/*
 * Brings the local bundle folder in line with the server's version.xml manifest. waitCheckStar
 * runs the steps in order: optionally fetch the server base URL, then read the local and the
 * server manifest. On Android it stops if a newer app build is needed. Otherwise it lists files
 * whose name, MD5 or local copy differs, drops those whose file on disk already hashes to the
 * server MD5, and downloads the rest one at a time. Each successful download starts the next; when
 * the list is empty, the server manifest bytes replace the local one and isDownLoadOk is set.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Security.Cryptography;

public class CheckVersion : MonoBehaviour {
    public static CheckVersion instance;
    public static readonly string VERSION_FILE = "version.xml";
    public static readonly string UPDATE_TXT = "update.txt";
    public static readonly string LOCAL_RES_URL = "file:///" + Application.persistentDataPath + "/bundle/";
    public static readonly string LOCAL_RES_PATH = Application.persistentDataPath + "/bundle/";
    public static bool isDownLoadOk = false;
    public static string SERVER_RES_URL = "http://cdn.racing.example/car_race/dev/v2/";//服务器端热更新路径
    public static int allDownLoadNum = 0;//下载需要更新的文件总数
    public static string versionLog = string.Empty;
    /// <summary>
    /// Attempts per request in reqDownloadWWW, reqDownloadWWW1 and getCDNUrl.
    /// </summary>
    public int reDownLoadTimes = 10;//重新下载次数
    public string localSion = string.Empty;
    public string localUrl = string.Empty;
    public Dictionary<string, fileDate> localFileList = new Dictionary<string, fileDate>();
    public string netSion = string.Empty;
    public string netUrl = string.Empty;
    public Dictionary<string, fileDate> netFileList = new Dictionary<string, fileDate>();

    /// <summary>
    /// Server manifest request whose bytes become the new local version.xml once all downloads
    /// finish.
    /// </summary>
    private WWW serverVer;
    /// <summary>
    /// Current request shared by downloadVersion, DownLoad and reqDownloadWWW; a retry replaces it,
    /// so callers read it only after reqDownloadWWW completes, and only one download may run at a
    /// time.
    /// </summary>
    private WWW downAsset;

    private Dictionary<string, string> LocalResVersion;

    private Dictionary<string, string> ServerResVersion;

    private List<string> NeedDownFiles;                         //最终需要更新的文件列表

    /// <summary>
    /// Set by CompareVersion from the list before MD5 pruning, so it can stay true after checkMd5
    /// empties the list; DownLoadRes then writes the manifest at once.
    /// </summary>
    private bool NeedUpdateLocalVersionFile;                    //标识本地版本文件是否需要更新

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        LocalResVersion = new Dictionary<string, string>();
        ServerResVersion = new Dictionary<string, string>();
        NeedDownFiles = new List<string>();
    }

    public void waitCheckStarTest()
    {
       StartCoroutine(waitCheckStar());
    }

	public IEnumerator waitCheckStar(){
        // Only the online, non-debug build asks the gate service for the base URL; otherwise the
        // value already in SERVER_RES_URL is used.
        if (CRGameStart.instance.isOutLine && !CRGameStart.instance.isDebug)
        {
            yield return StartCoroutine(getCDNUrl());
        }
		yield return StartCoroutine(downloadVersion(1,LOCAL_RES_URL + VERSION_FILE));
        // The random query string gives the server manifest request a new URL on each run.
        yield return StartCoroutine(downloadVersion(2, SERVER_RES_URL + VERSION_FILE + getRandom()));
        // With no local manifest, the shown version falls back to 1.0.0.0.
        if (string.IsNullOrEmpty(localSion)) { UI_carLogin.instance.SetVer("1.0.0.0"); } else { UI_carLogin.instance.SetVer(localSion); }
        UI_carLogin.instance.ShowType(4);
        // When a newer app is required, the sequence stops here and isDownLoadOk stays false.
        if (checkAppVersion())
        {
            CompareVersion();
            yield return StartCoroutine(checkMd5());
            if (NeedUpdateLocalVersionFile)
            {
                UI_carLogin.instance.ShowType(3);
                DownLoadRes();
            }
            else
            {
                isDownLoadOk = true;
            }
        }
	}
    /// <summary>
    /// 请求服务器IP地址
    /// </summary>
    /// <returns></returns>
    private IEnumerator getCDNUrl()
    {
        int times = reDownLoadTimes;
        // Up to reDownLoadTimes tries, 0.1 s apart; the response text replaces SERVER_RES_URL
        // verbatim, and if every try fails the existing URL stays.
        while (times > 0)
        {
            WWW url = new WWW("http://gate.racing.example:9002/client/login/getcdn");
            yield return url;
            if (url.error == null)
            {
                SERVER_RES_URL = url.text;
                break;
            }
            yield return new WaitForSeconds(0.1f);
            times--;
        }
    }

    private bool checkAppVersion()
    {
        // Non-Android platforms always pass.
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaClass jniClass = new AndroidJavaClass(CRGameStart.UnityCall);
                string localVersion = jniClass.CallStatic<string>("getVersionName", jo);

                string[] bigSion = netSion.Split('.');
                string[] localSions = localVersion.Split('.');
                int netMajor = int.Parse(bigSion[0]);
                int netMinor = int.Parse(bigSion[1]);

                int localMajor = int.Parse(localSions[0]);
                int localMinor = int.Parse(localSions[1]);

                if (netMajor > localMajor || (netMajor == localMajor && netMinor > localMinor))
                {
                    CRPlayerPrefs.instance.setVersionTip(true);
                    string appName = "下载更新版本"; string appText = "需要下载更新版本，请确保sd卡可用。";
                    jniClass.CallStatic("download_dialog", jo, appName, appText);
                    return false;
                }
            }
            catch(System.Exception e)
            {
                Debuger.LogError("Error:checkAppVersion="+e.StackTrace);
            }
            
        }
        return true;
    }

    private void UpdateLocalVersionFile()
    {
        // Writing the manifest last means an interrupted run keeps the old local version.xml, so
        // the next run compares again.
        if (NeedUpdateLocalVersionFile)
        {
            string path = LOCAL_RES_PATH + VERSION_FILE;
            if (!Directory.Exists(LOCAL_RES_PATH))
            {
                Directory.CreateDirectory(LOCAL_RES_PATH);
            }
            // FileMode.Create truncates an existing file.
            FileStream fs = new FileStream(path, FileMode.Create);
            fs.Write(serverVer.bytes, 0, serverVer.bytes.Length);
            fs.Flush();
            fs.Close();
            serverVer.Dispose();
        }
    }

    void ReplaceLocalRes(string fileName, byte[] data)
    {
        // The folder part comes from the server manifest entry for this file name.
        string path = LOCAL_RES_PATH + netFileList[fileName].fUrl;
        // Rejects manifest paths that would resolve outside the bundle folder, for example a
        // folder part containing ../; the file is skipped, but DownLoad still moves on to the next
        // one.
        if (!IsUnderResPath(path + fileName))
        {
            Debuger.LogError("Error:ReplaceLocalRes path=" + path + fileName);
            return;
        }
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        FileStream fs = new FileStream(path + fileName, FileMode.Create);
        fs.Write(data, 0, data.Length);
        fs.Flush();
        fs.Close();
    }

    private static bool IsUnderResPath(string path)
    {
        string root = Path.GetFullPath(LOCAL_RES_PATH);
        // The trailing separator keeps a sibling folder such as bundle2 from matching the bundle
        // prefix.
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        // Both sides are made absolute, so .. segments are resolved before the ordinal prefix
        // test.
        return Path.GetFullPath(path).StartsWith(root, System.StringComparison.Ordinal);
    }

    private void CompareVersion()
    {
        // Manifest contents are compared only when the version strings differ; a file absent from
        // the local manifest, or listed with another MD5, is queued.
        if (localSion != netSion)
        {
            foreach (string fName in netFileList.Keys)
            {
                string mdn = netFileList[fName].fMd5;
                if (!localFileList.ContainsKey(fName))
                {
                    NeedDownFiles.Add(fName);
                    Debuger.LogError("localFileList-----" + fName);
                }
                else if (mdn != localFileList[fName].fMd5)
                {
                    NeedDownFiles.Add(fName);
                    Debuger.LogError(mdn + "-----" + localFileList[fName].fMd5);
                }
            }
        }
        // Independently of versions, any manifest file missing from disk is queued once.
        foreach (string fileName in netFileList.Keys)
        {
            string path = LOCAL_RES_PATH + netFileList[fileName].fUrl + netFileList[fileName].fName;
            if (!File.Exists(path) && NeedDownFiles.IndexOf(fileName) < 0)
            {
                NeedDownFiles.Add(fileName);
            }
        }
        NeedUpdateLocalVersionFile = NeedDownFiles.Count > 0;
        if (NeedUpdateLocalVersionFile)
        {
            Debuger.LogError("NeedUpdateLocalVersionFile=" + NeedDownFiles.Count);
            // The tip flag lets downloadUpdateTxt show the change log later.
            allDownLoadNum = NeedDownFiles.Count; CRPlayerPrefs.instance.setVersionTip(true);
        }
    }

    IEnumerator checkMd5()
    {
        List<string> rl = new List<string>();
        foreach (string file in NeedDownFiles)
        {
            fileDate fd = netFileList[file];
            string path = LOCAL_RES_PATH + fd.fUrl + fd.fName;
            if (File.Exists(path))
            {
                // Each queued file already present on disk is hashed; a match with the manifest
                // MD5 means it needs no download.
                FileStream fs = new FileStream(path, FileMode.Open);
                MD5CryptoServiceProvider get_md5 = new MD5CryptoServiceProvider();
                byte[] hash_byte = get_md5.ComputeHash(fs);
                // BitConverter gives pairs like AB-0F; removing the dashes and comparing
                // case-insensitively matches a hex MD5 written in either case.
                string result = System.BitConverter.ToString(hash_byte);
                result = result.Replace("-", "");
                fs.Close();
                if (string.Compare(result, fd.fMd5, true) == 0)
                {
                    rl.Add(file);
                }
                // Yields a frame after each hashed file to spread the work.
                yield return 0;
            }
        }
        // Removal happens after the loop because NeedDownFiles cannot change while it is being
        // enumerated.
        foreach (string file in rl)
        {
            NeedDownFiles.Remove(file);
        }
    }

    void DownLoadRes()
    {
        // An empty list ends the chain: the server manifest is saved and the update is marked
        // complete.
        if (NeedDownFiles.Count == 0)
        {
            UpdateLocalVersionFile();
            isDownLoadOk = true;
            return;
        }
        // The progress counter shows how many files remain, including this one.
        UI_carLogin.instance.SetProNum(NeedDownFiles.Count);
        string file = NeedDownFiles[0];
        NeedDownFiles.RemoveAt(0);
        // The URL joins the server base, the manifest folder, the file name and a random query.
        StartCoroutine(DownLoad(file,SERVER_RES_URL + netFileList[file].fUrl + file + getRandom()));
    }

    IEnumerator DownLoad(string file,string url)
    {
        downAsset = new WWW(url);
        yield return StartCoroutine(reqDownloadWWW());
        if (downAsset.error == null)
        {
            ReplaceLocalRes(file,downAsset.bytes);
            DownLoadRes();
        }
    }
	private IEnumerator downloadVersion(int type,string downUrl)
    {
        downAsset = new WWW(downUrl);
        // Only the server manifest (type 2) gets retries and is kept in serverVer, which is read
        // from downAsset after reqDownloadWWW returns.
        if (type == 2)
        {
            yield return StartCoroutine(reqDownloadWWW());
            serverVer = downAsset;
        }
        else
        {
            // The local manifest is read once; a missing file yields an error and leaves the local
            // fields empty.
            yield return downAsset;
        }
        if (downAsset.error == null)
        {
            ReadVerXML(type, new MemoryStream(downAsset.bytes));
        }
    }

    public void ReadVerXML(int type, Stream perStream)
    {
        if (type == 1)
        {
            // Only the local manifest may be absent; an empty stream leaves localSion and
            // localFileList empty, so every server file counts as new.
            if (perStream == null || (perStream.Length == 0)) //version.xml文件可能不存在，默认为空
            {
                return;
            }
        }
        XmlDocument xml = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched while loading.
        xml.XmlResolver = null;
        xml.Load(perStream);

        // Expected layout: versioninfo holding version, baseurl and a filelist of file elements,
        // each with name and md5 children.
        XmlNode node = xml.SelectSingleNode("versioninfo/version");
        string newVer = node.InnerText;

        node = xml.SelectSingleNode("versioninfo/baseurl");
        string newUrl = node.InnerText;

        node = xml.SelectSingleNode("versioninfo/filelist");
        Dictionary<string, fileDate> newFileList = new Dictionary<string, fileDate>();
        foreach (XmlNode nodeTemp in node.ChildNodes)
        {
            if (nodeTemp.Name == "file")
            {
                fileDate fd = new fileDate();
                foreach (XmlNode tmp in nodeTemp.ChildNodes)
                {
                    if (tmp.Name == "name")
                    {
                        // A name such as cars/a.unity3d gives fName a.unity3d and fUrl cars/ with
                        // the trailing slash kept; a bare name gets an empty fUrl.
                        string[] url = tmp.InnerText.Split('/');
                        if (url.Length == 1)
                        {
                            fd.fName = url[0];
                            fd.fUrl = string.Empty;
                        }
                        else 
                        {
                            fd.fName = url[url.Length - 1];
                            fd.fUrl = tmp.InnerText.Replace(fd.fName, string.Empty);
                        }
                    }
                    if (tmp.Name == "md5")
                        fd.fMd5 = tmp.InnerText;
                }
                // Entries are keyed by file name alone, so two files with the same name in
                // different folders keep only the later entry.
                newFileList[fd.fName] = fd;
            }
        }

        if (type == 1) {
            localSion = newVer;
            localUrl = newUrl;
            localFileList = newFileList;
        } else {
            netSion = newVer;
            netUrl = newUrl;
            netFileList = newFileList;
        }
    }

    private void readAllNode(XmlNode node, ref SortedList<string, string> properties)
    {
        // Children are visited before their parent, so nested element names are added first;
        // SortedList.Add throws on a repeated name.
        foreach (XmlNode xNode in node.ChildNodes)
        {
            readAllNode(xNode, ref properties);
        }

        if (node.NodeType == XmlNodeType.Element)
        {
            properties.Add(node.Name, node.InnerText);
        }
    }

    /// <summary>
    /// Retries the shared downAsset up to reDownLoadTimes times, feeding its progress to the login
    /// UI.
    /// </summary>
    IEnumerator reqDownloadWWW()
    {
        if (downAsset != null) {
            int times = reDownLoadTimes;
            while (times > 0)
            {
                bool isOverTime = false;
                float overTime = 5;
                float oldTime = Time.realtimeSinceStartup;
                float oldProgress = 0;
                while (!downAsset.isDone)
                {
                    UI_carLogin.instance.SetPro(downAsset.progress);
                    yield return 0;
                    // An attempt times out when progress stays unchanged for more than 5 s of real
                    // time; any progress change restarts that clock.
                    if (oldProgress == downAsset.progress)
                    {
                        float passTime = Time.realtimeSinceStartup - oldTime;
                        if (passTime > overTime)
                        {
                            isOverTime = true;
                            Debuger.LogError("asset download over time");
                            break;
                        }
                    }
                    else
                    {
                        oldTime = Time.realtimeSinceStartup;
                        oldProgress = downAsset.progress;
                    }
                }
                UI_carLogin.instance.SetPro(1);
                if ((!isOverTime) && downAsset.error == null)
                {
                    break;
                }
                yield return new WaitForSeconds(0.5f);
                // A failed or stalled attempt waits 0.5 s, then starts a new request for the same
                // URL in downAsset.
                downAsset = new WWW(downAsset.url);
                times--;
            }
            if (times <= 0)
            {
                Debuger.LogError("Error=reqDownloadWWW==url=" + downAsset.url);
            }
        }
    }

    public void getUpdateTxt()
    {
        StartCoroutine(downloadUpdateTxt());
    }

    private string getRandom()
    {
        // Random.Range with int arguments excludes the maximum, giving a query from ?1 to ?99999.
        return "?" + Random.Range(1, 100000);
    }

    private IEnumerator downloadUpdateTxt()
    {
        // The change log is fetched only when CompareVersion or checkAppVersion has set the
        // version tip flag.
        if (CRPlayerPrefs.instance.isVersionTip)
        {
            WWW downtxt = new WWW(SERVER_RES_URL + UPDATE_TXT +  getRandom());
            yield return StartCoroutine(reqDownloadWWW1(downtxt));
            if (downtxt.isDone && downtxt.error == null)
            {
                versionLog = downtxt.text;
                UI_Update.instance.Show(true);
            }
        }
    }
    /// <summary>
    /// Same retry and stall rules as reqDownloadWWW, applied to the given request instead of
    /// downAsset.
    /// </summary>
    IEnumerator reqDownloadWWW1(WWW downtxt)
    {
        if (downtxt != null)
        {
            int times = reDownLoadTimes;
            while (times > 0)
            {
                bool isOverTime = false;
                float overTime = 5;
                float oldTime = Time.realtimeSinceStartup;
                float oldProgress = 0;
                while (!downtxt.isDone)
                {
                    UI_carLogin.instance.SetPro(downtxt.progress);
                    yield return 0;
                    if (oldProgress == downtxt.progress)
                    {
                        float passTime = Time.realtimeSinceStartup - oldTime;
                        if (passTime > overTime)
                        {
                            isOverTime = true;
                            Debuger.LogError("asset download over time");
                            break;
                        }
                    }
                    else
                    {
                        oldTime = Time.realtimeSinceStartup;
                        oldProgress = downtxt.progress;
                    }
                }
                UI_carLogin.instance.SetPro(1);
                if ((!isOverTime) && downtxt.error == null)
                {
                    break;
                }
                yield return new WaitForSeconds(0.5f);
                downtxt = new WWW(downtxt.url);
                times--;
            }
            if (times <= 0)
            {
                Debuger.LogError("Error=reqDownloadWWW==url=" + downtxt.url);
            }
        }
    }

    /// <summary>
    /// One manifest entry: fName is the file name, fUrl its folder with a trailing slash or empty,
    /// and fMd5 the hex MD5 from the manifest.
    /// </summary>
    public struct fileDate
    {
        public string fName;
        public string fUrl;
        public string fMd5;
    }
}
