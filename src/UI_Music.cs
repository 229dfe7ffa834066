/*
 * Two toggle buttons for background music and sound effects. Their icons mirror
 * CRVoiceManager.isPlayBGM and isPlayVoice, using the "_1" sprite variant when a setting is off.
 */
using UnityEngine;

public class UI_Music : CRBaseUI
{
    public static UI_Music instance;
    private UISprite icoSprite1;
    private UISprite icoSprite2;

    public override void OnStart()
    {
        instance = this;
        icoSprite1 = this.transform.Find("btnMusic1/Background").GetComponent<UISprite>();
        icoSprite2 = this.transform.Find("btnMusic2/Background").GetComponent<UISprite>();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            // Icons are refreshed on every show, so changes made elsewhere appear.
            SetStage();
        }
    }

    public void SetStage()
    {
        if (CRVoiceManager.isPlayBGM)
        {
            icoSprite1.spriteName = "btnMusic1";
        }
        else
        {
            icoSprite1.spriteName = "btnMusic1_1";
        }
        if (CRVoiceManager.isPlayVoice)
        {
            icoSprite2.spriteName = "btnMusic2";
        }
        else
        {
            icoSprite2.spriteName = "btnMusic2_1";
        }
    }

    public void OnButtonClick(GameObject go)
    {
        string btnName = go.name;

        if (btnName == "btnMusic1")
        {
            // Flips the stored setting through CRVoiceManager, then redraws the icons from the new
            // flags.
            CRVoiceManager.SetBGMConfig(!CRVoiceManager.isPlayBGM);
            SetStage();
        }
        else if (btnName == "btnMusic2")
        {
             CRVoiceManager.SetVoiceConfig(!CRVoiceManager.isPlayVoice);
            SetStage();
        }

    }
}
