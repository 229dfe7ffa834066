/*
 * Caches the panel's icon, label and item widgets in OnStart and handles its buttons. Claiming
 * with btn1 sends the daily packet request, closes the panel and switches the shared yellow button
 * to the mode that opens UI_YellowPre.
 */
using UnityEngine;

public class UI_YellowDay : CRBaseUI
{
    private UISprite icoItem1;
    private UILabel labName1;
    private UISprite icoItem2;
    private UILabel labName2;
    private UISprite icoItem3;
    private UILabel labName3;
    private objItem objItem1;
    private objItem objItem2;
    private UISprite icoLv;

    public override void OnStart()
    {
        icoItem1 = transform.Find("icoItem1").GetComponent<UISprite>();
        icoItem2 = transform.Find("icoItem2").GetComponent<UISprite>();
        icoItem3 = transform.Find("icoItem3").GetComponent<UISprite>();

        labName1 = transform.Find("labName1").GetComponent<UILabel>();
        labName2 = transform.Find("labName2").GetComponent<UILabel>();
        labName3 = transform.Find("labName3").GetComponent<UILabel>();

        objItem1 = transform.Find("objYellow/objItem1").GetComponent<objItem>();
        objItem2 = transform.Find("objYellow/objItem2").GetComponent<objItem>();

        icoLv = transform.Find("icoLv").GetComponent<UISprite>();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            SetValue();
        }
    }

    public void SetValue()
    {
       
    }

    public void OnButtonClick(GameObject go)
    {
        string strName = go.name;

        if (strName == "btnClose")
        {
            Show(false);
        }
        // These checks are separate ifs, not else-if, but a button has only one name, so at most
        // one branch runs per click.
        if (strName == "btn1")
        {
            NetworkMgr.m_pSend.Send(Msg.MsgId.ID_YellowDailyPacket);
            Show(false);
            // UI_YellowBtn.instance must already be set by that panel's OnStart, since it is used
            // here without a null check.
            UI_YellowBtn.instance.SetYellowDay();
        }
    }
}
