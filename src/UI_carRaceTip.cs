/*
 * Race-time hint overlay with two parts. One is a quick-time prompt, in short or long form, whose
 * fill sprite shows elapsed time; the other is a rating word that pops in and fades away.
 * showQteTip picks the prompt form and must run before showTipTime, which writes to the fill
 * sprite it picked, and closeTipTime hides both forms and the backdrop. showQTEResult and
 * showStartTip feed the rating word, which uses Invoke timers to shrink and then disable the
 * sprite.
 */
using UnityEngine;

public class UI_carRaceTip : CRBaseUI
{
    UISprite sprTip;

    Transform TipLong;
    UISprite TipLongTime;
    Transform TipShort;
    UISprite TipShortTime;
    GameObject TipGo;
    bool isQteTipShow=false;
    UISprite currTime;
    Transform currTip;

    int currType;
    public static UI_carRaceTip instance;

    /// <summary>
    /// Fill range for the long prompt: showTipTime maps 0..1 into 0.05..0.95.
    /// </summary>
    float minA = 0.05f;
    float maxA = 0.95f;

    public override void OnStart()
    {
        instance = this;

        sprTip = mTrans.Find("sprTip").GetComponent<UISprite>();
        TipLongTime = mTrans.Find("QTETip_Long/SpriteTime").GetComponent<UISprite>();
        TipShortTime = mTrans.Find("QTETip_Short/SpriteTime").GetComponent<UISprite>();
        TipLong = mTrans.Find("QTETip_Long");
        TipShort = mTrans.Find("QTETip_Short");
        TipGo = mTrans.Find("sprBg").gameObject;
    }
    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            closeTip();
            closeTipTime();
        }
    }

    public void showTipTime(float value)
    {
        if (currType == 2)
        {
            // For type 2, 0.5 stays 0.5, 0 becomes 0.05 and 1 becomes 0.95; every other type
            // writes the raw value.
            value = (maxA - minA) * value + minA;
        }
        currTime.fillAmount = value;
    }

    public void endTipScale()
    {
        if(currTip)
        {
            UnityEngine.Object.Destroy(currTip.GetComponent<TweenScalePP>());
            currTip.transform.localScale = Vector3.one;
        }
    }

    public void showQteTip(int direction,int type)
    {
        currType = type;
        if (currType == 1)
        {
            currTime = TipShortTime;
            currTip = TipShort;
        }
        else
        {
            currTime = TipLongTime;
            currTip = TipLong;
        }
        currTip.gameObject.SetActive(true);
        currTime.fillAmount = 0;
        TipGo.SetActive(true);
        // Direction 1 mirrors the prompt by turning it 180 degrees about Y.
        if (direction == 1)
        {
            currTip.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            currTip.localEulerAngles = new Vector3(0, 0, 0);
        }
        currTip.gameObject.AddComponent<TweenScalePP>();

    }

    public void closeTipTime()
    {
        UnityEngine.Object.Destroy(TipLong.GetComponent<TweenScalePP>());
        UnityEngine.Object.Destroy(TipShort.GetComponent<TweenScalePP>());
        TipLong.gameObject.SetActive(false);
        TipShort.gameObject.SetActive(false);
        TipGo.SetActive(false);
    }

    public void showQTEResult(int result)
    {
        // Results 1 to 4 map to Bad, Good, Excellent and Perfect; any other value shows nothing.
        if (result == 1)
        {
            showGearUpTip(GearState.GS_Bad);
        }
        else if (result == 2)
        {
            showGearUpTip(GearState.GS_Good);
        }
        else if (result == 3)
        {
            showGearUpTip(GearState.GS_Excellent);
        }
        else if (result == 4)
        {
            showGearUpTip(GearState.GS_Perfect);
        }
    }


    public void showGearUpTip(GearState state)
    {
        // States not listed keep the bad sprite, and GS_Well and GS_Good share the good sprite.
        string name = "bad";
        switch (state)
        {
            case GearState.GS_Bad:
                name = "bad";
                break;
            case GearState.GS_Well:
                name = "good";
                break;
            case GearState.GS_Good:
                name = "good";
                break;
            case GearState.GS_Excellent:
                name = "excellent";
                break;
            case GearState.GS_Perfect:
                name = "perfect";
                break;
        }
        sprTip.enabled = true;

        // Cancelling pending hideGearUpTip and closeTip calls and the running tween keeps an
        // earlier tip's timers from shrinking or hiding this new one.
        CancelInvoke();
        iTween.Stop(sprTip.gameObject);
        CRUIManager.instance.setSpriteIco(sprTip, "Atlas_carRaceTip", name);
        // Resizing to the sprite's pixel size before scaling also undoes the 0.01 scale left by
        // hideGearUpTip, so the pop starts from 0.8 of full size.
        sprTip.MakePixelPerfect();
        Vector3 scale = sprTip.transform.localScale * 0.8f;
        iTween.ScaleFrom(sprTip.gameObject, scale, 0.5f);

        Invoke("hideGearUpTip", 1.5f);
    }

    public void showStartTip()
    {
        sprTip.enabled = true;

        CancelInvoke();
        iTween.Stop(sprTip.gameObject);
        CRUIManager.instance.setSpriteIco(sprTip, "Atlas_Word", "perfectstart");
        sprTip.MakePixelPerfect();
        Vector3 scale = sprTip.transform.localScale * 0.8f;
        iTween.ScaleFrom(sprTip.gameObject, scale, 0.5f);

        Invoke("hideGearUpTip", 1.5f);
    }

    void hideGearUpTip()
    {
        // Shrinks over 0.5 s, then closeTip disables the sprite 1 s after this call.
        iTween.ScaleTo(sprTip.gameObject, new Vector3(0.01f,0.01f,0.01f), 0.5f);
        Invoke("closeTip", 1f);
    }
    void closeTip()
    {
        sprTip.enabled = false;
    }
}
