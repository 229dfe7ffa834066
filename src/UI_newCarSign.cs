/*
 * Shows the daily sign-in calendar: up to 31 day slots are filled from the sign-in config, days
 * already signed get a mark, and the next day pulses and sends a sign request when clicked.
 * Showing loads the data and subscribes to the sign tip message. OnTip reports the outcome and
 * closes the panel, which drops the subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_newCarSign : CRBaseUI
{
    public static UI_newCarSign instance;

    List<GameObject> showList;

    Msg.Activity mAct;

    uint maxDay;

    public override void OnStart()
    {
        instance = this;
        groupID = 1;
        showList = new List<GameObject>();
        Init();
    }

    void Init()
    {
        // day1 to day31 land at indices 0 to 30 and start hidden; SetData reveals only the days
        // present in config.
        for (int i = 1; i < 32; i++)
        {
            GameObject go = transform.FindChild("UIPanel/day" + i).gameObject;
            go.SetActive(false);
            showList.Add(go);
        }
    }

    public override void Show(bool bshow)
    {
        if(bshow)
        {
            SetData();
            // Subscribed when shown and removed again on hide.
            Messenger.AddListener<Msg.Tip>("newCarSighTip", OnTip);
        }
        else if(Messenger.eventTable.ContainsKey("newCarSighTip"))
        {
            Messenger.RemoveListener<Msg.Tip>("newCarSighTip", OnTip);
        }
        base.Show(bshow);
    }

    public void OnTip(Msg.Tip data)
    {
        Debuger.Log("tip : " + data.Id);
        // Tip 10 shows a finish message and tip 11 a notice; any tip closes the panel.
        if (data.Id == 10)
        {
            UI_FinishMsg.instance.SetValue(238);
        }
        else if (data.Id == 11)
        {
            UI_Notice.instance.ShowMsg(251);
        }
        Show(false);
    }

    public void OnButtonClick(GameObject go)
    {
        NetworkMgr.m_pSend.SEND_CG_REQ_SIGN(0);
    }

    void SetData()
    {
        UILabel today = transform.FindChild("bjobj/Label").GetComponent<UILabel>();
        today.text = Util.GetCnMonth((int)CRTimeManager.getNowTime()) + CRConfigManager.mWords[258];

        maxDay = 0;//签到表最多天数

        mAct = CRPlayerManager.mActivity;
        //一共多少元素
        Dictionary<ObscuredUInt, CRConfigManager.EveryDaySign> dayInfo = CRConfigManager.everyDaySignDic;
        Dictionary<ObscuredUInt, CRConfigManager.ItemInfo> cfg_item = CRConfigManager.cfg_item;
        // Config keys are 1-based day numbers, key k filling showList[k - 1], and maxDay ends as
        // the count of entries.
        foreach (uint currKey in dayInfo.Keys)
        {
            maxDay++;
            GameObject go = showList[(int)currKey - 1];
            CRConfigManager.EveryDaySign newData = dayInfo[currKey];
            go.SetActive(true);
            go.transform.FindChild("ItemIco").GetComponent<UISprite>().spriteName = cfg_item[newData.itemID].ico + "_zc";
            go.transform.FindChild("lblNum").GetComponent<UILabel>().text = "x" + newData.num;
        }
        
        uint sighNum = CRPlayerManager.mActivity.Dailysign;
        // A signed count beyond the configured days is logged and the panel closes without marking
        // anything.
        if (sighNum > maxDay || sighNum< 0)
        {
            Debuger.LogError("sighNum : " + sighNum);
            Show(false);
            return;
        }

        //已经签署
        for (int i = 0; i < sighNum; i++)
        {
            GameObject go = showList[i];

            go.transform.FindChild("gray").GetComponent<UISprite>().depth = 8;
            go.transform.FindChild("signIco").GetComponent<UISprite>().depth = 9;
            go.transform.FindChild("signIco").gameObject.SetActive(true);
        }
        

        //可签署
        if (sighNum >= maxDay)
        {
            return;
        }
        // The next slot is index sighNum with config key sighNum + 1: with 3 signed, day4 pulses
        // between scale 1 and 1.2, shows its "_hg" icon and takes the click.
        GameObject clickObj = showList[(int)sighNum].transform.FindChild("ItemIco").gameObject;
        CRConfigManager.EveryDaySign cfg = dayInfo[(uint)(sighNum + 1)];

        TweenScale ts = clickObj.AddComponent<TweenScale>();
        Debuger.Log(clickObj.name);
        Debuger.Log(clickObj.transform.parent.name);
        ts.from = new Vector3(1, 1, 1);
        ts.to = new Vector3(1.2f, 1.2f, 1.2f);
        ts.style = UITweener.Style.PingPong;
        ts.duration = 0.5f;
        clickObj.transform.parent.transform.FindChild("blue").GetComponent<UISprite>().depth = 3;
        clickObj.transform.parent.transform.FindChild("green").GetComponent<UISprite>().depth = 4;
        clickObj.transform.parent.transform.FindChild("ItemIco").GetComponent<UISprite>().spriteName = cfg_item[cfg.itemID].ico + "_hg";

        UIEventListener.Get(clickObj.transform.parent.gameObject).onClick = OnButtonClick;
    }
}
