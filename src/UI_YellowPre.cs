/*
 * Shows eight reward rows from reward group 6, plus one fixed item, each time the panel opens.
 * OnStart caches two objItem widgets per row, taken from objYellow1 to objYellow8. Both action
 * buttons send the same yellow command to the web page.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_YellowPre : CRBaseUI
{
    struct YellowR
    {
        public objItem objItem1;
        public objItem objItem2;
    }

    private YellowR[] YellowRewards = new YellowR[8];


    private UISprite icoItem;
    private UILabel labName;


    public override void OnStart()
    {
        for (int i = 0; i < 8; i++)
        {
            YellowR r;
            r.objItem1 = transform.Find("objYellow/objYellow" + (i + 1) + "/objItem1").GetComponent<objItem>();
            r.objItem2 = transform.Find("objYellow/objYellow" + (i + 1) + "/objItem2").GetComponent<objItem>();

            YellowRewards[i] = r;
        }

        icoItem = transform.Find("icoItem").GetComponent<UISprite>();
        labName = transform.Find("labName").GetComponent<UILabel>();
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
        for (int i = 0; i < 8; i++)
        {
            // Panel row i reads config row i + 1, so config rows 1 to 8 are shown and row 0 of
            // group 6 is not used here.
            uint nItem = CRConfigManager.mRewards[6][i + 1].rItem1;
            int nNum = (int)CRConfigManager.mRewards[6][i + 1].rNum1;

            YellowRewards[i].objItem1.SetItem(nItem, nNum);

            uint nItem2 = CRConfigManager.mRewards[6][i + 1].rItem2;
            // An rItem2 of 0 means the row has a single reward, so the second slot is hidden
            // rather than filled.
            if (nItem2 > 0)
            {
                int nNum2 = (int)CRConfigManager.mRewards[6][i + 1].rNum2;
                YellowRewards[i].objItem2.SetItem(nItem2, nNum2);
            }
            else
            {
                NGUITools.SetActive(YellowRewards[i].objItem2.gameObject, false);
            }
        }
        // The single icon always shows item 1001 with a fixed count of 500, so the label reads as
        // the item's name followed by X500.
        CRUIManager.instance.setSpriteIco(icoItem, "Atlas_Items", CRConfigManager.cfg_item[1001].ico + "_zc");
        labName.text = CRConfigManager.cfg_item[1001].name + "X" + 500;
    }

    public void OnButtonClick(GameObject go)
    {
        string strName = go.name;

        if (strName == "btnClose")
        {
            Show(false);
        }
        if (strName == "btn1")
        {
            WebManager.Web_SendMessage("Web_CMD", "Web_Yellow");
        }
        if (strName == "btn2")
        {
            WebManager.Web_SendMessage("Web_CMD", "Web_Yellow");
        }
    }
}
