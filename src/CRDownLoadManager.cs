/*
 * Keeps one cached WWWElement per asset name within each DownLoadType, building its URL under the
 * local bundle folder and starting its load on first request. Start must fill the per-type tables
 * before any static lookup, since those index the outer dictionary directly. Removal asks the
 * element to unload its bundle and drops it only if that succeeds. It then schedules a delayed
 * Resources.UnloadUnusedAssets on the singleton, so Awake must have set instance first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * 资源管理类--负责热更新资源的下载
 * 
 * */
public class CRDownLoadManager:MonoBehaviour{
  /// <summary>
  /// File URL of the bundle folder under persistent data, the same folder CheckVersion fills with
  /// downloaded files; every asset path below is built from it.
  /// </summary>
  public static string assetServerPath = "file:///" + Application.persistentDataPath + "/bundle/";

	public static CRDownLoadManager instance;
  public static bool isLoadOk;

  /// <summary>
  /// Outer key is the asset type, inner key the asset name; the static tables are shared by every
  /// instance and outlive scene changes.
  /// </summary>
  private static Dictionary<DownLoadType, Dictionary<string, WWWElement>> wwws = new Dictionary<DownLoadType, Dictionary<string, WWWElement>>();
  private static Dictionary<string, int> AssetExVerions = new Dictionary<string, int>();

	public CRDownLoadManager()
	{
	}
	
	void Awake()
	{
		// A second instance only logs; the newest one still replaces instance.
		if(instance != null)
		{
			Debuger.LogError(this.GetType().ToString() + " more than one! at GameObject:" + this.gameObject);
		}
		instance = this;
        Debuger.Log("CRDownLoadManager start");
	}
	
	IEnumerator Start()
	{
        int max = (int)DownLoadType.DT_Max;
        // Types run from 1 to DT_Max minus 1, so a type with value 0 or DT_Max gets no inner
        // table, and any lookup with it throws KeyNotFoundException.
        for(int i=1;i<max;i++)
        {
            wwws.Add((DownLoadType)i, new Dictionary<string, WWWElement>());
        }
		// isLoadOk turns true one frame after the tables exist.
		yield return 0;
        isLoadOk = true;
    }
	
    IEnumerator initAssetVerions()
    {
        string path = assetServerPath + "Version.txt";
        WWW mVerion = null;
        // Polls once per frame; a constructor exception or a load error discards the request so
        // the next pass starts a fresh one, so the loop ends only when a request finishes without
        // error.
        while(mVerion == null || !mVerion.isDone)
        {
            if(mVerion == null)
            {
                try
                {
                    mVerion = new WWW(path);
                }
                catch (System.Exception)
                {
                    mVerion = null;
                }
            }
            if(mVerion != null && !string.IsNullOrEmpty(mVerion.error))
            {
                Debuger.LogWarning("DownLoad Verion error=" + mVerion.error);
                mVerion = null;
            }
            yield return 0;
        }
    }

    //根据资源名查询资源版本
    public static int getVerions(string name) {
        // Unknown names give version 0.
        if (AssetExVerions.ContainsKey(name)) {
           return AssetExVerions[name];
        }
        return 0;
    }

    //查询资源
    public static bool isExistAsset(string name, DownLoadType type)
    {
        return wwws[type].ContainsKey(name);
    }

   //加载资源
    public static WWWElement GetWWWAsset(string name,DownLoadType type)
    {
        return GetWWWAsset(name,type,".unity3d");
    }
    //主动加载资源
    public static WWWElement GetWWWAsset(string name, DownLoadType type,string suffix)
    {
        WWWElement www = null;
        // A cached element is returned even while it is still downloading or has failed; callers
        // poll IsLoaded.
        if (wwws[type].ContainsKey(name))
        {
            www = wwws[type][name];
        }
        else
        {
            // Example: name a of DT_Car with the default suffix gives assetServerPath +
            // cars/a.unity3d.
            string url = GetAssetPath(type) + name + suffix;
            www = WWWElement.getElementByType(type);
            www.url = url;
            www.version = 0;
            www.name = name;
            www.type = type;
            www.LoadAsset();
            wwws[type].Add(name, www);
        }
        return www;
    }

    //移除所以特定资源
    public static void RemoveWWWAsset(WWWElement element)
    {
        if (element != null) {
            RemoveWWWAsset(element.name, element.type);
        }
    }
    /// <summary>
    /// 移除特定资源<name,type>
    /// </summary>
    public static void RemoveWWWAsset(string name, DownLoadType type)
    {
        if (wwws[type].ContainsKey(name))
        {
            // Clear returns false while the download is unfinished, and then the entry stays
            // cached.
            bool isRemove = wwws[type][name].Clear(false);
            if (isRemove) {
                wwws[type].Remove(name);
            }
        }
        // Runs even when nothing was removed, and needs instance to be non-null.
        instance.unloadunuse();
    }
    /// <summary>
    /// 移除特定type所以资源
    /// </summary>
    /// <param name="type"></param>
    public static void RemoveAllAssetsByType(DownLoadType type)
    {
        // Keys are copied first because RemoveWWWAsset removes from the same dictionary, which
        // would break a foreach over its Keys.
        List<string> keys = new List<string>(wwws[type].Count);
        foreach (string s in wwws[type].Keys)
        {
            keys.Add(s);
        }
        foreach (string s in keys)
        {
            RemoveWWWAsset(s, type);
        }
    }

    public void unloadunuse()
    {
        StartCoroutine(UnloadDelay());
    }

    /// <summary>
    /// 间隔3帧释放无效资源
    /// </summary>
    /// <returns></returns>
    IEnumerator UnloadDelay()
    {
        // Two yields push the sweep past the frame of the removal; several removals in one frame
        // each start their own sweep.
        yield return 0;
        yield return 0;
        Resources.UnloadUnusedAssets();

    }

    /// <summary>
    /// 通过具体资源type获取资源路径
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private static string GetAssetPath(DownLoadType type)
    {
        switch (type)
        {
            case DownLoadType.DT_Car:
                return assetServerPath + "cars/";
            case DownLoadType.DT_Tyre:
                return assetServerPath + "tyres/";
            case DownLoadType.DT_Wheel:
                return assetServerPath + "wheels/";
            case DownLoadType.DT_Voice:
                return assetServerPath + "audio/";
            case DownLoadType.DT_Paint:
                return assetServerPath + "paints/";
            case DownLoadType.DT_RacePath:
                return assetServerPath + "racepaths/";
            case DownLoadType.DT_Particle:
                return assetServerPath + "particles/";
            case DownLoadType.DT_CubeMap:
                return assetServerPath + "cubemaps/";
            case DownLoadType.DT_CarLogo:
                return assetServerPath + "carlogo/";
            case DownLoadType.DT_UI:
                return assetServerPath + "UI/";
            case DownLoadType.DT_WeiYi:
                return assetServerPath + "weiyi/";
            case DownLoadType.DT_Text:
                return assetServerPath + "config/";
        }
        // Types without a case load from the bundle root.
        return assetServerPath;
    }
}
