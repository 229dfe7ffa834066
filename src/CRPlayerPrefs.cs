/*
 * Loads the saved account, key, server and setting values from PlayerPrefs in Awake, copies the
 * sound flags into CRVoiceManager, and applies the stored quality as a screen resolution. The
 * setter methods store each change back into PlayerPrefs.
 */
using UnityEngine;
using anysdk;

///<summary>
///玩家账户信息存放  /CR_PlayerPrefs.cs
///</summary>

public class CRPlayerPrefs : MonoBehaviour {
    public static CRPlayerPrefs instance;
    public string account;
    public string keyCode;
    public string server;

    public int Quality;
    public bool isTip;
    public bool isVersionTip;

    /// <summary>
    /// The screen size is captured once at startup, so each setQuality scales from the original
    /// size instead of compounding earlier scaling.
    /// </summary>
    private int ScreenWidth;
    private int ScreenHeight;
    private void Awake()
    {
        instance = this;
        initConfig();
    }

    private void initConfig()
    {
        account = PlayerPrefs.GetString("account", string.Empty);
        keyCode = PlayerPrefs.GetString("keyCode", string.Empty);
        server = PlayerPrefs.GetString("server", string.Empty);

        int iVoice;
        // Flags are stored as ints. A missing key defaults to 1, and any nonzero value counts as
        // on.
        iVoice = PlayerPrefs.GetInt("isPlayBGM", 1);
        if(iVoice == 0)
        {
            CRVoiceManager.isPlayBGM = false;
        }
        else
        {
            CRVoiceManager.isPlayBGM = true;
        }

        iVoice = PlayerPrefs.GetInt("isPlayVoice", 1);
        if (iVoice == 0)
        {
            CRVoiceManager.isPlayVoice = false;
        }
        else
        {
            CRVoiceManager.isPlayVoice = true;
        }

        iVoice = PlayerPrefs.GetInt("isTip", 1);
        if (iVoice == 0)
        {
            isTip = false;
        }
        else
        {
            isTip = true;
        }

        iVoice = PlayerPrefs.GetInt("isVersionTip", 1);
        if (iVoice == 0)
        {
            isVersionTip = false;
        }
        else
        {
            isVersionTip = true;
        }

        Quality = PlayerPrefs.GetInt("Quality", 1);
        ScreenWidth = Screen.width;
        ScreenHeight = Screen.height;
        setQuality(Quality);       
    }

    public void setVersionTip(bool flag)
    {
        isVersionTip = flag;
        PlayerPrefs.SetInt("isVersionTip", isVersionTip ? 1 : 0);
    }

    public void setTip(bool flag)
    {
        isTip = flag;
        PlayerPrefs.SetInt("isTip", isTip ? 1 : 0);
    }

    /// <summary>
    /// Quality 2 scales to 0.75, 3 to 0.5, and any other value keeps full size. For example,
    /// 1920x1080 at quality 2 becomes 1440x810, and false is passed for fullscreen.
    /// </summary>
    public void setQuality(int para)
    {
        Quality = para;
        PlayerPrefs.SetInt("Quality", para);
        float scale = 1;
        if(Quality == 2)
        {
            scale = 0.75f;
        }
        else if(Quality == 3)
        {
            scale = 0.5f;
        }

        Screen.SetResolution((int)(ScreenWidth * scale),(int)(ScreenHeight * scale),false);
    }

    /// <summary>
    /// Writes the current CRVoiceManager flags back as 1 or 0, the format initConfig reads.
    /// </summary>
    public void SaveVoice()
    {
        PlayerPrefs.SetInt("isPlayBGM", CRVoiceManager.isPlayBGM ? 1 : 0);
        PlayerPrefs.SetInt("isPlayVoice", CRVoiceManager.isPlayVoice ? 1 : 0);
    }

    public void Save(string nKey, string nValue)
    {
        PlayerPrefs.SetString(nKey, nValue);
    }

    public string GetKeyWith(string nkey)
    {
        return PlayerPrefs.GetString(nkey,string.Empty);
    }
}
