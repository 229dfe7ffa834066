/*
 * Fills a four-slot gift panel from reward group 200 each time it is shown and routes its three
 * buttons. OnStart builds one oneInfo per slot from children objBj1 to objBj4. SetShow writes an
 * icon and name-with-count text into each slot and sets type and the button sprites. OnButtonClick
 * either sends the packet request or opens UI_YellowPre before closing, or passes the yellow
 * command to the web page.
 */
using UnityEngine;

public class UI_YellowNew : CRBaseUI
{
    public class oneInfo
    {
        public GameObject objItem;
        public UISprite icoItem;
        public UILabel labName;
        public UISprite ico1; // 图像
    }

    /// <summary>
    /// Holds one entry per slot; the loops use a fixed count of 4, which matches this array's
    /// length.
    /// </summary>
    oneInfo[] mItems = new oneInfo[4];

    private UIButton btn1;
    private UIButton btn2;

    private int type; // 1 0元 2特惠

    public override void OnStart()
    {
        for (int i = 0; i < 4; i++)
        {
            oneInfo info = new oneInfo();
            info.objItem = transform.Find("objItem/objBj" + (i + 1)).gameObject;
            info.icoItem = info.objItem.transform.Find("icoItem1").GetComponent<UISprite>();
            info.labName = info.objItem.transform.Find("labName").GetComponent<UILabel>();
            info.ico1 = info.objItem.transform.Find("Sprite1").GetComponent<UISprite>();
            mItems[i] = info;
        }

        btn1 = transform.Find("btn1").GetComponent<UIButton>();
        btn2 = transform.Find("btn2").GetComponent<UIButton>();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            SetShow();
        }
    }

    public void SetShow()
    {
        for (int i = 0; i < 4; i++)
        {
            NGUITools.SetActive(mItems[i].ico1.gameObject, true);
        }

        // 通用礼包
        uint nItem1 = CRConfigManager.mRewards[200][0].rItem1;
        // Each of the four rItem/rNum pairs in the first row of group 200 fills the slot with the
        // same index; the counts are cast to int for display.
        int nNum1 = (int)CRConfigManager.mRewards[200][0].rNum1;
        uint nItem2 = CRConfigManager.mRewards[200][0].rItem2;
        int nNum2 = (int)CRConfigManager.mRewards[200][0].rNum2;
        uint nItem3 = CRConfigManager.mRewards[200][0].rItem3;
        int nNum3 = (int)CRConfigManager.mRewards[200][0].rNum3;
        uint nItem4 = CRConfigManager.mRewards[200][0].rItem4;
        int nNum4 = (int)CRConfigManager.mRewards[200][0].rNum4;

        // Icons come from the Atlas_Items atlas, using the item's ico name plus the _zc suffix.
        // The label joins name, X and count, so an item named Gold with count 50 reads GoldX50.
        CRUIManager.instance.setSpriteIco(mItems[0].icoItem, "Atlas_Items", CRConfigManager.cfg_item[nItem1].ico + "_zc");
        mItems[0].labName.text = CRConfigManager.cfg_item[nItem1].name + "X" + nNum1;

        CRUIManager.instance.setSpriteIco(mItems[1].icoItem, "Atlas_Items", CRConfigManager.cfg_item[nItem2].ico + "_zc");
        mItems[1].labName.text = CRConfigManager.cfg_item[nItem2].name + "X" + nNum2;

        CRUIManager.instance.setSpriteIco(mItems[2].icoItem, "Atlas_Items", CRConfigManager.cfg_item[nItem3].ico + "_zc");
        mItems[2].labName.text = CRConfigManager.cfg_item[nItem3].name + "X" + nNum3;

        CRUIManager.instance.setSpriteIco(mItems[3].icoItem, "Atlas_Items", CRConfigManager.cfg_item[nItem4].ico + "_zc");
        mItems[3].labName.text = CRConfigManager.cfg_item[nItem4].name + "X" + nNum4;

        // SetShow always sets type to 2, so after any show btn1 takes the else branch and opens
        // UI_YellowPre.
        type = 2;
        btn1.transform.Find("Background").GetComponent<UISprite>().spriteName = "wozhidaole";
        btn2.transform.Find("Background").GetComponent<UISprite>().spriteName = "h6";
    }

    public void OnButtonClick(GameObject go)
    {
        string strName = go.name;

        if (strName == "btn1")
        {
            if (type == 1)
            {// 一元
                NetworkMgr.m_pSend.Send(Msg.MsgId.ID_YellowNewPacket);
                UI_YellowBtn.instance.SetYellowNew();
            }
            else
            {
                CRUIManager.instance.Show2DUI("UI_YellowPre");
                UI_YellowBtn.instance.SetYellowNew();
            }
            Show(false);
        }
        if (strName == "btn2")
        {
            WebManager.Web_SendMessage("Web_CMD", "Web_Yellow");
        }
        if (strName == "btnClose")
        {
            Show(false);
        }
    }

}
