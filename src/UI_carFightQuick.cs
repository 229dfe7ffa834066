/*
 * Runs the quick-fight panel for the race id stored in CRRaceManager.currLevel: the player picks a
 * count with the left and right buttons, Start passes it to CRRaceManager.StartFastFight, and each
 * "UI_carFightQuick" message redraws up to five result rows. dataList is the manager's
 * fastFightList itself, so results added there appear here, and clearing it on show empties the
 * manager's list. Hiding the panel hides the rows and calls StopFastFight. Returning asks
 * UI_carFight to attach its "mainReturn" listener again before this panel hides.
 */
using UnityEngine;
using System.Collections.Generic;
using Msg;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_carFightQuick : CRBaseUI
{

    public static UI_carFightQuick instance;

    private UILabel lblTimeLeft;        //出击剩余次数
    private UILabel lblFightNum;        //可出击次数

    private List<RaceMapResult> dataList;
    private List<GameObject> itemList;
    private UIButton btnStart;
    private UILabel fightCurrent;

    public override void OnStart()
    {
        instance = this;
        groupID = 3;

        Init();
    }

    //初始化布局
    private void Init()
    {
        lblTimeLeft = transform.FindChild("lblTimesLeft01").GetComponent<UILabel>();
        lblFightNum = transform.FindChild("lblTimesLeft02").GetComponent<UILabel>();
        btnStart = transform.FindChild("btnStart").GetComponent<UIButton>();
        fightCurrent = transform.FindChild("lblTimesLeft02").GetComponent<UILabel>();
        // This is the same list object as the manager's, not a copy.
        dataList = CRRaceManager.instance.fastFightList;
        itemList = new List<GameObject>();
        // Five fixed row objects, "template1" to "template5".
        for (int i = 0; i < 5; i++)
        {
            itemList.Add(transform.FindChild("template" + (i + 1)).gameObject);
        }
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            SetUIData();
        }
        else
        {
            CloseUI();
        }
    }

    //设置界面数据
    private void SetUIData()
    {
        //出击次数限制
        uint curNum = CRPlayerManager.mPlayerExtern.MaxQuickStart;
        // The limit comes from the VIP effect table, looked up by the player's VIP level and then
        // by effect type.
        uint allNum = (uint)CRConfigManager.vipEffectDic[(ObscuredUInt)CRPlayerManager.mPlayerData.Vip][(ObscuredUInt)(uint)VIP_EFFECT_TYPE.VIP_EFFECT_TYPE_QUICK_START];
        lblTimeLeft.text = curNum + "/" + allNum;
        lblFightNum.text = "1";
        RefreshUI();
        // Cleared before OnRefreshList so that rows from an earlier opening are hidden.
        dataList.Clear();
        OnRefreshList();
    }

    private void OnEnable()
    {
        Messenger.AddListener("mainReturn", OnReturn);
        Messenger.AddListener("UI_carFightQuick", OnRefreshList);
    }

    private void OnDisable()
    {
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", OnReturn);
        }
        if (Messenger.eventTable.ContainsKey("UI_carFightQuick"))
        {
            Messenger.RemoveListener("UI_carFightQuick", OnRefreshList);
        }
    }
    #region OnButtonClick
    //按钮响应
    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (name == "btnStart")//启动
        {
            // The count is read back from the label text, and the button stays hidden until
            // RefreshUI runs on the next show.
            CRRaceManager.instance.StartFastFight(int.Parse(lblFightNum.text));
            btnStart.collider.enabled = false;
            btnStart.gameObject.SetActive(false);
        }
        else if (name == "btnLeft")
        {
            ChangeNum(-1);
        }
        else if (name == "btnRight")
        {
            ChangeNum(1);
        }
    }
    #endregion
    /// <summary>
    /// Keeps the count between 1 and MaxQuickStart and ignores any step past either end; for
    /// example with a limit of 3 and the label at 3, +1 leaves it at 3.
    /// </summary>
    private void ChangeNum(int num)
    {
        int originNum = (int)CRPlayerManager.mPlayerExtern.MaxQuickStart;
        int nowNum = int.Parse(lblFightNum.text);
        if (nowNum + num <= originNum && nowNum + num >= 1)
        {
            lblFightNum.text = (nowNum + num).ToString();
        }
    }
    //返回
    public void OnReturn()
    {
        // Done before hiding, since UI_carFight removed its "mainReturn" listener when it opened
        // this panel.
        UI_carFight.instance.AddOnReturn();
        Show(false);
    }

    //刷新出击条目
    public void OnRefreshList()
    {
        for (int i = 0; i < 5; i++)
        {
            Transform tran = itemList[i].gameObject.transform;
            // With at most five results, row i shows result i numbered i + 1 and the spare rows
            // are hidden.
            if (dataList.Count < 6)
            {
                if (i < dataList.Count)
                {
                    tran.gameObject.SetActive(true);
                    tran.FindChild("lblTime").GetComponent<UILabel>().text = (i + 1).ToString();
                    tran.FindChild("lblExp").GetComponent<UILabel>().text = dataList[i].Exp.ToString();
                    tran.FindChild("lblSliver").GetComponent<UILabel>().text = dataList[i].Money.ToString();
                }
                else
                {
                    tran.gameObject.SetActive(false);
                }
            }
            else
            {
                // With more than five results the rows show the last five, and each row's number
                // goes up by one from what it showed before; for example at six results row 0
                // shows dataList[1] and its number goes from 1 to 2.
                tran.gameObject.SetActive(true);
                RaceMapResult data = dataList[dataList.Count - 5 + i];
                tran.FindChild("lblTime").GetComponent<UILabel>().text = (int.Parse(tran.FindChild("lblTime").GetComponent<UILabel>().text) + 1).ToString();
                tran.FindChild("lblExp").GetComponent<UILabel>().text = data.Exp.ToString();
                tran.FindChild("lblSliver").GetComponent<UILabel>().text = data.Money.ToString();
            }
        }
        // The count label is written again after every refresh.
        uint curNum = CRPlayerManager.mPlayerExtern.MaxQuickStart;
        uint allNum = (uint)CRConfigManager.vipEffectDic[(ObscuredUInt)CRPlayerManager.mPlayerData.Vip][(ObscuredUInt)(uint)VIP_EFFECT_TYPE.VIP_EFFECT_MAXQUICK];
        lblTimeLeft.text = curNum + "/" + allNum;
    }

    //关闭界面时调用消除panel
    private void CloseUI()
    {
        for (int i = 0; i < 5; i++)
        {
            itemList[i].SetActive(false);
        }
        // Closing the panel also stops the fast fight in the manager.
        CRRaceManager.instance.StopFastFight();
    }

    //刷新按钮和计数显示
    public void RefreshUI()
    {
        // Brings back the Start button hidden by the last start and resets the count to 1.
        btnStart.collider.enabled = true;
        btnStart.gameObject.SetActive(true);
        lblFightNum.text = "1";
    }


}
