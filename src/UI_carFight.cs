/*
 * Drives the race-difficulty screen for the current small map, where three difficulty panels show
 * their exp and silver rewards and best records and are locked by which race ids appear in
 * CRRaceManager.mapClears. Race ids are built as smallMap * 10 + difficulty (1 to 3), and the one
 * active highlight frame in bjList decides which difficulty the start and quick-fight buttons use.
 * Show(true) resets to difficulty 1 with the default car, then starts a repair countdown if that
 * car is under repair. OnEnable and OnDisable pair the message listeners and the repair handler,
 * while buttons that open another screen detach "mainReturn" and RefreshCar or AddOnReturn attach
 * it again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Msg;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_carFight : CRBaseUI
{
    /// <summary>
    /// Set in OnStart so that other screens, such as UI_carFightQuick through AddOnReturn, can
    /// reach this one.
    /// </summary>
    public static UI_carFight instance;
    /// <summary>
    /// Panels "panel1" to "panel3"; list index i stands for difficulty i + 1.
    /// </summary>
    private List<GameObject> diffList;
    /// <summary>
    /// The "kuang" frame of each panel; after SetDifficult exactly one is active and marks the
    /// selected difficulty.
    /// </summary>
    private List<GameObject> bjList;
    private UILabel lblState;
    private UILabel lblOvil;
    private UILabel lblChange;
    private UISprite carIco;  //车队图标
    private UIButton btnQuick;
    /// <summary>
    /// Car picked by SetDefaultDiff; later changes of car are read from CRCarManager.currCarInfo
    /// instead.
    /// </summary>
    private CRCarManager.CarInfo currentCar;
    /// <summary>
    /// Repair overlay, shown while the current car's RepairState is 1; CheckCarState starts the
    /// countdown only when it is active.
    /// </summary>
    private GameObject weihuObj;

    //加载完成初始化
    public override void OnStart()
    {
        instance = this;
        groupID = 3;

        Init();
    }

    //初始化布局
    private void Init()
    {
        diffList = new List<GameObject>();
        bjList = new List<GameObject>();
        // i runs 1 to 3 to match the child names, so bjList[i - 1] always belongs to diffList[i -
        // 1].
        for (int i = 1; i < 4; i++)
        {
            diffList.Add(transform.FindChild("panel" + i).gameObject);
            bjList.Add(diffList[i - 1].transform.FindChild("kuang").gameObject);
        }
        lblState = transform.FindChild("panelB/lblState").GetComponent<UILabel>();
        lblChange = transform.FindChild("panelB/lblChange").GetComponent<UILabel>();
        lblOvil = transform.FindChild("panelB/lblOvil").GetComponent<UILabel>();
        carIco = transform.FindChild("panelB/carIco").GetComponent<UISprite>();
        btnQuick = transform.FindChild("btnQuickFight").GetComponent<UIButton>();
        weihuObj = transform.FindChild("panelB/weiheObj").gameObject;

        // Only panels 2 and 3 get a lock click handler, since SetDefaultDiff never locks panel 1.
        GameObject lockIco = diffList[1].transform.FindChild("lockIco").gameObject;
        UIEventListener.Get(lockIco).onClick = OnClickLock;
        GameObject lockIco2 = diffList[2].transform.FindChild("lockIco").gameObject;
        UIEventListener.Get(lockIco2).onClick = OnClickLock;
    }

    //显示界面
    private void OnEnable()
    {
        // Removed again in OnDisable, where the ContainsKey checks cover the case where a button
        // has already taken "mainReturn" off.
        Messenger.AddListener("mainReturn", OnReturn);
        Messenger.AddListener("carFightBestRecord", OnRefreshBestRecord);
        UI_carMain.instance.ShowType(2);
        CRCarManager.instance.AddRepairHandler(ClearCDRefreashCar);

        // The best-record request goes out every time the screen is enabled, and
        // OnRefreshBestRecord fills the panels when "carFightBestRecord" is broadcast.
        uint smallMap = CRRaceManager.bigmap_chooseIndex;
        uint diff = CRRaceManager.smallMap % 10;
        NetworkMgr.m_pSend.SEND_CG_REQ_RACEBESTINFO(smallMap, diff);
    }

    private void OnDisable()
    {
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", OnReturn);
        }
        if (Messenger.eventTable.ContainsKey("carFightBestRecord"))
        {
            Messenger.RemoveListener("carFightBestRecord", OnRefreshBestRecord);
        }
        CRCarManager.instance.DelRepairHandler(ClearCDRefreashCar);
    }

    public override void Show(bool bshow)
    {
        // Defaults are reset before the base Show, so every opening starts on difficulty 1 with
        // the default car; hiding keeps the chosen race.
        if (bshow)
            SetDefaultDiff();
        base.Show(bshow);

        if (bshow)
        {
            CheckCarState();
        }
    }

    #region OnButtonClick

    //按钮响应
    public void OnButtonClick(GameObject go)
    {
        OnBtnClick(go);
        string name = go.name;
        // Panels are named "panelN", so N picks index N - 1; for example "panel2" calls
        // SetDifficult(1).
        if (name.Contains("panel"))
        {
            int index = int.Parse(name.Replace("panel", string.Empty));
            SetDifficult(index - 1);
        }
        else if (name == "btnStartFight")
        {
            // Scans the frames for the active one; if none is active the default difficulty 1 is
            // used.
            uint index = 1;
            for (int i = 0; i < bjList.Count; i++)
            {
                if (bjList[i].gameObject.activeInHierarchy)
                {
                    index = (uint)i + 1;
                }
            }
            StartFight(index);
        }
        else if (name == "btnChangeCar")
        {
            //跟换车型
            CRUIManager.instance.Show2DUI("UI_newCarChoose", true);
            // Detached so that Return on the car chooser does not close this screen; RefreshCar
            // attaches it again once a car is picked.
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }
            UI_newCarChoose.CarChooseDelegate dele = RefreshCar;
            UI_newCarChoose.instance.AddDelegate(dele);
        }
        else if (name == "btnQuickFight")
        {
            // Quick fight is refused with notice 56 while the current car is under repair.
            if (CRCarManager.ownCars[(uint)CRCarManager.currCarInfo.car_id].carData.Carsdb.RepairState == 1)
            {
                UI_Notice.instance.ShowMsg(56);
                return;
            }
            //点击一键出击了
            uint index = 1;
            for (int i = 0; i < bjList.Count; i++)
            {
                if (bjList[i].gameObject.activeInHierarchy)
                {
                    index = (uint)i + 1;
                }
            }

            // For example smallMap 102 and difficulty 3 give race id 1023, which is stored before
            // the quick-fight screen opens so that screen works on this race.
            uint raceId = CRRaceManager.smallMap * 10 + index;
            CRRaceManager.currLevel = raceId;

            CRUIManager.instance.Show2DUI("UI_carFightQuick", true);
            // UI_carFightQuick calls AddOnReturn on its way back to attach this again.
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }
        }
        else if (name == "btnWeiHu")
        {
            // Seconds of repair left, taken as the repair end time minus the current time.
            uint endTime = CRCarManager.ownCars[(uint)CRCarManager.currCarInfo.car_id].carData.Carsdb.RepairCd - (uint)CRTimeManager.getNowTime();
            // The cost is the remaining minutes divided by 5, rounded, plus 1, then times 10; for
            // example 720 s is 12 min, 2.4 rounds to 2, plus 1 is 3, so 30 gold.
            int goldNum = (int)(Mathf.Round(((float)endTime / 60f) / 5)) + 1;
            goldNum *= 10;
            if (goldNum > (uint)CRPlayerManager.mPlayerData.Gold)
            {
                //金币不足
                UI_Notice.instance.ShowMsg(41);
                return;
            }
            // The confirmation text is word 230 with "%s" replaced by the cost, and the dialog
            // calls ClearCD with the option chosen.
            string sz = CRConfigManager.mWords[230].Replace("%s", goldNum.ToString());

            UI_Notice.instance.ShowMsgAB(sz, ClearCD);
        }
    }

    #endregion

    //开始比赛
    private void StartFight(uint diffLevel)
    {
        // When canStartRace refuses the current car, no request is sent and the guide does not
        // advance.
        if (CRRaceManager.canStartRace((uint)CRCarManager.currCarInfo.car_id))
        {
            uint raceId = CRRaceManager.smallMap * 10 + diffLevel;
            CRRaceManager.currLevel = raceId;
            Debuger.Log("raceid : " + raceId);
            NetworkMgr.m_pSend.SEND_CG_REQ_RACE_START(CarRaceType.CRT_Map, raceId, string.Empty, (uint)CRCarManager.currCarInfo.car_id,false);

            CRGuideManger.instance.NextGuide();
        }
    }

    //设置默认难度
    private void SetDefaultDiff()
    {
        // Every opening starts with the difficulty 1 frame highlighted.
        bjList[0].SetActive(true);
        bjList[1].SetActive(false);
        bjList[2].SetActive(false);

        uint BaseId = CRRaceManager.smallMap * 10;
        Dictionary<uint, bool> dc = CRRaceManager.mapClears;
        // Clearing difficulty 2 or 3 opens all three panels; for example with smallMap 102, an
        // entry 1022 in mapClears unlocks everything.
        if (dc.ContainsKey(BaseId + 3) || dc.ContainsKey(BaseId + 2))//此段难度已通关，则全部开放
        {
            SetDiffState(diffList[0], true);
            SetDiffState(diffList[1], true);
            SetDiffState(diffList[2], true);
        }
        else if (dc.ContainsKey(BaseId + 1))//仅通关第一难度，则开放前两个
        {
            SetDiffState(diffList[0], true);
            SetDiffState(diffList[1], true);
            SetDiffState(diffList[2], false);
        }
        else//均未通过，则仅开放第一个
        {
            SetDiffState(diffList[0], true);
            SetDiffState(diffList[1], false);
            SetDiffState(diffList[2], false);
        }

        // The default car replaces any earlier choice each time the screen is shown.
        currentCar = CRCarManager.instance.GetDefaultCar();
        CRCarManager.currCarInfo = currentCar;
        ShowDefaultCar((uint)currentCar.car_id);

        // Race id for difficulty 1; SetDifficult(0) then sets the quick-fight button to match.
        CRRaceManager.currLevel = BaseId + 1;
        SetDiffInfo(BaseId);
        SetDifficult(0);
    }

    //设置难度开放状态
    private void SetDiffState(GameObject go, bool isEnable)
    {
        // Opening a panel hides its shadow and lock icon and turns on its collider; a locked panel
        // takes no panel clicks, and only its lock icon answers, with a notice.
        if (isEnable)
        {
            go.transform.FindChild("darkShadow").gameObject.SetActive(false);
            go.transform.FindChild("lockIco").gameObject.SetActive(false);
            go.collider.enabled = true;
        }
        else
        {
            go.transform.FindChild("darkShadow").gameObject.SetActive(true);
            go.transform.FindChild("lockIco").gameObject.SetActive(true);
            go.collider.enabled = false;
        }
    }

    //设置难度显示信息
    private void SetDiffInfo(uint smallMapID)
    {
        // smallMapID is passed as smallMap * 10, so race ids +1 to +3 are read from the config
        // table keyed by ObscuredUInt.
        for (int i = 1; i < 4; i++)
        {
            uint levelID = smallMapID + (uint)i;
            CRConfigManager.RaceInfo data = CRConfigManager.cfg_Races[(ObscuredUInt)levelID];
            GameObject go = diffList[i - 1];
            go.transform.FindChild("lblExp").GetComponent<UILabel>().text = data.exp.ToString();
            go.transform.FindChild("lblSliver").GetComponent<UILabel>().text = data.silver.ToString();
            go.transform.FindChild("lblRaceType").GetComponent<UILabel>().text = data.name;
        }
    }

    //设置默认车型
    private void ShowDefaultCar(uint carID)
    {
        CRCarManager.CarInfo car = CRCarManager.ownCars[carID];
        carIco.spriteName = car.car_id.ToString();
        // The value from CalcChangePro is cut down to a whole number before "%" is added.
        lblChange.text = ((int)CRCarManager.instance.CalcChangePro(car)).ToString() + "%";

        lblOvil.text = CRConfigManager.cfg_Cars[car.car_id].car_fuel.ToString();
        // RepairState 1 shows the red text from word 158 and the overlay; otherwise the green text
        // is RepairCd over the config car_repair value.
        if (car.carData.Carsdb.RepairState == 1)
        {
            lblState.color = Color.red;
            lblState.text = CRConfigManager.mWords[158];
            weihuObj.SetActive(true);
        }
        else
        {
            uint cdTime = car.carData.Carsdb.RepairCd;
            int allTime = (int)CRConfigManager.cfg_Cars[car.car_id].car_repair;
            lblState.color = Color.green;
            lblState.text = cdTime + "/" + allTime;
            weihuObj.SetActive(false);
        }
    }

    /// <summary>
    /// Counts down once a second from time, writing the remaining time to WeihuNum, and hides the
    /// overlay at zero; CheckCarState starts it by name so the StopCoroutine by name can reach it.
    /// </summary>
    public IEnumerator StartWeiHuCD(int time)
    {
        for (int i = time; i >= 0; i--)
        {
            if (i == 0)
            {
                StopCoroutine("StartWeiHuCD");
                weihuObj.SetActive(false);
            }
            else
            {
                weihuObj.transform.FindChild("WeihuNum").GetComponent<UILabel>().text = Util.TimeToStr(i);
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// All frames are cleared before the chosen one is turned on, so only one stays active; quick
    /// fight is enabled only if that race id is in mapClears.
    /// </summary>
    private void SetDifficult(int index)
    {
        for (int i = 0; i < diffList.Count; i++)
        {
            bjList[i].SetActive(false);
        }
        bjList[index].SetActive(true);


        //通过播放可以使用一键出击，否则不可用
        uint raceId = CRRaceManager.smallMap * 10 + (uint)index + 1;
        if (CRRaceManager.mapClears.ContainsKey(raceId))
        {
            btnQuick.collider.enabled = true;
            btnQuick.SetState(UIButtonColor.State.Normal, true);
        }
        else
        {
            btnQuick.collider.enabled = false;
            btnQuick.SetState(UIButtonColor.State.Disabled, true);
        }
    }

    //刷新车型
    public void RefreshCar()
    {
        // Given to UI_newCarChoose as its callback; redraws the new car and attaches again the
        // listener removed when the chooser opened.
        ShowDefaultCar((uint)CRCarManager.currCarInfo.car_id);
        Messenger.AddListener("mainReturn", OnReturn);
    }

    /// <summary>
    /// Registered as the repair handler in OnEnable, so the car display is redrawn when the repair
    /// state changes.
    /// </summary>
    public void ClearCDRefreashCar() {
        ShowDefaultCar((uint)CRCarManager.currCarInfo.car_id);
    }

    public void OnReturn()
    {
        Show(false);
    }

    //点击锁
    public void OnClickLock(GameObject go)
    {
        UI_Notice.instance.ShowMsg(194);
    }

    //成功通关后，刷新成绩排行
    public void OnRefreshBestRecord()
    {
        List<RaceBest> data = CRRaceManager.instance.bestRecordList;
        foreach (var item in data)
        {
            Debuger.Log(item.Time);
        }
        // Every panel is first reset to "---" so a difficulty with no record keeps no value from
        // before.
        int len = diffList.Count;
        for (int i = 0; i < len; i++)
        {
            GameObject go = diffList[i];
            go.transform.FindChild("lblName").GetComponent<UILabel>().text = "---";
            go.transform.FindChild("lblCar").GetComponent<UILabel>().text = "---";
            go.transform.FindChild("lblScore").GetComponent<UILabel>().text = "---";
        }
        len = data.Count;
        for (int i = 0; i < len; i++)
        {
            RaceBest m_data = data[i];
            // Type is the difficulty 1 to 3; records with any other type are skipped.
            if (m_data.Type < 1 || m_data.Type > 3)
            {
                continue;
            }
            GameObject go = diffList[((int)m_data.Type) - 1];
            go.transform.FindChild("lblName").GetComponent<UILabel>().text = m_data.Username;
            Debuger.Log("data.Carid : " + m_data.Carid);
            CRConfigManager.CarObj carConfig = CRConfigManager.cfg_Cars[(ObscuredUInt)m_data.Carid];
            go.transform.FindChild("lblCar").GetComponent<UILabel>().text = carConfig.car_name;
            // Time holds three two-digit fields in decimal, so for example 12345 is shown as
            // "01:23:45".
            go.transform.FindChild("lblScore").GetComponent<UILabel>().text = (m_data.Time / 10000).ToString("D2") + ":" +
                    (m_data.Time % 10000 / 100).ToString("D2") + ":" + (m_data.Time % 100).ToString("D2");
        }
    }


    /// <summary>
    /// 快速战斗界面调用次方法，使Main重新出现
    /// </summary>
    public void AddOnReturn()
    {
        // Needed because the quick-fight button removed this listener when that screen opened.
        Messenger.AddListener("mainReturn", OnReturn);
    }


    //检测状态
    private void CheckCarState()
    {
        // The overlay is active only when ShowDefaultCar found the car under repair.
        if (weihuObj.activeInHierarchy)
        {
            uint endTime = CRCarManager.ownCars[(uint)CRCarManager.currCarInfo.car_id].carData.Carsdb.RepairCd - (uint)CRTimeManager.getNowTime();
            StartCoroutine("StartWeiHuCD", (int)endTime);
        }
    }

    //清除cd时间
    public void ClearCD(int type)
    {
        // Only option 1 sends the repair request; any other answer does nothing.
        if (type == 1)//gold
        {
            NetworkMgr.m_pSend.SEND_CG_REQ_CAR_REPAIR((uint)CRCarManager.currCarInfo.car_id);
        }
    }
}
