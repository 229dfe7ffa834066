/*
 * Settings panel for sound, music, a tip toggle and picture quality. Show(true) sets the title,
 * calls SetData and starts listening for "mainReturn"; Show(false) stops listening. SetData loads
 * the stored values from the voice manager and player preferences, writes them back through the
 * same calls, and then updates the buttons and toggles to match. Each click changes one setting
 * and applies it through its manager immediately.
 */
using UnityEngine;
using System.Collections.Generic;
using Msg;
using VALDENOR;

public class UI_carSetting : CRBaseUI
{
    public static UI_carSetting instance;
    private bool isMusic;
    private bool isSound;
    private bool isTip;
    /// <summary>
    /// 1 is high, 2 is middle and 3 is low, matching the order of tgQuality.
    /// </summary>
    private int Quality;
    private UIButton btnSound;
    private UIButton btnMusic;
    private List<UIToggle> tgQuality;
    private UIToggle tgTip;

    public override void OnStart()
    {
        instance = this;
        groupID = 3;
        Init();
    }

    void Init()
    {
        tgQuality = new List<UIToggle>();
        btnSound = transform.FindChild("btnSound").GetComponent<UIButton>();
        btnMusic = transform.FindChild("btnMusic").GetComponent<UIButton>();
        // The toggles are added in high, middle, low order, so Quality - 1 indexes the matching
        // toggle.
        tgQuality.Add(transform.FindChild("PicsQuality/ToggleHIGH").GetComponent<UIToggle>());
        tgQuality.Add(transform.FindChild("PicsQuality/ToggleMIDDLE").GetComponent<UIToggle>());
        tgQuality.Add(transform.FindChild("PicsQuality/ToggleLOW").GetComponent<UIToggle>());
        tgTip = transform.FindChild("Toggle").GetComponent<UIToggle>();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            UI_carMain.instance.ChangeTitle(246);
            SetData();
            Messenger.AddListener("mainReturn", OnReturn);
        }
        else
        {
            // The listener is removed only when the event table has the key.
            if (Messenger.eventTable.ContainsKey("mainReturn"))
                Messenger.RemoveListener("mainReturn", OnReturn);
        }
    }
    /// <summary>
    /// Reached through "mainReturn". Hides this panel and shows the main UI.
    /// </summary>
    void OnReturn()
    {
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carMain");
    }
    private void SetData()
    {
        isMusic = CRVoiceManager.isPlayBGM;
        isSound = CRVoiceManager.isPlayVoice;
        isTip = CRPlayerPrefs.instance.isTip;
        Quality = CRPlayerPrefs.instance.Quality;

        Debuger.Log("isMusic : " + isMusic);
        Debuger.Log("isSound : " + isSound);
        Debuger.Log("isTip : " + isTip);
        Debuger.Log("Quality : " + Quality);

        CRVoiceManager.SetVoiceConfig(isSound);
        CRVoiceManager.SetBGMConfig(isMusic);
        CRPlayerPrefs.instance.setQuality(Quality);
        CRPlayerPrefs.instance.setTip(isTip);

        SetBtnSound(isSound);
        SetBtnMusic(isMusic);
        tgTip.value = isTip;
        // Quality must be 1 to 3. A value of 1 selects ToggleHIGH at index 0, and 3 selects
        // ToggleLOW at index 2.
        tgQuality[Quality - 1].value = true;
    }

    /// <summary>
    /// Sets both the button's normalSprite and its sprite, using one name for on and another for
    /// off. SetState then redraws the Normal state at once.
    /// </summary>
    private void SetBtnSound(bool isSound)
    {
        if (isSound)
        {
            btnSound.normalSprite = "sy_kaiguankai";
            btnSound.gameObject.GetComponent<UISprite>().spriteName = "sy_kaiguankai";
        }
        else
        {
            btnSound.normalSprite = "sy_kaiguanguan";
            btnSound.gameObject.GetComponent<UISprite>().spriteName = "sy_kaiguanguan";
        }
        btnSound.SetState(UIButtonColor.State.Normal, true);
    }

    private void SetBtnMusic(bool isMusic)
    {
        if (isMusic)
        {
            btnMusic.normalSprite = "sy_kaiguankai";
            btnMusic.gameObject.GetComponent<UISprite>().spriteName = "sy_kaiguankai";
        }
        else
        {
            btnMusic.normalSprite = "sy_kaiguanguan";
            btnMusic.gameObject.GetComponent<UISprite>().spriteName = "sy_kaiguanguan";
        }
        btnMusic.SetState(UIButtonColor.State.Normal, true);
    }
    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (name == "btnSound")
        {
            // Flips the stored flag, redraws the button, and applies the new value through the
            // voice manager.
            isSound = !isSound;
            SetBtnSound(isSound);
            CRVoiceManager.SetVoiceConfig(isSound);
            Debuger.Log("Sound : " + isSound);
        }
        else if (name == "btnMusic")
        {
            isMusic = !isMusic;
            SetBtnMusic(isMusic);
            CRVoiceManager.SetBGMConfig(isMusic);
            Debuger.Log("Music : " + isMusic);
        }
        else if (name == "ToggleHIGH")
        {
            // Each quality toggle stores its level and applies it through player preferences
            // immediately.
            Quality = 1;
            CRPlayerPrefs.instance.setQuality(Quality);
            Debuger.Log("ToggleHIGH");
        }
        else if (name == "ToggleMIDDLE")
        {
            Quality = 2;
            CRPlayerPrefs.instance.setQuality(Quality);
            Debuger.Log("ToggleMIDDLE");
        }
        else if (name == "ToggleLOW")
        {
            Quality = 3;
            CRPlayerPrefs.instance.setQuality(Quality);
            Debuger.Log("ToggleLOW");
        }
        else if (name == "Toggle")
        {
            // The tip flag flips on each click rather than being read from the toggle's value.
            isTip = !isTip;
            CRPlayerPrefs.instance.setTip(isTip);
        }
        else if (name == "btnClose")
        {
            Show(false);
        }
    }
}
