/*
 * Runs the car shop screen: it lists the cars on sale in one tier, lets the player pick one by
 * scrolling, shows that car's stats, price or repair state, and sends buy, change and repair
 * requests to the server. Show calls SetCount, which fills shopCars from the tier config and calls
 * SetAllCar to rebuild the name list and SetCar to show the first car. When the tier bar settles,
 * TierClick runs; when the name list settles, NameClick runs. nowTier, nowPage and shopCars are
 * the state these steps share, and nowType tells OnButtonClick whether the selected car is bought
 * or switched to. In guide mode scrolling is locked and only the guide's button responds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_carShop : CRBaseUI
{
    public struct moveObj
    {
        public GameObject objMove;
        public UILabel labName;
        public UISprite icoIsHave;
        public UISprite icoBj;
    }
    



    /// <summary>
    /// Points at the most recently started shop; it is set in OnStart.
    /// </summary>
    public static UI_carShop instance;


    /// <summary>
    /// Hidden prefab row that _SetAllCar clones for each car name; it is parked far off screen in
    /// OnStart.
    /// </summary>
    private GameObject template;
    /// <summary>
    /// IDs of the cars on sale in the current tier, in display order; entry nowPage-1 is the
    /// selected car.
    /// </summary>
    private List<uint> shopCars = new List<uint>();

    /// <summary>
    /// The nine tier buttons t1 to t9 under the bottom grid.
    /// </summary>
    private GameObject[] tierObj = new GameObject[9];
    private UIButton[] tierBtns = new UIButton[9];
    /// <summary>
    /// 1 when the selected car is not owned (buy), 2 when it is owned (switch to it); set by SetCar
    /// and read by OnButtonClick.
    /// </summary>
    private int nowType = 1;
    /// <summary>
    /// 1-based tier, parsed from the centered tier object's name, so "t4" gives 4.
    /// </summary>
    private int nowTier = 1;
    private int count = 1;
    /// <summary>
    /// 1-based position of the selected car in shopCars, parsed from the centered row's name.
    /// </summary>
    private int nowPage = 1;

    private UILabel labCarName;



    private UISprite icoLogo;
    //添加 制造商图标
    private UISlider sldJisu;
    private UISlider sldJiasu;
    private UISlider sldKongzhi;
    private UISlider sldZhuadili;

    private UILabel labJisu;
    private UILabel labJiasu;
    private UILabel labZhuadili;
    private UILabel labKongzhi;

    private UIButton btnBuy;
    private UISprite icoGold;
    private UILabel labGold;
    private UISprite icoSilver;
    private UILabel labSilver;

    private UIButton btnChange;
    private UISprite icoType;

    private UILabel labStage;
    private UICenterOnChild tierCenterOnChild;
    private UICenterOnChild nameCenterOnChild;
    private UIGrid nameGrid;

    public uint chooseCarID;

    /// <summary>
    /// Row that UpStartPos centers after a rebuild: the first row, or the "smart" row during guide
    /// task 100007.
    /// </summary>
    private Transform nameStarTran;

    //维护
    private GameObject objWeihu;
    private UILabel labTip;
    private UILabel labTime;
    private UIButton btnWeiHu;


    //魅力
    private GameObject objLv;
    private UILabel labLvTip;
    private UILabel labLv;


    
    /// <summary>
    /// Caches widgets by hierarchy path, so these paths must match the prefab or Find returns null
    /// and GetComponent throws. It also hooks both UICenterOnChild onFinished events, so a scroll
    /// that settles on a row or tier selects it.
    /// </summary>
    public override void OnStart()
    {
        instance = this;
        groupID = 4;
        icoLogo = transform.Find("carChoose/carLogo").GetComponent<UISprite>();
        sldJisu = transform.Find("panelLeft/Bar001/Progress Bar").GetComponent<UISlider>();
        sldJiasu = transform.Find("panelLeft/Bar002/Progress Bar").GetComponent<UISlider>();
        sldZhuadili = transform.Find("panelLeft/Bar003/Progress Bar").GetComponent<UISlider>();
        sldKongzhi = transform.Find("panelLeft/Bar004/Progress Bar").GetComponent<UISlider>();

        labJisu = transform.Find("panelLeft/Bar001/Label_num").GetComponent<UILabel>();
        labJiasu = transform.Find("panelLeft/Bar002/Label_num").GetComponent<UILabel>();
        labZhuadili = transform.Find("panelLeft/Bar003/Label_num").GetComponent<UILabel>();
        labKongzhi = transform.Find("panelLeft/Bar004/Label_num").GetComponent<UILabel>();

        btnBuy = transform.Find("panelLeft/BuyOrChange/btn_buy").GetComponent<UIButton>();
        icoGold = btnBuy.transform.Find("jinbi").GetComponent<UISprite>();
        labGold = btnBuy.transform.Find("MoneyJinbi").GetComponent<UILabel>();
        icoSilver = btnBuy.transform.Find("yinbi").GetComponent<UISprite>();
        labSilver = btnBuy.transform.Find("MoneyYinbi").GetComponent<UILabel>();

        btnChange = transform.Find("panelLeft/BuyOrChange/btn_change").GetComponent<UIButton>();
        icoType = btnChange.transform.Find("icoType").GetComponent<UISprite>();
        labStage = transform.Find("panelLeft/BuyOrChange/LableState").GetComponent<UILabel>();

        for (int i = 0; i < 9; i++)
        {
            tierObj[i] = transform.Find("panelBottom/dragView/UIGrid/t" + (i + 1)).gameObject;
            UIEventListener.Get(tierObj[i]).onPress = OnNamePress;
        }
        nameGrid = transform.Find("carChoose/nameShow/moveObj").GetComponent<UIGrid>();
        template = transform.Find("carChoose/name1").gameObject;
        // Clones are parented under the name grid, so moving the template to y=10000 only takes
        // the source row out of view.
        template.transform.localPosition = new Vector3(0, 10000, 0);
        nameCenterOnChild = transform.Find("carChoose/nameShow/moveObj").GetComponent<UICenterOnChild>();
        nameCenterOnChild.onFinished += NameClick;

        tierCenterOnChild = transform.Find("panelBottom/dragView/UIGrid").GetComponent<UICenterOnChild>();
        tierCenterOnChild.onFinished += TierClick;

        objWeihu = transform.Find("carWeiHu").gameObject;
        labTip = objWeihu.transform.Find("bjobj/Label").GetComponent<UILabel>();
        labTime = objWeihu.transform.Find("Num").GetComponent<UILabel>();
        btnWeiHu = objWeihu.transform.Find("btnWeiHu").GetComponent<UIButton>();


        objLv = transform.Find("objLv").gameObject;
        labLv = objLv.transform.Find("labLv").GetComponent<UILabel>();
        labLvTip = objLv.transform.Find("bjobj/Label").GetComponent<UILabel>();
        
        objWeihu.SetActive(false);
    }


    /// <summary>
    /// Shrinks a pressed row or tier button to 0.9 scale and restores it on release.
    /// </summary>
    void OnNamePress(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        else
        {
            go.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// The centered row is named "name" plus its 1-based index, so "name3" gives page 3. Guide step
    /// 2003 advances on any page change, and step 2004 advances when page 2 is centered. SetCar
    /// only runs when the page really changes.
    /// </summary>
    void NameClick()
    {
        if (nameCenterOnChild.centeredObject != null && nameCenterOnChild.centeredObject.name.Contains("name"))
        {
            int newTier = int.Parse(nameCenterOnChild.centeredObject.name.Replace("name", string.Empty));
            if (CRGuideManger.nowGuideID == 2003 && newTier != nowPage)
            {
                CRGuideManger.instance.NextGuide();
            }
            if (CRGuideManger.nowGuideID == 2004 && newTier == 2)
            {
                CRGuideManger.instance.NextGuide();
            }
            if (newTier != nowPage)
            {
                nowPage = newTier;
                SetCar();
            }
        }
    }

    /// <summary>
    /// Changing tier rebuilds the list through SetCount, which resets the page to 1.
    /// </summary>
    void TierClick()
    {
        int newTier = int.Parse(tierCenterOnChild.centeredObject.name.Replace("t", string.Empty));
        if (newTier != nowTier)
        {
            nowTier = newTier;
            SetCount();
        }
    }


    
    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            // Rebuilds the list for the current tier, then moves the tier bar back to t1.
            SetCount();
            SetChoosePos();
            UI_carMain.instance.ChangeTitle(5);
        }
    }

    /// <summary>
    /// Runs on the "mainReturn" message while this screen is enabled, and goes back to the garage
    /// view.
    /// </summary>
    void OnReturn()
    {
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carMain");
        CRSceneGarage.instance.changeState(SceneState.SS_Garage);
    }
    //-------------------------------



    /////设置模型和文字
    public void SetAllCar()
    {
        // Unity's Destroy only takes effect at the end of the frame, so building at once would
        // leave old rows under the grid when it repositions. The 0.2 s Invoke waits for them to
        // go, and it finds _SetAllCar by its name string.
        ClearAllModel();
        Invoke("_SetAllCar", 0.2f);
    }

    public void ClearAllModel()
    {
        // GetComponentInChildren<Transform> returns the grid's own transform, and enumerating a
        // Transform visits its direct children, so every old row is destroyed.
        foreach (Transform t in nameGrid.gameObject.GetComponentInChildren<Transform>())
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Builds count rows from shopCars. Each row is named "name" plus (i+1) so NameClick can parse
    /// it back into a page number. Each row shows its car name, an owned marker, and a frame sprite
    /// chosen by sell type (1, or any other).
    /// </summary>
    public void _SetAllCar()
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go = NGUITools.AddChild(nameGrid.gameObject, template);
            if (i == 0)
            {
                nameStarTran = go.transform;
            }

            go.collider.enabled = true;
            go.layer = template.layer;
            go.name = "name" + (i + 1);
            string carName = CRConfigManager.cfg_Cars[shopCars[i]].car_name;
            go.transform.Find("Label").GetComponent<UILabel>().text = carName;

            if (CRCarManager.ownCars.ContainsKey(shopCars[i]))
            {
                go.transform.Find("own").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("own").gameObject.SetActive(false);
            }
            if (CRConfigManager.cfg_Cars[shopCars[i]].car_sellType == 1)
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "lj_huadongkuang2_zc";
            }
            else
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "lj_huadongkuang3_jinbi";
            }

            UIEventListener.Get(go).onPress = OnNamePress;
            // During main task 100007 of the guide, the list starts centered on the row whose car
            // name is "smart" rather than on the first row.
            if (isGuide)
            {
                if (CRTaskManager.mainTaskid == 100007 && carName == "smart")
                {
                    nameStarTran = go.transform;
                }
            }
        }
        nameGrid.Reposition();
        // Centering waits another 0.2 s so it targets row positions set by Reposition.
        Invoke("UpStartPos", 0.2f);
    }
    public void UpStartPos()
    {
        // Centering fires nameCenterOnChild.onFinished, which is how NameClick picks the row.
        nameCenterOnChild.CenterOn(nameStarTran);
    }



    /// <summary>
    /// Collects the tier's cars whose car_sellType is not 0. Car 1000005 is moved to the front, so
    /// tier cars [A, 1000005, B] become [1000005, A, B].
    /// </summary>
    public void SetCount()
    {
        shopCars.Clear();

        if (CRConfigManager.tierCars.ContainsKey(nowTier))
        {
            foreach (uint carid in CRConfigManager.tierCars[nowTier])
            {
                if (CRConfigManager.cfg_Cars[carid].car_sellType != 0)
                {
                    if (carid == 1000005)
                    {
                        shopCars.Insert(0, 1000005);
                    }
                    else
                    {
                        shopCars.Add(carid);
                    }
                }
            }
        }

        // A tier with no car on sale lists none and leaves the car shown as it was.
        count = shopCars.Count;
        nowPage = 1;
        SetAllCar();
        // SetCar reads shopCars[nowPage - 1], so it must not run on an empty list.
        if (count != 0)
        {
            SetCar();
        }
    }

    /// <summary>
    /// Shows the car at nowPage: brand logo, four stat bars, then either the switch and repair
    /// panel for an owned car or the price and level panel for an unowned one. It ends by telling
    /// CRCarManager to show the chosen car.
    /// </summary>
    public void SetCar()
    {
        chooseCarID = shopCars[nowPage - 1];
        CRCarManager.CarInfo newinfo = CRCarManager.instance.CreateCarDefaultInfo(chooseCarID);




        //-------------------------------------

        uint brandid = CRConfigManager.cfg_Cars[newinfo.car_id].car_brand;
        // The logo sprite is the brand's trimmed icon name with "2" appended.
        string ico = CRConfigManager.cfg_Brands[brandid].ico.Trim() + "2";
        CRUIManager.instance.setSpriteIco(icoLogo, "Atlas_Carlogo", ico);
        //-------------------------------------




        sldKongzhi.value = (float)newinfo.attribute.handling / 5000f;
        // Each stat fills its slider as value / 5000, so a speed of 2500 fills half the bar; the
        // labels show the raw values.
        sldJiasu.value = (float)newinfo.attribute.accelerate / 5000f;
        sldJisu.value = (float)newinfo.attribute.speed / 5000f;
        sldZhuadili.value = (float)newinfo.attribute.grip / 5000f;

        labKongzhi.text = newinfo.attribute.handling + string.Empty;
        labJiasu.text = newinfo.attribute.accelerate + string.Empty;
        labJisu.text = newinfo.attribute.speed + string.Empty;
        labZhuadili.text = newinfo.attribute.grip + string.Empty; ;

        if (CRCarManager.ownCars.ContainsKey(chooseCarID))
        {
            btnBuy.gameObject.SetActive(false);
            btnChange.gameObject.SetActive(true);
            nowType = 2;
            labStage.text = CRConfigManager.mWords[213];

            // If the owned car is already the one on show, the switch button is greyed and
            // disabled.
            if (CRCarManager.showCar.carID == chooseCarID)
            {
                icoType.spriteName = "lj_huanche2";
                btnChange.normalSprite = "lj_skip3_zc";
                btnChange.enabled = false;

            }
            else
            {
                icoType.spriteName = "lj_huanche";
                btnChange.normalSprite = "lj_skip1_zc";
                btnChange.enabled = true;
            }

            //维护
            objWeihu.SetActive(true);
            objLv.SetActive(false);
            // Stops any running countdown first, so two UpTime coroutines never write labTime. The
            // string overload only stops coroutines started by name, which matches the
            // StartCoroutine call below.
            StopCoroutine("UpTime");
            // RepairState 0 shows RepairCd against the config's car_repair as "current/max". Any
            // other state treats RepairCd as an end time, counts down the seconds left, and offers
            // the paid repair button.
            if (CRCarManager.ownCars[chooseCarID].carData.Carsdb.RepairState == 0)
            {
                btnWeiHu.gameObject.SetActive(false);
                uint repairCD = CRCarManager.ownCars[chooseCarID].carData.Carsdb.RepairCd;
                int repairMax = (int)CRConfigManager.cfg_Cars[chooseCarID].car_repair;
                labTip.text = CRConfigManager.mWords[223] + ":";
                labTime.text = repairCD + "/" + repairMax;
               
            }
            else
            {
                btnWeiHu.gameObject.SetActive(true);
                uint repairCD = CRCarManager.ownCars[chooseCarID].carData.Carsdb.RepairCd - (uint)CRTimeManager.getNowTime();
                labTip.text = CRConfigManager.mWords[224] + ":";
                StartCoroutine("UpTime", (int)repairCD);
            }
        }
        else
        {
            //魅力

            objWeihu.SetActive(false);
            // For an unowned car the level requirement turns red when car_level is above the
            // player's level, and green otherwise.
            objLv.SetActive(true);

            int level = (int)CRConfigManager.cfg_Cars[newinfo.car_id].car_level;
            if (level > CRPlayerManager.mPlayerData.Lv)
            {
                labLv.color = Color.red;
            }
            else
            {
                labLv.color = Color.green;
            }

            labStage.text = CRConfigManager.mWords[34];
            btnBuy.gameObject.SetActive(true);
            btnChange.gameObject.SetActive(false);
            int type = (int)CRConfigManager.cfg_Cars[newinfo.car_id].car_sellType;
            // Sell type 1 is priced in silver and shows the required level. Type 2 is priced in
            // gold and shows no level. Type 3 encodes a stage range in car_money.
            if (type == 1)
            {
                labLvTip.text = CRConfigManager.mWords[261];
                labLv.text = "LV" + level;
                icoGold.enabled = false;
                labGold.enabled = false;
                icoSilver.enabled = true;
                labSilver.enabled = true;
                labSilver.text = CRConfigManager.cfg_Cars[newinfo.car_id].car_money + string.Empty;
            }
            else if (type == 2)
            {
                labLvTip.text = CRConfigManager.mWords[259];
                labLv.text = string.Empty;
                icoGold.enabled = true;
                labGold.enabled = true;
                icoSilver.enabled = false;
                labSilver.enabled = false;
                labGold.text = CRConfigManager.cfg_Cars[newinfo.car_id].car_money + string.Empty;
            }
            else if (type == 3)
            {
                labStage.text = CRConfigManager.mWords[75];
                labLvTip.text = CRConfigManager.mWords[260];
                int cost = (int)CRConfigManager.cfg_Cars[newinfo.car_id].car_money;
                // Stage range for sell type 3: with car_money 5030, minstage = 503 % 100 = 3 and
                // maxstage = 5 % 100 = 5, shown as "5-3".
                int minstage = (int)((cost / 10) % 100);
                int maxstage = (int)((cost / 1000) % 100);
                labLv.text = maxstage + "-" + minstage;
                icoSilver.enabled = false;
                labSilver.enabled = false;
                labGold.text = "0";
            }
            nowType = 1;
        }

        CRCarManager.instance.ChangeNewCar(chooseCarID);
    }

    /// <summary>
    /// Counts down from time to 0, one step per second, showing Util.TimeToStr of the seconds left
    /// and a blank label at 0. With time 3 it shows the values for 3, 2 and 1, then blanks the
    /// label.
    /// </summary>
    IEnumerator UpTime(int time)
    {
        for (int i = time; i >= 0; i--)
        {
            if (i == 0)
            {
                labTime.text = string.Empty;
            }
            else
            {
                labTime.text = Util.TimeToStr(i);
            }
           
            yield return new WaitForSeconds(1);
        }
    }


    /// <summary>
    /// In guide mode every button except guideCtrolName is ignored after the base OnBtnClick. A
    /// failed check returns before Show(false), so the shop stays open with a notice.
    /// </summary>
    public void OnButtonClick(GameObject go)
    {
        OnBtnClick(go);
        string btnName = go.name;
        if (isGuide && btnName != guideCtrolName)
        {
            return;
        }
        if (btnName == "btn_buy")
        {
            if (nowType == 1)
            {
                // Silver is compared for sell type 1 and gold for type 2. Type 3 skips the money
                // check and is checked below against RaceMap instead.
                int type = (int)CRConfigManager.cfg_Cars[chooseCarID].car_sellType;
                int nowHave = 0;
                if (type == 1)
                {
                    nowHave = (int)CRPlayerManager.mPlayerData.Silver;
                }
                else if (type == 2)
                {
                    nowHave = (int)CRPlayerManager.mPlayerData.Gold;
                }

                int cost = (int)CRConfigManager.cfg_Cars[chooseCarID].car_money;
                if (type < 3)
                {
                    if (nowHave < cost)
                    {
                        Debuger.Log("@@===========>1");
                        if (type == 1)
                        {
                            UI_Notice.instance.ShowMsg(40);
                        }
                        else
                        {
                            UI_Notice.instance.ShowMsg(41);
                        }
                        return;
                    }
                }


                int level = (int)CRPlayerManager.mPlayerData.Lv;
                int needLevel = (int)CRConfigManager.cfg_Cars[chooseCarID].car_level;
                // Only silver-priced cars (type 1) enforce the player level.
                if (level < needLevel && type == 1)
                {
                    Debuger.Log("@@===========>3");
                    UI_Notice.instance.ShowMsg(191);
                    return;
                }
                if (type == 3)
                {
                    if ((long)CRPlayerManager.mPlayerData.RaceMap < (int)CRConfigManager.cfg_Cars[chooseCarID].car_money)
                    {
                        UI_Notice.instance.ShowMsg(262);
                        return;
                    }
                }

                Debuger.Log("@@--------------->chooseCarID=" + chooseCarID);
                NetworkMgr.m_pSend.SEND_CG_REQ_BUY_CAR(chooseCarID, 1);
                if (isGuide)
                {
                    CRUIManager.instance.Show2DUI("UI_Guide2", false);
                }
                
            }
            else if (nowType == 2)
            {
                // An owned car on the buy button sends a switch request instead.
                NetworkMgr.m_pSend.SEND_CG_REQ_CHANGER_CAR(chooseCarID);
            }
            Show(false);
        }
        else if (btnName == "btn_change")
        {
            NetworkMgr.m_pSend.SEND_CG_REQ_CHANGER_CAR(chooseCarID);
            Show(false);
        }
        else if (btnName == "btnWeiHu")
        {

            //直接点击维修 如果维修CD已经到了 还是提示消耗元宝租用替代车辆

            uint repairCD = CRCarManager.ownCars[chooseCarID].carData.Carsdb.RepairCd - (uint)CRTimeManager.getNowTime();
            // Gold cost to skip repair: each started 5 minutes left, rounded, plus one, times 10.
            // With 1500 s left, 1500/60/5 = 5, so the cost is (5+1)*10 = 60.
            int cost = (Mathf.RoundToInt((float)repairCD / 60f / 5f) + 1) * 10;
            if (cost > CRPlayerManager.mPlayerData.Gold)
            {
                UI_Notice.instance.ShowMsg(41);
                return;
            }
            string tips = CRConfigManager.mWords[230].Replace("%s", cost.ToString());
            // Shows a confirm dialog with the cost put in place of "%s"; ClearCD receives the
            // player's choice.
            UI_Notice.instance.ShowMsgAB(tips, ClearCD);

        }
    }

    public void ClearCD(int type)
    {
        // Only choice 1 sends the repair request.
        if (type == 1)
        {
            NetworkMgr.m_pSend.SEND_CG_REQ_CAR_REPAIR(chooseCarID);
        }
    }

    public void SetChoosePos()
    {
        tierCenterOnChild.CenterOn(tierObj[0].transform);
    }

    void OnEnable()
    {
        Messenger.AddListener("mainReturn", OnReturn);
        UI_carMain.instance.ShowType(2);
        // While the shop is enabled, repair changes from CRCarManager re-run SetCar so the repair
        // panel refreshes; OnDisable removes this handler.
        CRCarManager.instance.AddRepairHandler(SetCar);
    }

    void OnDisable()
    {
        // Removes the listener only when the event is still registered.
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", OnReturn);
        }
        CRCarManager.instance.DelRepairHandler(SetCar);

    }


    public override void showGuide()
    {
        // Guide mode is on while main task 100007's guide is active and the player does not yet
        // own car 1000028.
        isGuide = CRTaskManager.instance.checkGuideByMainTask(100007) && !CRCarManager.instance.hasCar(1000028);
        if (isGuide)
        {
            Transform trans = mTrans.Find("panelBottom/dragView");
            // Turns off dragging and centering on both lists so the player cannot scroll away from
            // the guided car. The SpringPanel then moves the tier view to x = 1.5.
            trans.GetComponent<UIScrollView>().enabled = false;
            trans.Find("UIGrid").GetComponent<UICenterOnChild>().enabled = false;
            mTrans.Find("carChoose/nameShow").GetComponent<UIScrollView>().enabled = false;
            mTrans.Find("carChoose/nameShow/moveObj").GetComponent<UICenterOnChild>().enabled = false;

            trans.GetComponent<SpringPanel>().target = new Vector3(3 / 2f, 0, 0);
            trans.GetComponent<SpringPanel>().enabled = true;

            nowTier = 1;
            UI_Guide2.instance.setUIGuide(mTrans, new Vector3(365, -80, 0));
            // Only the buy button passes the guide filter in OnButtonClick.
            guideCtrolName = "btn_buy";
        }
        else
        {
            Transform trans = mTrans.Find("panelBottom/dragView");
            trans.GetComponent<UIScrollView>().enabled = true;
            trans.Find("UIGrid").GetComponent<UICenterOnChild>().enabled = true;
            mTrans.Find("carChoose/nameShow").GetComponent<UIScrollView>().enabled = true;
            mTrans.Find("carChoose/nameShow/moveObj").GetComponent<UICenterOnChild>().enabled = true;
        }
    }

}
