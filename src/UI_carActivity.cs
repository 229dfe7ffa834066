/*
 * Shows today's activities as a scrolling list, one row per ID in CRActivityManager.TodayActIDs,
 * with progress, time window, up to four rewards and a stage indicator for each. OnStart builds
 * the rows once through InitCreatModel and keeps their widgets in allActivityBase, keyed by
 * activity ID. SetValue fills in the text and rewards, and SetStage picks the indicator from the
 * time window (ReturnStage) and then from the server stage in NowActStages. While the screen is
 * shown, "EvChange" messages update a single row's count and stage. Row names are "activity" plus
 * the ID, which is how OnButtonClick finds the ID of a clicked row.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UI_carActivity : CRBaseUI
{
    public static UI_carActivity instance;


    UIGrid uiGrid;
    GameObject template;
    UISlider sldPre;
    GameObject objInfo;
    UILabel labInfoName;
    UILabel labInfoTxt;
    /// <summary>
    /// Filled once in InitCreatModel; later methods index it by activity ID and expect every ID in
    /// TodayActIDs to be present.
    /// </summary>
    private Dictionary<uint, activityBase> allActivityBase = new Dictionary<uint, activityBase>();
    /// <summary>
    /// Cached widget references for one row. Reading it through the dictionary copies the struct,
    /// but the fields are component references, so setting e.g. labName.text still changes the real
    /// widget.
    /// </summary>
    public struct activityBase
    {
        public UILabel labName;
        public UILabel labNum;
        public UILabel labTime;
        public UILabel labInfo;
        /// <summary>
        /// Four slots, filled in order by SetValue: the experience reward first when present, then
        /// up to three items.
        /// </summary>
        public itemBase[] itemGifts;
        public UISprite icoStage1;
        public UISprite icoStage2;
        public UISprite icoStage;
        public UIButton btnR;
        public UIButton btnInfo;
    }
    public struct itemBase
    {
        public GameObject objItem;
        public UISprite icoItem;
        public UILabel labNum;
    }

    public override void OnStart()
    {
        instance = this;

        uiGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        template = transform.Find("template").gameObject;
        // Moves the template far off screen so the hidden source row is not visible among the
        // copies.
        template.transform.localPosition = new Vector3(0, 10000, 0);
        sldPre = transform.Find("sldPre").GetComponent<UISlider>();

        objInfo = transform.Find("objInfo").gameObject;
        labInfoName = objInfo.transform.Find("labName" ).GetComponent<UILabel>();
        labInfoTxt =  objInfo.transform.Find("labInfo").GetComponent<UILabel>();
        objInfo.SetActive(false);

        InitCreatModel();
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            UI_carMain.instance.ChangeTitle(236);

            SetValue();
            CheckStage();

            Messenger.AddListener("mainReturn", OnReturn);
            Messenger.AddListener<Msg.Act>("EvChange", OneEvChange);
        }
        else
        {
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }

            if (Messenger.eventTable.ContainsKey("EvChange"))
            {
                Messenger.RemoveListener<Msg.Act>("EvChange", OneEvChange);
            }
        }
    }

    public void InitCreatModel()
    {

        // Runs once from OnStart, so activities added to TodayActIDs later get no row.
        for (int i = 0; i < CRActivityManager.TodayActIDs.Count; i++)
        {
            uint uTmp = (uint)CRActivityManager.TodayActIDs[i];

            GameObject goTemp = NGUITools.AddChild(uiGrid.gameObject, template);
            goTemp.layer = template.layer;
            goTemp.name = "activity" + uTmp;
            activityBase activityBaseTmp = new activityBase();
            activityBaseTmp.labName = goTemp.transform.Find("objLeft/LabelName").GetComponent<UILabel>();
            activityBaseTmp.labNum = goTemp.transform.Find("objLeft/LabelNum").GetComponent<UILabel>();
            activityBaseTmp.labTime = goTemp.transform.Find("objRight/LabelTime").GetComponent<UILabel>();
            activityBaseTmp.labInfo = goTemp.transform.Find("objRight/LabelInfo").GetComponent<UILabel>();
            activityBaseTmp.btnInfo= goTemp.transform.Find("objRight/btnInfo").GetComponent<UIButton>();
            activityBaseTmp.btnR = goTemp.transform.Find("objRight/btnR").GetComponent<UIButton>();
            activityBaseTmp.icoStage1 = goTemp.transform.Find("objRight/NotStart").GetComponent<UISprite>();
            activityBaseTmp.icoStage2 = goTemp.transform.Find("objRight/Ended").GetComponent<UISprite>();
            activityBaseTmp.icoStage = goTemp.transform.Find("objRight/icoStage").GetComponent<UISprite>();
            activityBaseTmp.itemGifts = new itemBase[4];
            for (int j = 0; j < 4; j++)
            {
                itemBase itemBaseTmp = new itemBase();
                itemBaseTmp.objItem = goTemp.transform.Find("objRight/prize0" + (j + 1)).gameObject;
                itemBaseTmp.icoItem = itemBaseTmp.objItem.transform.Find("prizeIco").GetComponent<UISprite>();
                itemBaseTmp.labNum = itemBaseTmp.objItem.transform.Find("prizeNum").GetComponent<UILabel>();
                itemBaseTmp.objItem.SetActive(false);

                activityBaseTmp.itemGifts[j] = itemBaseTmp;
            }
            allActivityBase[uTmp] = activityBaseTmp;
        }

        SetValue();
    }

    public void OneEvChange(Msg.Act oneAct)
    {
        // Updates the count from the message and reuses the configured target; for example Evnum 3
        // with condition 5 shows "(3/5)".
        uint aid =oneAct.Actid;
        uint hpNum = oneAct.Evnum;
        int maxNum = (int)CRConfigManager.allActivity[aid].aCondition;
        allActivityBase[aid].labNum.text = "(" + hpNum + "/" + maxNum + ")";
        SetStage(aid);
    }
    public void SetValue()
    {
        for (int i = 0; i < CRActivityManager.TodayActIDs.Count; i++)
        {
            uint aid = (uint)CRActivityManager.TodayActIDs[i];
            CRConfigManager.ActivityInfo aInfo;
            aInfo = CRConfigManager.allActivity[aid];

            allActivityBase[aid].labName.text = aInfo.aName;
            uint hpNum = 0;
            // Without a server stage entry the progress shows 0.
            if (CRActivityManager.NowActStages.ContainsKey(aid))
            {
                hpNum = CRActivityManager.NowActStages[aid].Evnum;
            }
            int maxNum = (int)CRConfigManager.allActivity[aid].aCondition;
            allActivityBase[aid].labNum.text = "(" + hpNum + "/" + maxNum + ")";
            allActivityBase[aid].labTime.text = aInfo.aTime;
            allActivityBase[aid].labInfo.text = aInfo.aContent;
            for (int j = 0; j < 4; j++)
            {
                allActivityBase[aid].itemGifts[j].objItem.SetActive(false);
            }
            // gj is the next free reward slot; only non-zero rewards take one. For example exp 0,
            // item1 set, item2 0, item3 set puts item1 in slot 0 and item3 in slot 1 and leaves
            // slots 2 and 3 hidden.
            int gj = 0;
            int exp = (int)aInfo.aExp;
            if (exp > 0)
            {
                allActivityBase[aid].itemGifts[gj].objItem.SetActive(true);
                string ico = "Exp_02_zc";
                CRUIManager.instance.setSpriteIco(allActivityBase[aid].itemGifts[gj].icoItem, "Atlas_Items", ico);
                allActivityBase[aid].itemGifts[gj].labNum.text = exp + "";
                gj++;
            }
            uint db1 = (uint)aInfo.aItemid1;
            if (db1 != 0)
            {
                allActivityBase[aid].itemGifts[gj].objItem.SetActive(true);
                string ico = CRConfigManager.cfg_item[(uint)db1].ico.Trim() + "_zc";
                CRUIManager.instance.setSpriteIco(allActivityBase[aid].itemGifts[gj].icoItem, "Atlas_Items", ico);
                allActivityBase[aid].itemGifts[gj].labNum.text = aInfo.aItemnum1 + "";
                gj++;
            }

            uint db2 = (uint)aInfo.aItemid2;
            if (db2 != 0)
            {
                allActivityBase[aid].itemGifts[gj].objItem.SetActive(true);
                string ico = CRConfigManager.cfg_item[(uint)db2].ico.Trim() + "_zc";
                CRUIManager.instance.setSpriteIco(allActivityBase[aid].itemGifts[gj].icoItem, "Atlas_Items", ico);
                allActivityBase[aid].itemGifts[gj].labNum.text = aInfo.aItemnum2 + "";
                gj++;
            }

            uint db3 = (uint)aInfo.aItemid3;
            if (db3 != 0)
            {
                allActivityBase[aid].itemGifts[gj].objItem.SetActive(true);
                string ico = CRConfigManager.cfg_item[(uint)db3].ico.Trim() + "_zc";
                CRUIManager.instance.setSpriteIco(allActivityBase[aid].itemGifts[gj].icoItem, "Atlas_Items", ico);
                allActivityBase[aid].itemGifts[gj].labNum.text = aInfo.aItemnum3 + "";
                gj++;
            }
        }
        CheckStage();
    }


    public void CheckStage()
    {
        for (int i = 0; i < CRActivityManager.TodayActIDs.Count; i++)
        {
            uint aid = (uint)CRActivityManager.TodayActIDs[i];

            SetStage(aid);
        }
    }
    public void SetStage(uint tID)
    {
        CRConfigManager.ActivityInfo aInfo;
        aInfo = CRConfigManager.allActivity[tID];
        // Every indicator is cleared first, so only the ones chosen below remain visible.
        allActivityBase[tID].icoStage1.enabled = false;
        allActivityBase[tID].icoStage2.enabled = false;
        allActivityBase[tID].btnR.gameObject.SetActive(false);
        allActivityBase[tID].icoStage.enabled = false;
        // Time window state: 1 before the start shows the not-started icon, 2 inside the window
        // shows the button with its in-progress sprite but disables the UIButton component, 3
        // after the end shows the ended icon.
        int rState = ReturnStage(aInfo.aTime);
        if (rState == 1)
            allActivityBase[tID].icoStage1.enabled = true;
        else if (rState == 2)
        {
            allActivityBase[tID].btnR.gameObject.SetActive(true);
            allActivityBase[tID].btnR.transform.Find("Doing").GetComponent<UISprite>().spriteName = "lj_hd_2014.8.1.4";
            allActivityBase[tID].btnR.enabled = false;
        }
        else if (rState == 3)
        {
            allActivityBase[tID].icoStage2.enabled = true;
        }

        // The server stage, when present, is applied after the time window and so overrides the
        // button: state 2 shows and enables it, state 3 hides it.
        if (!CRActivityManager.NowActStages.ContainsKey(tID))
            return;

        //一段活动做完的状态，可以领取
        if (CRActivityManager.NowActStages[tID].State == 2)
        {
            Debuger.Log("##-------------->tID=" + tID);
            allActivityBase[tID].icoStage.enabled = true;
            allActivityBase[tID].btnR.gameObject.SetActive(true);
            allActivityBase[tID].btnR.transform.Find("Doing").GetComponent<UISprite>().spriteName = "lj_lingqujiangli";
            allActivityBase[tID].btnR.enabled = true;
        }
        //已领取
        else if (CRActivityManager.NowActStages[tID].State == 3)
        {
            allActivityBase[tID].icoStage.enabled = true;
            allActivityBase[tID].btnR.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hour and minute parsed from one end of an "HH:MM-HH:MM" time window.
    /// </summary>
    public struct timeBase
    {
        public int tHour;
        public int tMinute;
    }
    public int ReturnStage(string ctime)
    {
        int rValue = 0;
        // Current time as seconds since 1970, shifted by a fixed 8 hours before the hour and
        // minute are compared.
        uint ntimes = (uint)CRTimeManager.getNowTime();
        DateTime startTime = Convert.ToDateTime("1970/01/01");//给定时间
        startTime = startTime.AddSeconds(ntimes);
        startTime = startTime.AddHours(8);
        // Expects "HH:MM-HH:MM"; a string without both parts makes the indexing or int.Parse
        // throw.
        string[] strTime = ctime.Split('-');
        timeBase tStart=new timeBase();
        tStart.tHour = int.Parse(strTime[0].Split(':')[0]);
        tStart.tMinute = int.Parse(strTime[0].Split(':')[1]);

        timeBase tEnd=new timeBase();
        tEnd.tHour = int.Parse(strTime[1].Split(':')[0]);
        tEnd.tMinute = int.Parse(strTime[1].Split(':')[1]);

        // Only hour and minute are compared, with both ends inclusive. For "10:00-12:30": 09:59
        // gives 1, 12:30 gives 2, 12:31 gives 3. For a window such as "22:00-02:00", 23:00 gives 3
        // because 23 is later than the end hour 2.
        if(startTime.Hour<tStart.tHour)
        {
            rValue = 1;
        }
        else if(startTime.Hour == tStart.tHour && startTime.Minute <tStart.tMinute)
        {
            rValue = 1;
        }
        else if(startTime.Hour > tEnd.tHour)
        {
            rValue = 3;
        }
        else if (startTime.Hour == tEnd.tHour && startTime.Minute > tEnd.tMinute)
        {
            rValue = 3;
        }
        else
        {
            rValue = 2;
        }

        return rValue;
    }
    

    void OnReturn()
    {
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carMain");
    }

    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (name == "btnInfo")
        {

            Debuger.Log("##------------->1");
            // btnInfo and btnR sit under objRight inside the row, so two levels up is the row
            // named "activity" plus the ID; for example "activity12" gives 12.
            string upName = go.transform.parent.parent.name;

            Debuger.Log("##------------->upName="+upName);
            if (upName.StartsWith("activity"))
            {
                uint nowAid = uint.Parse(upName.Replace("activity", string.Empty));

                Debuger.Log("##------------->nowAid=" + nowAid);
                SetInfo(nowAid);
            }
        }
        else if (name == "btnClose")
        {
            objInfo.SetActive(false);
        }
        else if(name=="btnR")
        {
            string upName = go.transform.parent.parent.name;
            if (upName.StartsWith("activity"))
            {
                uint nowAid = uint.Parse(upName.Replace("activity", string.Empty));
                NetworkMgr.m_pSend.SEND_CG_REQ_ACTREWARD(nowAid);
            }
        }
    }

    public void SetInfo(uint nID)
    {
        objInfo.SetActive(true);
        labInfoName.text = CRConfigManager.allActivity[nID].aName;
        labInfoTxt.text = CRConfigManager.allActivity[nID].aInfo;
    }
}
