/*
 * Lets the player browse six dials for the shown car in a centring scroll list and buy or fit the
 * centred one. When the list settles, watchClick reads the dial number from the centred object's
 * name, swaps the dial preview UI and calls SetValue. SetValue uses the car's owned-dial bit mask
 * and fitted dial to pick one of three button states, and records in sendMsgType, lastMoneyType
 * and lastMoney what a click on btnDo will do. OnButtonClick checks the player's money for a
 * purchase, then sends the remake request for the car and nowWatch.
 */
using UnityEngine;

public class UI_carStopwatch : CRBaseUI
{
    public static UI_carStopwatch instance;

    private UICenterOnChild watchCenterOnChild;

    private UIButton btnDo;
    private GameObject objPrice;
    private UISprite icoGold;
    private UISprite icoSilver;
    private UILabel labGold;
    private UILabel labSilver;

    private GameObject objUse;
    private GameObject objUseing;


    /// <summary>
    /// Index i holds the list entry named watch(i+1), and checkHave[i] is that entry's owned
    /// marker, so dial number n maps to index n-1.
    /// </summary>
    private GameObject[] objwatch = new GameObject[6];
    private UISprite[] checkHave = new UISprite[6];

    /// <summary>
    /// Number of the centred dial, 1 to 6 once watchClick has run; Show(true) sets it back to 0 so
    /// that the next centring always counts as a change.
    /// </summary>
    private int nowWatch=0;

    private int lastMoneyType=0;
    private int lastMoney=0;

    /// <summary>
    /// Set by SetValue to 2 when the centred dial is owned but not fitted and to 3 when it must be
    /// bought; the fitted case leaves it unchanged and disables btnDo instead.
    /// </summary>
    private int sendMsgType = 0;
    /// <summary>
    /// Name of the dial preview UI currently shown. It starts empty and is hidden again before
    /// another preview is shown and on return.
    /// </summary>
    private string nowShowWatch = string.Empty;

    public override void OnStart()
    {
        instance = this;
        watchCenterOnChild = transform.Find("Scroll_Bottom/moveObj/UIGrid").GetComponent<UICenterOnChild>();
        // A finished centring, whether from a drag or from CenterOn in Show, is what drives the
        // rest of the panel through watchClick.
        watchCenterOnChild.onFinished += watchClick;

        for (int i = 0; i < 6; i++)
        {
            objwatch[i] = watchCenterOnChild.transform.Find("watch" + (i + 1)).gameObject;
            checkHave[i] = objwatch[i].transform.Find("own").GetComponent<UISprite>();
        }

        btnDo = transform.Find("panelRight/btnDo").GetComponent<UIButton>();
        objPrice = btnDo.transform.Find("priceobj").gameObject;
        icoGold = objPrice.transform.Find("jinbi").GetComponent<UISprite>();
        labGold = objPrice.transform.Find("MoneyJinbi").GetComponent<UILabel>();
        icoSilver = objPrice.transform.Find("yinbi").GetComponent<UISprite>();
        labSilver = objPrice.transform.Find("MoneyYinbi").GetComponent<UILabel>();
        objUse = btnDo.transform.Find("Useobj").gameObject;
        objUseing = btnDo.transform.Find("Usingobj").gameObject;
    }

    private void watchClick()
    {
        if (watchCenterOnChild.centeredObject != null && watchCenterOnChild.centeredObject.name.Contains("watch"))
        {
            // For example, a centred object named watch4 gives 4; the Contains check above keeps
            // objects without that prefix out.
            int tmpValue = int.Parse(watchCenterOnChild.centeredObject.name.Replace("watch", string.Empty));
            if (tmpValue != nowWatch)
            {
                // The previous preview is hidden before the new name is chosen, so only one dial
                // preview stays open.
                CRUIManager.instance.HideUI(nowShowWatch);
                nowWatch = tmpValue;
                // Dials 1, 2, 4 and 5 open the preview with the same number, while dial 3 opens
                // UI_carDialShow6 and dial 6 opens UI_carDialShow3.
                if (nowWatch == 1)
                {
                    nowShowWatch = "UI_carDialShow1";
                }
                else if (nowWatch == 2)
                {
                    nowShowWatch = "UI_carDialShow2";
                }
                else if (nowWatch == 3)
                {
                    nowShowWatch = "UI_carDialShow6";
                }
                else if (nowWatch == 4)
                {
                    nowShowWatch = "UI_carDialShow4";
                }
                else if (nowWatch == 5)
                {
                    nowShowWatch = "UI_carDialShow5";
                }
                else if (nowWatch == 6)
                {
                    nowShowWatch = "UI_carDialShow3";
                }
                CRUIManager.instance.Show2DUI(nowShowWatch);
                SetValue();
            }
        }
    }

    public void CheckWatch()
    {
        // Runs dial numbers 1 to 6 and writes to index i - 1, so each list entry's owned marker
        // follows the shown car's bit mask.
        for (int i = 1; i < 7; i++)
        {
            bool isHave = CheckDialsIsHave((uint)i);
            if (isHave)
            {
                checkHave[i - 1].enabled = true;
            }
            else
            {
                checkHave[i - 1].enabled = false;
            }
        }
    }

    public void SetValue()
    {
        // The owned markers are refreshed first, so they match the car whose button state is set
        // below.
        CheckWatch();

        uint tmpui = (uint)CRCarManager.showCar.carID;

        bool isHave = CheckDialsIsHave((uint)nowWatch);

        if (isHave)
        {
            // The owned-dial check, the fitted-dial check and the sent car ID all use showCar.
            if ( CRCarManager.ownCars[tmpui].carData.Equipt.DialType== nowWatch)
            {
                // Owned and fitted: only the in-use indicator shows and btnDo is disabled, so
                // nothing can be sent for this dial.
                objPrice.SetActive(false);
                objUse.SetActive(false);
                objUseing.SetActive(true);
                btnDo.normalSprite = "lj_skip3_zc";
                btnDo.enabled = false;
            }
            else
            {
                // Owned but not fitted: the use indicator shows, and a click will send type 2 with
                // this dial.
                objPrice.SetActive(false);
                objUse.SetActive(true);
                objUseing.SetActive(false);
                btnDo.normalSprite = "lj_skip1_zc";
                btnDo.enabled = true;
                sendMsgType = 2;
            }
        }
        else
        {

            objPrice.SetActive(true);
            objUse.SetActive(false);
            objUseing.SetActive(false);
            btnDo.normalSprite = "lj_skip1_zc";
            btnDo.enabled = true;
            // Not owned: the price comes from the dial config entry for nowWatch, which must exist
            // for every dial from 1 to 6.
            var tmpdial = CRConfigManager.cfg_Dials[(uint)nowWatch];

            // An mType of 1 means a silver price and any other value means a gold price;
            // OnButtonClick applies the same rule to lastMoneyType.
            if ((uint)(int)tmpdial.mType == 1)
            {
                icoGold.enabled = false;
                labGold.enabled = false;
                icoSilver.enabled = true;
                labSilver.enabled = true;
                labSilver.text = tmpdial.money + string.Empty;
            }
            else
            {
                icoGold.enabled = true;
                labGold.enabled = true;
                icoSilver.enabled = false;
                labSilver.enabled = false;
                labGold.text = tmpdial.money + string.Empty;
            }
            // Stored so that OnButtonClick can check the player's balance without reading the
            // config again.
            lastMoneyType =  (int)tmpdial.mType;
            lastMoney = (int)tmpdial.money;
            sendMsgType = 3;
        }
    }


    public bool CheckDialsIsHave(uint idd)
    {
        bool isValue = false;
        // DialList is a bit mask of the dials owned by the shown car, and dial n is owned when bit
        // n-1 is set. Example: DialList 5 (binary 101) means dials 1 and 3 are owned, and idd 2
        // tests 5 & 2 = 0, so it returns false.
        uint dialList= CRCarManager.ownCars[(uint)CRCarManager.showCar.carID].carData.Carsdb.DialList;
        if ((dialList & (1 << (int)(idd - 1))) > 0)
        {
            isValue = true;
        }
        else
        {
            isValue = false;
        }
        return isValue;
    }


    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow)
        {
            // Added on every show and removed again on hide or in OnReturn.
            Messenger.AddListener("mainReturn", OnReturn);

            // Setting nowWatch to 0 before centring on the first dial makes watchClick treat dial
            // 1 as new and run SetValue, even if dial 1 was centred last time.
            nowWatch = 0;
            watchCenterOnChild.CenterOn(objwatch[0].transform);
        
              CheckWatch();
        }
        else
        {
            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }
        }
    }

    private void OnReturn()
    {
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", OnReturn);
        }
        // ChangeShowCar runs first. The dial preview named in nowShowWatch is then hidden and
        // return handling goes back to UI_carMake, and Show(false) at the end finds the listener
        // already removed.
        CRCarManager.instance.ChangeShowCar();
        CRUIManager.instance.HideUI(nowShowWatch);
        UI_carMake.instance.AddOnReturn();
        UI_carMake.instance.CloseSub();
        Show(false);
    }

    public void OnButtonClick(GameObject go)       //界面按钮的回调方法
    {
        string tagstr = go.name;

        if (tagstr == "btnDo")   //如果按下了购买或装备按钮
        {
            // Only a purchase (type 3) needs a balance check; a type 2 click goes straight to the
            // send below.
            if (sendMsgType == 3)
            {
                bool hasEnoughMoney = false;
                if (lastMoneyType == 1)
                {
                    if (CRPlayerManager.mPlayerData.Silver >= lastMoney)
                    {
                        hasEnoughMoney = true;
                    }
                }
                else
                {
                    if (CRPlayerManager.mPlayerData.Gold >= lastMoney)
                    {
                        hasEnoughMoney = true;
                    }
                }
                // Example: a silver price of 500 with Silver at 300 fails the check, shows notice
                // 40 and returns before anything is sent.
                if (!hasEnoughMoney)
                {
                    if (lastMoneyType==1)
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
            uint tno =(uint)CRCarManager.showCar.carID;
            string str = nowWatch.ToString();
            Debuger.Log("@@============>sendMsgType=" + sendMsgType + ",send_Value=" + str);
            // The request carries the shown car's ID, sendMsgType, the constant 11 and the dial
            // number as text, for example "4" for watch4.
            NetworkMgr.m_pSend.SEND_CG_REQ_CAR_REMAKE(tno, (uint)sendMsgType, 11, str);  
        }
    }
}
