/*
 * Drives one button whose sprite and click target depend on mType. SetValue runs on every show and
 * picks mode 1, while SetYellowNew and SetYellowDay, called from the yellow panels, switch it to
 * modes 4 and 3. A click then opens the panel mapped to the current mode.
 */
using UnityEngine;

public class UI_YellowBtn : CRBaseUI
{
    public static UI_YellowBtn instance;

    private UIButton btnYellowNew;

    private int mType;

    public override void OnStart()
    {
        instance = this;

        btnYellowNew = transform.Find("btnYellowNew").GetComponent<UIButton>();
    }



    public override void Show(bool bshow)
    {
        base.Show(bshow);

        // Showing resets to mode 1, so a mode set by SetYellowNew or SetYellowDay lasts only until
        // the next show.
        if (bshow)
        {
            SetValue();
        }
    }

    public void SetValue()
    {
        mType = 1;
        btnYellowNew.transform.Find("Background").GetComponent<UISprite>().spriteName = "h3";
    }

    public void SetYellowNew()
    {// 新手
        mType = 4;
        btnYellowNew.transform.Find("Background").GetComponent<UISprite>().spriteName = "h4";
    }

    public void SetYellowDay()
    {// 签到
        mType = 3;
        btnYellowNew.transform.Find("Background").GetComponent<UISprite>().spriteName = "h2";
    }
    public void OnButtonClick(GameObject go)
    {
        string strName = go.name;

        // Modes 3 and 4 both open UI_YellowPre; a mode outside 1 to 4 makes the click do nothing.
        if (strName == "btnYellowNew")
        {
            if (mType == 1)
            {
                CRUIManager.instance.Show2DUI("UI_YellowNew");
            }
            else if (mType == 2)
            {
                CRUIManager.instance.Show2DUI("UI_YellowDay");
            }
            else if (mType == 3)
            {
                CRUIManager.instance.Show2DUI("UI_YellowPre");
            }
            else if (mType == 4)
            {
                CRUIManager.instance.Show2DUI("UI_YellowPre");
            }
        }
        else if (strName == "btnYellowUp")
        {
            CRUIManager.instance.Show2DUI("UI_YellowUp");
        }

    }
}
