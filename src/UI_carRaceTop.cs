/*
 * Race HUD shown over the track: it draws both cars' progress bars, the race clock, the player and
 * rival name cards, and the nitro button with its cooldown fill. Show(true) fills the name cards
 * through SetInfo and sets the nitro button from the player car's canUseN2O, while Show(false)
 * ends any cooldown. updateValue redraws the bars and clock from CRSceneRace on each call.
 * Cooldown state lives in isInCD: SetN2oCD raises it and SetCDSpriteFillNum draws progress.
 * ClearCD or StopCDCount lowers it again and redraws the button.
 */
using UnityEngine;

public class UI_carRaceTop : CRBaseUI
{
    /// <summary>
    /// Becomes true at the end of OnStart, after every child reference is bound.
    /// </summary>
    public bool isLoadOK;
    UISlider pathSlider;
    UISlider rivalSlider;
    UILabel labTime;
    GameObject n2oObj;
    UISprite cdSprite;
    /// <summary>
    /// Keeps SetN2oState from re-enabling the nitro button while a cooldown runs.
    /// </summary>
    bool isInCD;

    //玩家头像和信息。
    showInfo objMy = new showInfo();
    //速度机组对象
    showInfo objOther = new showInfo();

    public override void OnStart()
    {
        labTime = mTrans.Find("labTime").GetComponent<UILabel>();
        pathSlider = mTrans.Find("Top/Slider").GetComponent<UISlider>();
        rivalSlider = mTrans.Find("Top/SliderRival").GetComponent<UISlider>();

        objMy.objInfo = transform.Find("objMy").gameObject;
        objMy.headTexture = objMy.objInfo.transform.Find("headTexture").GetComponent<Texture_Head>();
        objMy.labName = objMy.objInfo.transform.Find("labName").GetComponent<UILabel>();
        objMy.labCar = objMy.objInfo.transform.Find("labCar").GetComponent<UILabel>();
        objMy.icoHead = objMy.objInfo.transform.Find("headIco").GetComponent<UISprite>();

        objOther.objInfo = transform.Find("objOther").gameObject;
        objOther.headTexture = objOther.objInfo.transform.Find("headTexture").GetComponent<Texture_Head>();
        objOther.icoHead = objOther.objInfo.transform.Find("icoHead").GetComponent<UISprite>();
        objOther.labName = objOther.objInfo.transform.Find("labName").GetComponent<UILabel>();
        objOther.labCar = objOther.objInfo.transform.Find("labCar").GetComponent<UILabel>();

        n2oObj = transform.Find("N2OObject").gameObject;

        cdSprite = n2oObj.transform.FindChild("N2OCD").GetComponent<UISprite>();

        isLoadOK = true;
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            SetInfo();
            Debuger.Log("@@2=-==========>CRSceneRace.instance.controlPlayer.canUseN2O=" + CRSceneRace.instance.controlPlayer.canUseN2O);
            if (CRSceneRace.instance.controlPlayer.canUseN2O)
            {
                SetN2oState(true);
            }
            else
            {
                SetN2oState(false);
            }
        }
        else
        {
            StopCDCount();
        }
    }

    public void SetInfo()
    {
        string str = string.Empty;

        //设置个人头像和信息
        if (CRPlayerManager.mPlayerData.Gender == 1)
        {
            str = "man_tou_" + CRPlayerManager.mPlayerData.Figureurl;
        }
        else
        {
            str = "woman_tou_" + CRPlayerManager.mPlayerData.Figureurl;
        }
        CRUIManager.instance.setSpriteIco(objMy.icoHead, "Atlas_Head", str);

        objMy.labName.text = CRPlayerManager.mPlayerData.Nickname;
        uint carId = (uint)CRSceneRace.instance.controlPlayer.mCarInfo.carID;
        objMy.labCar.text = CRConfigManager.cfg_Cars[carId].car_name;

        //设置速度机组信息
        oTherInfo fInfo = CRRaceManager.foeInfo;
        Debuger.Log("#####type#"+fInfo.type+"=raceID="+fInfo.raceID);
        // Rival card: type 1 is an AI, with a boss icon chosen by the race's level and a name from
        // the AI config of the race's AICar. Type 2 is a player with their own head sprite and
        // name. Any other type shows a placeholder icon and text entry 137.
        if (fInfo.type == 1)//AI头像和信息
        {
            objOther.headTexture.headUrl = string.Empty;
            objOther.headTexture.enabled = false;
            objOther.icoHead.enabled = true;

            string Aistr = "boss" + CRConfigManager.cfg_Races[fInfo.raceID].level;
            CRUIManager.instance.setSpriteIco(objOther.icoHead, "Atlas_Boss", Aistr, false);

            uint aiId = (uint)CRConfigManager.cfg_Races[fInfo.raceID].AICar;
            objOther.labName.text = CRConfigManager.cfg_ai[aiId].name;
        }
        else if (fInfo.type == 2)//玩家头像和信息
        {
            objOther.headTexture.enabled = false;
            objOther.icoHead.enabled = true;
            string foestr = string.Empty;
            if (fInfo.oSex == 1)
            {
                foestr = "man_tou_" + fInfo.Figureurl;
            }
            else
            {
                foestr = "woman_tou_" + fInfo.Figureurl;
            }
            CRUIManager.instance.setSpriteIco(objOther.icoHead, "Atlas_Head", foestr);
            objOther.labName.text = fInfo.oName;
        }
        else
        {
            objOther.headTexture.headUrl = string.Empty;
            objOther.headTexture.enabled = false;
            objOther.icoHead.enabled = true;
            CRUIManager.instance.setSpriteIco(objOther.icoHead, "Atlas_Boss", "who.jpg", false);
            objOther.labName.text = CRConfigManager.mWords[137];
        }



        // The rival's car label always comes from the AI-controlled car in the scene, whatever the
        // rival type.
        uint caracarId = (uint)CRSceneRace.instance.controlAI.mCarInfo.carID;
        objOther.labCar.text = CRConfigManager.cfg_Cars[caracarId].car_name;

    }

    public void updateValue()
    {
        // With no player car there is nothing to measure, so the bars and clock keep their last
        // values.
        if (!CRSceneRace.instance.controlPlayer)
        {
            return;
        }
        RaceCarInfo pInfo = CRSceneRace.instance.controlPlayer.mCarInfo;

        // Progress is distance run over race length, so 600 of 1200 gives 0.5.
        float pValue = pInfo.moveDistance / CRSceneRace.instance.EndDistance;

        pathSlider.value = pValue;

        RaceCarInfo fInfo = CRSceneRace.instance.controlAI.mCarInfo;

        float fValue = fInfo.moveDistance / CRSceneRace.instance.EndDistance;

        rivalSlider.value = fValue;

        float time = CRSceneRace.instance.GameTime;

        int minutes = (int)(time / 60);
        int seconds = (int)(time % 60);
        // The third field is hundredths: 75.456 s gives 1 minute, 15 seconds and (7545.6 % 100) =
        // 45, shown as 01:15:45.
        int ms = (int)((time * 100) % 100);

        labTime.text = minutes.ToString("d2") + ":" + seconds.ToString("d2") + ":" + ms.ToString("d2");
    }

    public void setEnable(bool flag)
    {
        NGUITools.SetActive(gameObject,flag);
    }

    public void SetN2oState(bool isShowN2o,bool isUsedN2o)
    {
       

        // Before the guide reaches state 2, the nitro panel stays hidden whatever is asked.
        if (CRPlayerManager.mPlayerData.GuideState < 2)
        {
            n2oObj.SetActive(false);
            return;
        }
       

        if (isShowN2o)
        {
            n2oObj.SetActive(true);
        }
        else
        {
            n2oObj.SetActive(false);
            return;
        }
        UIButton btn = n2oObj.transform.Find("btnN2O").GetComponent<UIButton>();

        TweenScale n2oEffect = n2oObj.transform.Find("Effect").GetComponent<TweenScale>();
        uint cnt = CRSceneRace.instance.controlPlayer.N2oNum;
        n2oObj.transform.Find("lblNum").GetComponent<UILabel>().text = cnt.ToString();
        // The button goes live only with charges left, no nitro just used and no cooldown running.
        // During a cooldown with charges left neither branch runs, so the button keeps its current
        // state.
        if (cnt > 0 && !isUsedN2o && !isInCD)
        {
            btn.collider.enabled = true;
            btn.SetState(UIButtonColor.State.Normal, true);
            n2oEffect.gameObject.SetActive(true);
            n2oEffect.enabled = true;
        }
        else if (isUsedN2o || cnt == 0)
        {
            btn.collider.enabled = false;
            btn.SetState(UIButtonColor.State.Disabled, true);
            n2oEffect.enabled = false;
            n2oEffect.gameObject.SetActive(false);
        }
    }

    public void SetN2oState(bool isShowN2o)
    {
        SetN2oState(isShowN2o, false);
    }

    public void SetN2oCD()
    {
        isInCD = true;
    }
    public void ClearCD()
    {
        isInCD = false;
        cdSprite.fillAmount = 0;
        // Clearing the cooldown refreshes the button from the remaining nitro count.
        SetN2oState(true, false);
    }
    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (go.name == "btnN2O")
        {
            CRSceneRace.instance.uiControl.ResetN2o();
        }
        else if (go.name == "btnQuit")
        {
            CRSceneRace.instance.showPause();
        }
    }

    public void SetCDSpriteFillNum(float num,float cdTime)
    {
        // Fill is num over cdTime, so 3 with a cdTime of 10 gives 0.3.
        cdSprite.fillAmount = num / cdTime;
    }

    public void StopCDCount()
    {
        ClearCD();
        // Also stops the coroutine named SetCD on the race's uiControl.
        CRSceneRace.instance.uiControl.StopCoroutine("SetCD");
    }


    /// <summary>
    /// Holds one name card's references; OnStart fills objMy and objOther from differently named
    /// head icon children (headIco and icoHead).
    /// </summary>
    public class showInfo
    {
        public GameObject objInfo;
        public Texture_Head headTexture;
        public UISprite icoHead;
        public UILabel labName;
        public UILabel labCar;
    }
}
