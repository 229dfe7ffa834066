/*
 * Wraps one asset-bundle download and its follow-up loading; callers poll IsLoaded, then call
 * GetAsset. getElementByType picks the subclass by DownLoadType: car and car-logo bundles load a
 * named GameObject asynchronously, config text bundles carry a second bundle inside a TextAsset,
 * and other types use the bundle's main asset. LoadAsset must run after url is set, and a failed
 * download restarts itself the next time IsLoaded is read. Clear unloads the bundle and reports
 * false while the download is still running, so the owner keeps the element.
 */
using UnityEngine;

using System;
/**
 * 资源对象类--包含资源DownLoad的WWW对象,资源的基本信息
 * */
public class WWWElement  
{
    public string name;
    public DownLoadType type;
    public string url;
    public int version;

    protected WWW www;

    public WWWElement ()
    {
       
    }

    public static WWWElement getElementByType(DownLoadType t)
    {
        WWWElement www = null;
        switch (t)
        {
            case DownLoadType.DT_Car:
            case DownLoadType.DT_CarLogo:
                www = new GameObjectElement();
                break;
            case DownLoadType.DT_Text:
                www = new TextElement();
                break;
            default:
                www = new WWWElement();
                break;
        }
        return www;
    }

    public void LoadAsset()
    {
        try
        {
            www = new WWW(url);
        }
        catch(Exception e)
        {
            Debuger.LogError(e.Message);
            Debuger.LogError(e.StackTrace);
            www = null;
        }
    }

    /// <summary>
    /// False only when no request exists: before LoadAsset, after Clear, or after a constructor
    /// failure.
    /// </summary>
    public bool isValid()
    {
        if (www == null)
        {
            return false;
        }
        return true;
    }

    public virtual bool IsLoaded
    {
        get {
            // Reading IsLoaded has side effects: on an error it logs and immediately starts a new
            // request for the same url.
            if (www == null || !www.isDone) {
                return false;
            }
            if(!string.IsNullOrEmpty(www.error))
            {  
                Debuger.LogError("DownLoad="+name+"**Error:"+www.error);
                LoadAsset();
                return false;
            }

            return true;
        }
    }
    public  virtual float DownLoadProgress
    {
        get
        {
            if (www != null)
            {
                return www.progress;
            }
            return 0;
        }
    }

    public virtual UnityEngine.Object GetAsset()
    {
        if (!IsLoaded) {
            return null;
        }
        // Returns the bundle's main asset, or null if the element is unfinished or failed.
        return www.assetBundle.mainAsset;
    }

    public virtual UnityEngine.Object[] GetAssetAll()
    {
        if (!IsLoaded)
        {
            return null;
        }
        return www.assetBundle.LoadAll();
    }

    /// <summary>
    /// flag is passed to AssetBundle.Unload, where true also destroys objects already loaded from
    /// the bundle.
    /// </summary>
    public virtual bool Clear(bool flag)
    {
        // Nothing to release counts as success, so the owner may drop the entry.
        if (!isValid()) {
            return true;
        }
        if (!www.isDone)
        {
            Debuger.LogWarning("---Unload before isDone---type="+type+" name="+name);
            return false;
        }
        www.assetBundle.Unload(flag);
        www = null;
        return true;
    }
}

public class GameObjectElement : WWWElement
{
    private AssetBundleRequest gameObjectRequest;

    public GameObjectElement() :base() { }

    public new virtual float DownLoadProgress
    {
        get
        {
            if (www != null)
            {
                if (gameObjectRequest != null)
                {
                    // The download fills 0 to 0.4 and the asset load 0.4 to 1; for example, www
                    // progress 0.5 gives 0.2, and request progress 0.5 gives 0.7.
                    return gameObjectRequest.progress * 0.6f+0.4f;
                }
                return www.progress * 0.4f;
            }
            return 0;
        }
    }

    public override bool IsLoaded
    {
        get {
            if (!base.IsLoaded) {
                return false;
            }
            if (gameObjectRequest == null)
            {
                // The asynchronous load of the asset named name starts the first time IsLoaded
                // sees a finished download, so IsLoaded must be polled before GetAsset can return
                // anything.
                gameObjectRequest = www.assetBundle.LoadAsync(name, typeof(GameObject));
            }
            if (!gameObjectRequest.isDone)
            {
                return false;
            }

            return true;
        }
    }

    public override UnityEngine.Object GetAsset()
    {
        if (gameObjectRequest == null || !gameObjectRequest.isDone)
        {
            return null;
        }
        // Each call returns a new clone renamed to name, not the loaded asset itself.
        UnityEngine.Object obj = UnityEngine.Object.Instantiate(gameObjectRequest.asset);
        obj.name = name;
        return obj;
    }

    public override bool Clear(bool flag)
    {
        bool isSuccess = base.Clear(flag);
        // Dropping the request lets a later load start a fresh one.
        gameObjectRequest = null;
        return isSuccess;
    }
}

public class TextElement : WWWElement
{
    private AssetBundleRequest gameObjectRequest;
    private AssetBundleCreateRequest createRequest;
    public TextElement() : base() { }

    public new virtual float DownLoadProgress
    {
        get
        {
            if (www != null)
            {
                if (gameObjectRequest != null)
                {
                    return gameObjectRequest.progress * 0.6f + 0.4f;
                }
                return www.progress * 0.4f;
            }
            return 0;
        }
    }

    public override bool IsLoaded
    {
        get
        {
            if (!base.IsLoaded)
            {
                return false;
            }
            if (createRequest == null)
            {
                // The outer bundle's main asset is a TextAsset whose bytes, after Decryption, form
                // a second bundle created from memory.
                TextAsset ta = www.assetBundle.mainAsset as TextAsset;
                byte[] decodbytes = Decryption(ta.bytes);
                createRequest = AssetBundle.CreateFromMemory(decodbytes);
            }
            if (!createRequest.isDone)
            {
                return false;
            }

            if (gameObjectRequest == null)
            {
                // The named asset is loaded from the inner bundle, not the downloaded one.
                gameObjectRequest = createRequest.assetBundle.LoadAsync(name, typeof(GameObject));
            }
            if (!gameObjectRequest.isDone)
            {
                return false;
            }

            return true;
        }
    }

    public override UnityEngine.Object GetAsset()
    {
        if (createRequest == null || !createRequest.isDone)
        {
            return null;
        }
        UnityEngine.Object obj = UnityEngine.Object.Instantiate(gameObjectRequest.asset);
        obj.name = name;
        return obj;
    }

    public override UnityEngine.Object[] GetAssetAll()
    {
        if (!IsLoaded)
        {
            return null;
        }
        // Returns every TextAsset from the inner bundle.
        return createRequest.assetBundle.LoadAll(typeof(TextAsset));
    }
    /// <summary>
    /// 解码文件
    /// </summary>
    private byte[] Decryption(byte[] data)
    {
        // Drops the first two bytes and the last byte: a 10-byte input yields the 7 bytes at
        // indexes 2 to 8.
        byte[] dst = new byte[data.Length - 3];
        for (int i = 0; i < data.Length - 3; i++)
        {
             dst[i] = data[i + 2];
        }
        return dst;
    }

    public override bool Clear(bool flag)
    {
        bool isSuccess = base.Clear(flag);
        gameObjectRequest = null;
        // The inner bundle is unloaded with false, keeping objects already loaded from it.
        if (createRequest != null && createRequest.isDone)
        {
            createRequest.assetBundle.Unload(false);
        }
        createRequest = null;
        return isSuccess;
    }
}

public class NotAssetBoundleElement : WWWElement
{
    public NotAssetBoundleElement() : base() { }

    public override bool Clear(bool flag)
    {
        // Only drops the request; no bundle is unloaded.
        www = null;
        return true;
    }
}
