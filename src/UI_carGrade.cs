/*
 * Runs the car-upgrade screen. A centred scroll list of five module grades picks a category. A
 * strip of up to eight stage circles shows how far the shown car's module is upgraded. Paired bars
 * compare the current attributes with those after the next stage, and a price button sends the
 * upgrade request. OnStart caches the widgets, Show(true) centres the first grade and draws the
 * stage strip and cooldown, and each finished centring runs GradeClick, which chains
 * SetChangeValue, SetNowStage, SetModule and SetBtnOk in that order through the fields
 * nowGradType, modulenow and moduleshowStage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UI_carGrade : CRBaseUI
{

    /// <summary>
    /// Widgets of one stage circle. Copies of this struct hold the same component references, so
    /// setting allStage[i].icoLight.enabled changes the shared sprite.
    /// </summary>
    public struct objStage
    {
        public GameObject ObjQuan;
        public UISprite icoLight;
        public UISprite icoIsNow;

    }

    /// <summary>
    /// Set in OnStart so other screens can reach this panel without a scene lookup.
    /// </summary>
    public static UI_carGrade instance;

    private UICenterOnChild gradeCenterOnChild;
    private UILabel labTypeName;
    private UISprite icoModule;
    private UILabel labStage;
    private GameObject objMove;
    private UISlider sldPre;
    //现在
    private UISlider sldJisu;
    private UISlider sldJiasu;
    private UISlider sldZhuadili;
    private UISlider sldKongzhi;
    //增加
    private UISlider sldJisu_;
    private UISlider sldJiasu_;
    private UISlider sldZhuadili_;
    private UISlider sldKongzhi_;
    //现在
    private UILabel labJisu;
    private UILabel labJiasu;
    private UILabel labZhuadili;
    private UILabel labKongzhi;
   //增加
    private UILabel labJisu_;
    private UILabel labJiasu_;
    private UILabel labZhuadili_;
    private UILabel labKongzhi_;
    //按钮
    private GameObject objPrice;
    private UIButton btnUpdate;
    private UILabel labGold;
    private UILabel labSilver;
    private UISprite icoGold;
    private UISprite icoSilver;
    private GameObject objWeihu;
    private UILabel labTime;
    private UIGrid nGride;
    private UIPanel pnlMove;
    /// <summary>
    /// The grid entries C1 to C5; index i holds grade i + 1.
    /// </summary>
    private GameObject[] objGrade = new GameObject[5];
    /// <summary>
    /// Filled by SetChangeValue with the module id of stages 0 to 8 for the chosen grade, or 0
    /// where the car's change table has no such stage.
    /// </summary>
    private List<uint> moduleIDs = new List<uint>();
    /// <summary>
    /// Eight stage circles; SetStageBase shows only the first maxLv of them.
    /// </summary>
    private objStage[] allStage = new objStage[8];
    private UISprite[] leftChange = new UISprite[5];
    /// <summary>
    /// Grade picked in the list, 1 to 5. It stays -1 until a grade is accepted, so the first
    /// centred grade always counts as a change.
    /// </summary>
    private int nowGradType = -1;
    /// <summary>
    /// Stage the owned car has now in the chosen grade, read from its equipment in SetChangeValue.
    /// </summary>
    private int modulenow;
    /// <summary>
    /// Previewed stage, normally modulenow + 1, clamped to maxLv before SetModule reads it.
    /// </summary>
    private int moduleshowStage;
    /// <summary>
    /// Module ids of the previewed and current stage; SetModule sets them and OnButtonClick reads
    /// changeM for the price.
    /// </summary>
    private uint changeM;
    private uint nowM;
    /// <summary>
    /// Stage count of the shown car, taken from config in SetStageBase; SetNowStage and
    /// SetChangeValue compare against it.
    /// </summary>
    private int maxLv;
    /// <summary>
    /// Target of the rotate-out and rotate-back pair. A second DoAnimationStart within one second
    /// redirects the pending rotate-back to the newer object.
    /// </summary>
    private GameObject objWantMove;

    /// <summary>
    /// While true, Update rewrites the category label from the scroll offset every frame.
    /// </summary>
    public bool isCheckPos = false;
    /// <summary>
    /// False while the cooldown remainder is 1800 or more; the upgrade button then shows notice 225
    /// instead of sending.
    /// </summary>
    private bool isCanUp = true;

    public override void OnStart()
    {
        // Every other method reads widgets cached here, so OnStart has to run before Show or any
        // handler.
        instance = this;

        labTypeName = transform.Find("Scroll_Left/ItemName").GetComponent<UILabel>();
        pnlMove = transform.Find("Scroll_Left/moveObj").GetComponent<UIPanel>();
        gradeCenterOnChild = transform.Find("Scroll_Left/moveObj/UIGrid").GetComponent<UICenterOnChild>();
        // Each finished centring of the grid calls GradeClick, which is how a grade gets selected.
        gradeCenterOnChild.onFinished += GradeClick;
        for (int i = 0; i < 5; i++)
        {
            // Entry names C1 to C5 are parsed back into the grade number by GradeClick.
            objGrade[i] = transform.Find("Scroll_Left/moveObj/UIGrid/C" + (i + 1)).gameObject;
            leftChange[i] = objGrade[i].transform.Find("icoC").GetComponent<UISprite>();

        }
        icoModule = transform.Find("upgrade/icoModule").GetComponent<UISprite>();
        labStage = transform.Find("upgrade/stageObj/Label").GetComponent<UILabel>();
        sldJisu = transform.Find("panelRight/bar1/fore").GetComponent<UISlider>();
        sldJisu_ = transform.Find("panelRight/bar1/mild").GetComponent<UISlider>();
        sldJiasu = transform.Find("panelRight/bar2/fore").GetComponent<UISlider>();
        sldJiasu_ = transform.Find("panelRight/bar2/mild").GetComponent<UISlider>();
        sldZhuadili = transform.Find("panelRight/bar3/fore").GetComponent<UISlider>();
        sldZhuadili_ = transform.Find("panelRight/bar3/mild").GetComponent<UISlider>();
        sldKongzhi = transform.Find("panelRight/bar4/fore").GetComponent<UISlider>();
        sldKongzhi_ = transform.Find("panelRight/bar4/mild").GetComponent<UISlider>();
        labJisu = transform.Find("panelRight/bar1/NumBase").GetComponent<UILabel>();
        labJisu_ = transform.Find("panelRight/bar1/NumPlus").GetComponent<UILabel>();
        labJiasu = transform.Find("panelRight/bar2/NumBase").GetComponent<UILabel>();
        labJiasu_ = transform.Find("panelRight/bar2/NumPlus").GetComponent<UILabel>();
        labZhuadili = transform.Find("panelRight/bar3/NumBase").GetComponent<UILabel>();
        labZhuadili_ = transform.Find("panelRight/bar3/NumPlus").GetComponent<UILabel>();
        labKongzhi = transform.Find("panelRight/bar4/NumBase").GetComponent<UILabel>();
        labKongzhi_ = transform.Find("panelRight/bar4/NumPlus").GetComponent<UILabel>();
        objPrice = transform.Find("panelRight/priceobj").gameObject;
        btnUpdate = objPrice.transform.Find("btnUpdate").GetComponent<UIButton>();
        icoGold = objPrice.transform.Find("btnUpdate/jinbi").GetComponent<UISprite>();
        labGold = objPrice.transform.Find("btnUpdate/MoneyJinbi").GetComponent<UILabel>();
        icoSilver = objPrice.transform.Find("btnUpdate/yinbi").GetComponent<UISprite>();
        labSilver = objPrice.transform.Find("btnUpdate/MoneyYinbi").GetComponent<UILabel>();

        objMove = transform.Find("upgrade/stageObj/moveObj").gameObject;
        for (int i = 0; i < 8; i++)
        {
            objStage objS = new objStage();
            // Stage objects are named stage01 to stage08 under the strip.
            objS.ObjQuan = objMove.transform.Find("stage0" + (i + 1)).gameObject;
            objS.icoLight = objS.ObjQuan.transform.Find("State1").GetComponent<UISprite>();
            objS.icoIsNow = objS.ObjQuan.transform.Find("arrow").GetComponent<UISprite>();
            allStage[i] = objS;
        }

        sldPre = objMove.transform.Find("line").GetComponent<UISlider>();
        objWeihu = transform.Find("carWeiHu").gameObject;
        labTime = objWeihu.transform.Find("Num").GetComponent<UILabel>();
    }

    /// <summary>
    /// Converts the centred entry's name to its grade, so "C4" becomes 4, and does nothing if the
    /// grade is unchanged. A grade above the unlocked count is refused: notice 232 shows and the
    /// list snaps back to the previous grade's entry. An accepted grade may first advance the
    /// tutorial, then it is stored before SetChangeValue reads it.
    /// </summary>
    void GradeClick()
    {
        if ((gradeCenterOnChild.centeredObject != null) && gradeCenterOnChild.centeredObject.name.Contains("C"))
        {
            int getIndex = int.Parse(gradeCenterOnChild.centeredObject.name.Replace("C", string.Empty));
            if (getIndex != nowGradType)
            {
                if (getIndex>CRPlayerManager.instance.returnLock())
                {
                    UI_Notice.instance.ShowMsg(232);
                    gradeCenterOnChild.CenterOn(objGrade[nowGradType-1].transform);
                }
                else
                {
                    // Tutorial steps 2101 to 2105 each advance only when the matching grade is
                    // centred; at step 2103 only grade 3 moves it on, and other grades still get
                    // selected.
                    if (CRGuideManger.nowGuideID > 2100 && CRGuideManger.nowGuideID < 2106)
                    {
                        if (CRGuideManger.nowGuideID == 2101 && getIndex == 1)
                        {
                            CRGuideManger.instance.NextGuide();
                        }
                        else if (CRGuideManger.nowGuideID == 2102 && getIndex == 2)
                        {
                            CRGuideManger.instance.NextGuide();
                        }
                        else if (CRGuideManger.nowGuideID == 2103 && getIndex == 3)
                        {
                            CRGuideManger.instance.NextGuide();
                        }
                        else if (CRGuideManger.nowGuideID == 2104 && getIndex == 4)
                        {
                            CRGuideManger.instance.NextGuide();
                        }
                        else if (CRGuideManger.nowGuideID == 2105 && getIndex == 5)
                        {
                            CRGuideManger.instance.NextGuide();
                        }
                    }

                    // Stored before SetChangeValue, which switches on nowGradType.
                    nowGradType = getIndex;
                    SetChangeValue();
                }
                
                 
            }
        }
    }

    /// <summary>
    /// Centres the highest unlocked grade. If returnLock() returns 3, index 2 is centred, which is
    /// C3.
    /// </summary>
    public void MoveStart()
    {
        int nowIndex = CRPlayerManager.instance.returnLock() - 1;
        gradeCenterOnChild.CenterOn(objGrade[nowIndex].transform);
    }

    public override void Show(bool bshow)
    {
        // Opening registers SetTime with the player manager and listens for "mainReturn". Closing
        // stops the label updates and removes that listener if the event table still has the key.
        base.Show(bshow);
        if (bshow)
        {
            CRPlayerManager.instance.AddMakeHandler(SetTime);
            Messenger.AddListener("mainReturn", new Callback(OnReturn1));
            // Centring the first entry resets the list on every open.
            gradeCenterOnChild.CenterOn(objGrade[0].transform);
            isCheckPos = true;
            // SetStageBase runs before any grade is shown, because SetNowStage and SetChangeValue
            // read the maxLv it sets.
            SetStageBase();
            SetTime();
        }
        else
        {
            isCheckPos = false;
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", new Callback(OnReturn1));
            }
        }
    }

    /// <summary>
    /// Maps the scroll panel's vertical clip offset to a category name in bands 80 units wide. The
    /// bands give the same words SetChangeValue uses for grades 1 to 5, in order. For example, -100
    /// lies in (-130, -50] and yields word 20, the grade 2 name; anything above -50 gives grade 1,
    /// and anything at or below -290 gives grade 5.
    /// </summary>
    public string returnIndex(float posY)
    {
        string showindex = string.Empty;
        if (posY > -50)
        {
            showindex = CRConfigManager.mWords[18];
        }
        else if (posY <= -50 && posY > -130)
        {
            showindex = CRConfigManager.mWords[20];
        }
        else if (posY <= -130 && posY > -210)
        {
            showindex = CRConfigManager.mWords[21];
        }
        else if (posY <= -210 && posY > -290)
        {
            showindex = CRConfigManager.mWords[9];
        }
        else if (posY<=-290)
        {
            showindex = CRConfigManager.mWords[12];
        }
        return showindex;
    }

    /// <summary>
    /// Keeps the category label in step with the scroll offset while the list moves, overwriting
    /// the text SetChangeValue set.
    /// </summary>
    void Update()
    {
        if (isCheckPos)
        {
            float posY = pnlMove.clipOffset.y;
            labTypeName.text = returnIndex(posY);
            
        }
    }

    /// <summary>
    /// Treats UpgradeCd as an absolute end time and subtracts the current time from it. A positive
    /// remainder shows the cooldown panel and restarts the countdown. A zero or negative remainder
    /// allows upgrades at once.
    /// </summary>
    public void SetTime()
    {
        int showTime = (int)CRPlayerManager.mPlayerData.UpgradeCd;
        Debuger.Log("@@==========>showTime=" + showTime);
        int Countdown = showTime - (int)CRTimeManager.getNowTime();
        Debuger.Log("@@==========>Countdown=" + Countdown);
        // Stopping "UpTime" by name first means repeated SetTime calls, including those from the
        // player manager handler, leave only one countdown running.
        StopCoroutine("UpTime");
        if (Countdown > 0)
        {
            objWeihu.SetActive(true);
            StartCoroutine("UpTime", Countdown);
        }
        else
        {
            isCanUp = true;
            objWeihu.SetActive(false);
        }
    }

    /// <summary>
    /// Counts down once per second from time to 0 inclusive. Remainders of 1800 or more block
    /// upgrades and show in red. Below that the time turns green and upgrades are allowed, so only
    /// the part above 1800 blocks. Starting at 1805, ticks 1805 to 1800 block and 1799 onward
    /// allow. At 0 the panel hides.
    /// </summary>
    IEnumerator UpTime(int time)
    {
        int nowTime = time;
        while (nowTime >= 0)
        {
            if (nowTime <= 0)
            {
                objWeihu.SetActive(false);
                labTime.color = Color.green;
                labTime.text = Util.TimeToStr(0);
                isCanUp = true;
            }
            else
            {
                if (nowTime >= 1800)
                {
                    isCanUp = false;
                    labTime.color = Color.red;
                }
                else
                {
                    isCanUp = true;
                    labTime.color = Color.green;
                }
                labTime.text = Util.TimeToStr(nowTime);
            }
            yield return new WaitForSeconds(1);
            nowTime--;
        }
    }

    /// <summary>
    /// Tints unlocked grade icons white and locked ones half grey. It then shows as many stage
    /// circles as the car's stage count and shifts the strip 40 units right per hidden circle.
    /// </summary>
    public void SetStageBase()
    {
        for (int i = 0; i < 5; i++)
        {
            if (i < CRPlayerManager.instance.returnLock())
            {
                leftChange[i].color = new Color(1, 1, 1);
            }
            else
            {
                leftChange[i].color = new Color(0.5f, 0.5f, 0.5f);
            }
        }
        uint nowId = (uint)CRCarManager.showCar.carID;
        // Stage count comes from the shown car's config entry and drives both the circle count and
        // the "n/maxLv" label.
        maxLv = (int)CRConfigManager.cfg_Cars[nowId].car_transform;//最大等级
        for (int i = 0; i < 8; i++)
        {
            if (i < maxLv)
            {
                allStage[i].ObjQuan.SetActive(true);
            }
            else
            {
                allStage[i].ObjQuan.SetActive(false);
            }

        }
        // With maxLv 5, three circles are hidden and the strip moves to x = 120, which keeps the
        // visible circles in place on the right.
        float posX = (8 - maxLv) * 40;
        objMove.transform.localPosition = new Vector3(posX, 0, 0);
    }

    /// <summary>
    /// Let s be moduleshowStage. Circles before s - 1 light, circle s - 1 gets the arrow and a
    /// spin, and the rest stay dark. With modulenow 2, s is 3: circles 0 and 1 light, circle 2 is
    /// marked, and the label reads 2/maxLv.
    /// </summary>
    public void SetNowStage()
    {
        for (int i = 0; i < 8; i++)
        {
            if (i < moduleshowStage)
            {
                if (i < (moduleshowStage - 1))
                {
                    allStage[i].icoLight.enabled = true;
                }
                else
                {
                    allStage[i].icoLight.enabled = false;
                }

                allStage[i].icoIsNow.enabled = false;
                if (i == (moduleshowStage - 1))
                {
                    allStage[i].icoIsNow.enabled = true;
                    DoAnimationStart(allStage[i].icoLight.gameObject);
                }
            }
            else
            {
                allStage[i].icoLight.enabled = false;
                allStage[i].icoIsNow.enabled = false;
            }

        }
        if (moduleshowStage <= maxLv)
        {
            // Bar fill is the completed stages over the eight slots, so 2 completed stages give
            // 0.25 whatever maxLv is.
            sldPre.value = (moduleshowStage - 1) / 8f;
            labStage.text = CRConfigManager.mWords[248] + ":" + (moduleshowStage - 1) + "/" + maxLv;
            btnUpdate.gameObject.SetActive(true);
            btnUpdate.normalSprite = "lj_skip1_zc";
            btnUpdate.enabled = true;
        }
        else
        {
            // s above maxLv means every stage is done: the bar stops at maxLv/8 and the upgrade
            // button is hidden and disabled.
            sldPre.value = maxLv / 8f;
            labStage.text = CRConfigManager.mWords[248] + ":" + (moduleshowStage - 1) + "/" + maxLv;
            btnUpdate.gameObject.SetActive(false);
            btnUpdate.normalSprite = "lj_skip3_zc";
            btnUpdate.enabled = false;
        }
    }

    /// <summary>
    /// Turns the object half a turn in 0.5 s and schedules DoAnimationEnd one second later to turn
    /// it back to zero.
    /// </summary>
    public void DoAnimationStart(GameObject objMove)
    {
        objWantMove = objMove;
        iTween.RotateTo(objWantMove, new Vector3(0, 0, 180), 0.5f);
        Invoke("DoAnimationEnd", 1f);
    }

    public void DoAnimationEnd()
    {
        iTween.RotateTo(objWantMove, new Vector3(0, 0, 0), 0.5f);
    }

    /// <summary>
    /// Unsubscribes first so the event is handled once. It then lets UI_carMake restore its own
    /// return handling and close its sub-view, and hides this panel.
    /// </summary>
    private void OnReturn1()
    {
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", new Callback(OnReturn1));
        }
        UI_carMake.instance.AddOnReturn();
        UI_carMake.instance.CloseSub();
        Show(false);
    }

    #region
    /// <summary>
    /// For the chosen grade, it collects stage module ids from the car's change table and reads the
    /// owned car's current stage. It also sets the category label and moves the garage camera;
    /// grades 4 and 5 share the engine camera point. Grades above 5 return at once.
    /// </summary>
    public void SetChangeValue()
    {
        if (nowGradType > 5)
        {
            return;
        }
        moduleIDs.Clear();
        switch (nowGradType)
        {
            case 1:
                for (int i = 0; i < 9; i++)
                {
                    uint m = 0;
                    if (CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID].ContainsKey((uint)i))
                        m = (uint)CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID][(uint)i].cc_spoiler;
                    moduleIDs.Add(m);
                }
                modulenow = (int)CRCarManager.ownCars[CRPlayerManager.mPlayerData.Curcar].carData.Equipt.Spoiler;
                labTypeName.text = CRConfigManager.mWords[18];
                CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Spoiler);
                break;
            case 2:
                for (int i = 0; i < 9; i++)
                {
                    uint m = 0;
                    if (CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID].ContainsKey((uint)i))
                        m = (uint)CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID][(uint)i].cc_n20;
                    moduleIDs.Add(m);
                }
                modulenow = (int)CRCarManager.ownCars[CRPlayerManager.mPlayerData.Curcar].carData.Equipt.N2o;
                labTypeName.text = CRConfigManager.mWords[20];
                CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Nitrous);
                break;
            case 3:
                for (int i = 0; i < 9; i++)
                {
                    uint m = 0;
                    if (CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID].ContainsKey((uint)i))
                        m = (uint)CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID][(uint)i].cc_wheel;
                    moduleIDs.Add(m);
                }
                modulenow = (int)CRCarManager.ownCars[CRPlayerManager.mPlayerData.Curcar].carData.Equipt.Wheel;
                labTypeName.text = CRConfigManager.mWords[21];
                CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Wheel);
                break;
            case 4:
                for (int i = 0; i < 9; i++)
                {
                    uint m = 0;
                    if (CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID].ContainsKey((uint)i))
                        m = (uint)CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID][(uint)i].cc_engine;
                    moduleIDs.Add(m);
                }
                modulenow = (int)CRCarManager.ownCars[CRPlayerManager.mPlayerData.Curcar].carData.Equipt.Engine;
                labTypeName.text = CRConfigManager.mWords[9];
                CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Engine);
                break;
            case 5:
                for (int i = 0; i < 9; i++)
                {
                    uint m = 0;
                    if (CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID].ContainsKey((uint)i))
                        m = (uint)CRConfigManager.cfg_CarChanges[CRCarManager.showCar.carID][(uint)i].cc_gearbox_manual;
                    moduleIDs.Add(m);
                }
                modulenow = (int)CRCarManager.ownCars[CRPlayerManager.mPlayerData.Curcar].carData.Equipt.GearboxManual;
                labTypeName.text = CRConfigManager.mWords[12];
                CRSceneGarage.instance.moveCameraToCar(CarPoint.CP_Engine);
                break;
            default:
                break;
        }
        NGUITools.SetActive(icoModule.gameObject, true);
        // Module sprites are named icoModule01 to icoModule05 after the grade.
        icoModule.spriteName = "icoModule0" + nowGradType;
        // SetNowStage sees the unclamped value so a finished module draws its complete state. Only
        // afterwards is it clamped, so SetModule looks up stage maxLv rather than maxLv + 1. With
        // maxLv 5 and modulenow 5, the strip gets 6 and the lookup gets 5.
        moduleshowStage = modulenow + 1;
        SetNowStage();
        if (moduleshowStage > maxLv)
        {
            moduleshowStage = maxLv;
        }
        SetModule();

    }

    /// <summary>
    /// Reads the module ids of the previewed stage into changeM and of the current stage into nowM
    /// for the chosen grade, then fills the comparison bars, gain labels and price from them.
    /// </summary>
    public void SetModule()
    {
        uint a = (uint)CRCarManager.showCar.carID;
        switch (nowGradType)
        {
            case 1:
                changeM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)moduleshowStage].cc_spoiler;
                nowM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)modulenow].cc_spoiler;
                break;
            case 2:
                changeM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)moduleshowStage].cc_n20;
                nowM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)modulenow].cc_n20;
                break;
            case 3:
                changeM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)moduleshowStage].cc_wheel;
                nowM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)modulenow].cc_wheel;
                break;
            case 4:
                changeM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)moduleshowStage].cc_engine;
                nowM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)modulenow].cc_engine;
                break;
            case 5:
                changeM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)moduleshowStage].cc_gearbox_manual;
                nowM = (uint)CRConfigManager.cfg_CarChanges[a][(uint)modulenow].cc_gearbox_manual;
                break;
        }
        // The projected attributes come from swapping the current module for the previewed one;
        // the current ones are the car's stored attributes.
        CRCarManager.CarAttribute newAttribute = CRCarManager.instance.CarModulesModify(a, nowM, changeM);
        CRCarManager.CarAttribute oldAttribute = CRCarManager.ownCars[a].attribute;
        // Bars are scaled by 5000, so a speed of 2500 fills half a bar.
        sldJisu.value = oldAttribute.speed / 5000f;
        sldJiasu.value = oldAttribute.accelerate / 5000f;
        sldZhuadili.value = oldAttribute.grip / 5000f;
        sldKongzhi.value = oldAttribute.handling / 5000f;

        sldJisu_.value = newAttribute.speed / 5000f;
        sldJiasu_.value = newAttribute.accelerate / 5000f;
        sldZhuadili_.value = newAttribute.grip / 5000f;
        sldKongzhi_.value = newAttribute.handling / 5000f;

        labJisu.text = oldAttribute.speed + string.Empty;
        labJiasu.text = oldAttribute.accelerate + string.Empty;
        labZhuadili.text = oldAttribute.grip + string.Empty;
        labKongzhi.text = oldAttribute.handling + string.Empty;


        // Only gains are shown as "+n"; zero or a drop leaves the label empty. Speed going from
        // 1200 to 1350 shows "+150".
        if ((newAttribute.speed - oldAttribute.speed) > 0)
        {
            labJisu_.text = "+" + (newAttribute.speed - oldAttribute.speed);
        }
        else
        {
            labJisu_.text = string.Empty;
        }

        if ((newAttribute.accelerate - oldAttribute.accelerate) > 0)
        {
            labJiasu_.text = "+" + (newAttribute.accelerate - oldAttribute.accelerate);
        }
        else
        {
            labJiasu_.text = string.Empty;
        }
        if ((newAttribute.grip - oldAttribute.grip) > 0)
        {
            labZhuadili_.text = "+" + (newAttribute.grip - oldAttribute.grip);
        }
        else
        {
            labZhuadili_.text = string.Empty;
        }
        if ((newAttribute.handling - oldAttribute.handling) > 0)
        {
            labKongzhi_.text = "+" + (newAttribute.handling - oldAttribute.handling);
        }
        else
        {
            labKongzhi_.text = string.Empty;
        }
      
        // Price type 1 is shown in silver and 2 in gold. Any other type leaves both price widgets
        // as they were.
        int moneyType = (int)CRConfigManager.cfg_Modules[changeM].md_mtype;
        string meet = string.Empty;
        if (moneyType == 1)
        {
            icoGold.enabled = false;
            labGold.enabled = false;
            icoSilver.enabled = true;
            labSilver.enabled = true;
            labSilver.text = CRConfigManager.cfg_Modules[changeM].md_money + string.Empty;
        }
        else if (moneyType == 2)
        {
            icoGold.enabled = true;
            labGold.enabled = true;
            icoSilver.enabled = false;
            labSilver.enabled = false;
            labGold.text = CRConfigManager.cfg_Modules[changeM].md_money + string.Empty;
        }
        SetBtnOk();

    }
    /// <summary>
    /// Hides the price block only when the previewed stage is more than one past the current stage.
    /// </summary>
    public void SetBtnOk()
    {
        if (moduleshowStage > modulenow + 1)
        {
            objPrice.SetActive(false);
        }
        else
        {
            objPrice.SetActive(true);
        }
    }

    #endregion

    /// <summary>
    /// Handles the upgrade and cooldown-clear buttons after the shared click handling in
    /// OnBtnClick.
    /// </summary>
    public void OnButtonClick(GameObject go)
    {
        OnBtnClick(go);
        string goName = go.name;
        if (goName == "btnUpdate")
        {
            CRVoiceManager.instance.PlayAudio("gaizhuang");
            uint nowId = (uint)CRCarManager.showCar.carID;
            int ModuleMoneyType = (int)CRConfigManager.cfg_Modules[changeM].md_mtype;
            int ModuleNeedMoney = (int)CRConfigManager.cfg_Modules[changeM].md_money;
            // Money is checked before the cooldown: type 1 needs silver, and any other type needs
            // gold. A player short of money sees notice 40 or 41 even while the cooldown blocks.
            bool isCanClick = false;
            if (ModuleMoneyType == 1)//银币
            {
                if (CRPlayerManager.mPlayerData.Silver >= ModuleNeedMoney)
                {
                    isCanClick = true;
                }
            }
            else
            {
                if (CRPlayerManager.mPlayerData.Gold >= ModuleNeedMoney)
                {
                    isCanClick = true;
                }
            }
            if (!isCanClick)
            {
                if (ModuleMoneyType == 1)
                {
                    UI_Notice.instance.ShowMsg(40);
                }
                else
                {
                    UI_Notice.instance.ShowMsg(41);
                }
                return;
            }
            if (!isCanUp)
            {
                UI_Notice.instance.ShowMsg(225);
                return;
            }
            // Sends the car id, the grade and the previewed stage, as text, for the server to
            // apply the upgrade.
            NetworkMgr.m_pSend.SEND_CG_REQ_CAR_REMAKE(nowId, 1, (uint)nowGradType,moduleshowStage.ToString());

        }
        else if (goName == "btnWeiHu")
        {
            int showTime = (int)CRPlayerManager.mPlayerData.UpgradeCd;
            int Countdown = (int)(showTime - CRTimeManager.getNowTime());
            int fenzhong = Countdown / 60;
            // The clear cost is based on whole minutes left: (round(minutes / 5) + 1) * 10 gold.
            // For 1750 s, that is 29 minutes, 5.8 rounds to 6, and the cost is 70 gold.
            long needMoney = (int)Mathf.Round(fenzhong / 5f) + 1;
            needMoney = needMoney * 10;
            if (needMoney > CRPlayerManager.mPlayerData.Gold)
            {
                UI_Notice.instance.ShowMsg(41);
                return;
            }
            // The price replaces %s in the confirm text, and the dialog's answer is passed to
            // ClearCD.
            string msg = CRConfigManager.mWords[230].Replace("%s", needMoney.ToString());
            UI_Notice.instance.ShowMsgAB(msg, ClearCD);
        }

    }

    /// <summary>
    /// Only answer type 1 sends the clear-cooldown message; any other value sends nothing. The
    /// countdown shown here is not reset by this call.
    /// </summary>
    public void ClearCD(int type)
    {
        if (type == 1)
        {
            NetworkMgr.m_pSend.Send(Msg.MsgId.ID_ClearUpCD);
        }
    }


   
}

/// <summary>
/// Holds the widgets of one ranking row; it has no behaviour of its own.
/// </summary>
public class oneRank
{
    public GameObject objRank;
    public UILabel labRank;
    public Texture_Head headTexture;
    public UILabel labName;
    public UILabel labNum;
    public UILabel labTime;
    public ToolTip_gift icoItem;
    public UISprite icoCar;
    public ToolTip tipCar;

}
