/*
 * Shows nine tier entries and lets the player open the ranking of one of them. Init caches the
 * Tier1 to Tier9 objects in tierList. While the panel is enabled it listens for SetTierValue and
 * asks CRTierGameManager for the player's tier rank info, and SetValue redraws every entry from
 * tierDataList and the highest tier among the owned cars. Clicking an entry stores its number as
 * CurrentTier and opens UI_carTierRank, and while the guide is active only Tier1 responds.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_carTierGame : CRBaseUI
{
    public static UI_carTierGame instance = null;
    private UIGrid mPanel;
    private List<GameObject> tierList;
    /// <summary>
    /// Highest car_tier among the owned cars that SetValue has seen. It starts at 0 and is only
    /// ever raised, so it keeps its best value across calls.
    /// </summary>
    private int maxTier = 0;

    public override void OnStart()
    {
        instance = this;
        groupID = 4;
        Init();
    }

    private void Init()
    {
        tierList = new List<GameObject>();
        mPanel = transform.FindChild("SelectObj/ScrollView/UIGrid").GetComponent<UIGrid>();
        for (int i = 1; i < 10; i++)
        {
            GameObject item = mPanel.gameObject.transform.FindChild("Tier" + i).gameObject;
            //设置3颗星的初始文字
            item.transform.FindChild("RankLable").GetComponent<UILabel>().text = CRConfigManager.mWords[211];
            tierList.Add(item);
        }
    }

    public override void Show(bool bshow)
    {
        if (bshow)
        {
          }
        else
        {
            UI_Guide2.instance.Show(false);
        }
        base.Show(bshow);
    }

    void OnEnable()
    {
        // The listener is attached before the request is made, so SetValue is in place whenever
        // SetTierValue is sent.
        Messenger.AddListener("SetTierValue", SetValue);
        UI_carMain.instance.ShowType(2);
        CRTierGameManager.instance.RequestSelfTierRankInfo();
    }
    void OnDisable()
    {
        if (Messenger.eventTable.ContainsKey("SetTierValue"))
        {
            Messenger.RemoveListener("SetTierValue", SetValue);
        }
    }

    /// <summary>
    /// 排位赛界面的显式
    /// </summary>
    public void SetValue()
    {
        List<Msg.TierData> dataList = CRTierGameManager.instance.tierDataList;
        //计算玩家已完成的阶位数
        foreach (CRCarManager.CarInfo carinfo in CRCarManager.ownCars.Values)
        {
            if (CRConfigManager.cfg_Cars[carinfo.car_id].car_tier > maxTier)
            {
                maxTier = (int)(CRConfigManager.cfg_Cars[carinfo.car_id].car_tier);
            }
        }
        int length = 9;
        // Expects at least nine entries in tierDataList, indexed in step with tierList. Each entry
        // is first reset to locked, shadowed and the default label, and then its own state is
        // applied, so nothing from the previous draw remains.
        for (int i = 0; i < length; i++)
        {
            GameObject item = tierList[i];
            Msg.TierData td = dataList[i];

            //开始的图片
            item.transform.FindChild("UnlockedIco").gameObject.SetActive(true);
            item.transform.FindChild("DarkShadow").gameObject.SetActive(true);
            //初始下面几颗星放置的文本
            item.transform.FindChild("RankLable").GetComponent<UILabel>().text = CRConfigManager.mWords[211];
            item.transform.FindChild("TIco").GetComponent<UISprite>().spriteName = "t" + td.Tier;
            
            // Tiers up to the best owned car's tier have the lock and shadow turned off.
            if (i + 1 <= maxTier)
            {
                // Example: a maxTier of 3 unlocks Tier1 to Tier3 (i = 0 to 2) and leaves the rest
                // locked.
                item.transform.FindChild("UnlockedIco").gameObject.SetActive(false);
                item.transform.FindChild("DarkShadow").gameObject.SetActive(false);
            }
            // A zero Slot keeps the default label; any other value replaces the label with that
            // number.
            if (td.Slot != 0)
            {
                item.transform.FindChild("RankLable").GetComponent<UILabel>().text = td.Slot.ToString();
            }
        }
        mPanel.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }


    public void OnButtonClick(GameObject go)
    {
        string tagstr = go.name;
        if (tagstr == "btnBack")
        {
            Show(false);
            UI_carMain.instance.ShowType(2);
        }
        else if (tagstr.Contains("Tier"))
        {
            // Button names carry the tier number, for example Tier3 gives 3; while the guide is
            // on, any tier other than 1 is ignored.
            uint tmpid = uint.Parse(tagstr.Replace("Tier", string.Empty));
            if (isGuide && tmpid != 1)
            {
                return;
            }
            CRTierGameManager.instance.CurrentTier = int.Parse(tagstr.Replace("Tier", string.Empty));
            CRUIManager.instance.Show2DUI("UI_carTierRank", true);
        }
    }

    public override void showGuide()
    {
        // The guide state comes from main task 100003. While it is on, the guide pointer is placed
        // on this panel with a fixed offset, and the scroll view below is disabled so the list
        // cannot be dragged.
        isGuide = CRTaskManager.instance.checkGuideByMainTask(100003);
        if (isGuide)
        {
            UI_Guide2.instance.setUIGuide(mTrans, new Vector3(-298, 10, 0));
        }
        else
        {
            UI_Guide2.instance.Show(false);
        }
        ((transform.FindChild("SelectObj/ScrollView").GetComponent<UIScrollView>())).enabled = !isGuide;
    }
}
