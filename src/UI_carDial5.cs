/*
 * Drives a race HUD dial whose RPM pointer is a sprite fill held between two fill bounds, with the
 * gear shown by sprite name and N2O power shown on a slider. OnStart binds every widget by path
 * under Speed and has to run before the other methods use them. Show sets the pre-race state,
 * gameStart enables shifting, and setDialEnable toggles the N2O and shift buttons. updateValue
 * reads the car info through CRSceneRace.instance on each call and redraws everything, and
 * startN20 and endN20 switch the N2O tween and sprite.
 */
using UnityEngine;

public class UI_carDial5 : UI_carDial
{
    UILabel labspeed;   // 速度

    UISprite Pointer;// 指針

    UISprite sprN2O; // N2O

    /// <summary>
    /// Slider fed by getPowerValue; its Foreground child is recolored.
    /// </summary>
    UISlider N2OPower;// n2O动画效果

    UISprite sprShift;// 档位

    UIButton btnN2O;

    UIButton btnShiftUp;
    UIButton btnShiftDown;

    UIButton btnQteLeft;
    UIButton btnQteRight;

    UIButton btnStart;

    TweenScale n2oTween;

    UISprite n2o;

    bool isUseN2o = false;

    public float speed = 0.05f; // 指針变化速度

    UISprite[] sprLights = new UISprite[4];

    /// <summary>
    /// These are fill amounts, not degrees: an RPM fraction of 0 maps to 0.1 and 1 maps to 0.81.
    /// </summary>
    float minA = 0.1f;	// 指针最小角度
    float maxA = 0.81f;	// 指针最大角度

    #region 继承函数
    public override void OnStart()
    {
        labspeed = mTrans.Find("Speed/labspeed").GetComponent<UILabel>();

        sprShift = mTrans.Find("Speed/sprShift").GetComponent<UISprite>();

        Pointer = mTrans.Find("Speed/SprPointer").GetComponent<UISprite>();

        // sprN2O and btnN2O bind the same Speed/btnN2O object, so setN20 and checkIsN2O both show
        // or hide the N2O button.
        sprN2O = mTrans.Find("Speed/btnN2O").GetComponent<UISprite>();


        btnQteLeft = mTrans.Find("Speed/btnQteLeft").GetComponent<UIButton>();
        btnQteRight = mTrans.Find("Speed/btnQteRight").GetComponent<UIButton>();

        btnStart = mTrans.Find("Speed/btnStart").GetComponent<UIButton>();

        btnShiftUp = mTrans.Find("Speed/btnShiftUp").GetComponent<UIButton>();
        btnShiftDown = mTrans.Find("Speed/btnShiftDown").GetComponent<UIButton>();

        btnN2O = mTrans.Find("Speed/btnN2O").GetComponent<UIButton>();

        N2OPower = mTrans.Find("Speed/N2O/N2OPower").GetComponent<UISlider>();

        n2oTween = transform.FindChild("Speed/N2O/n2o").GetComponent<TweenScale>();
        n2o = transform.FindChild("Speed/N2O/n2o").GetComponent<UISprite>();

        // 灯
        for (int i = 0; i < 4; i++)
        {
            sprLights[i] = mTrans.Find("Speed/Deng/SprDeng" + (i + 1)).GetComponent<UISprite>();
        }

        isLoadOK = true;

        // QTE buttons start hidden until showQTE.
        btnQteLeft.gameObject.SetActive(false);
        btnQteRight.gameObject.SetActive(false);

    }

    public override void Show(bool bshow)
    {
        // The start button is visible and shifting is off until gameStart runs.
        btnStart.gameObject.SetActive(true);
        btnShiftUp.isEnabled = false;
        btnShiftDown.isEnabled = false;

        base.Show(bshow);
    }

    public override void initData(PlayerControl carControl)
    {
        setN20(carControl.canUseN2O);
    }

    void setN20(bool flag)
    {
        // Unity's bool test fails when the field is unset or the object was destroyed, so the call
        // is ignored.
        if (!sprN2O)
        {
            return;
        }
        isUseN2o = flag;
        sprN2O.gameObject.SetActive(flag);
    }

    public override void updateValue()
    {
        // Nothing is drawn while there is no controlled player.
        if (!CRSceneRace.instance.controlPlayer) return;
        RaceCarInfo info = CRSceneRace.instance.controlPlayer.mCarInfo;
        labspeed.text = ((int)info.speed).ToString();
        // For example, gear 4 selects "ui_mabiao05_dangtext04", which turns red at max_gear or
        // above.
        sprShift.spriteName = "ui_mabiao05_dangtext0" + info.gear;
        if (info.gear >= info.max_gear)
        {
            sprShift.color = Color.red;
        }
        else
        {
            sprShift.color = Color.white;
        }


        float f;
        // A maxRPM of zero gives 0 instead of a division by zero; the fraction is clamped to 0..1.
        if (info.maxRPM == 0) f = 0;
        else f = (float)info.RPM / (float)info.maxRPM;
        f = Mathf.Max(f, 0);
        f = Mathf.Min(f, 1);


        // For example, f = 0.5 gives (0.81 - 0.1) * 0.5 + 0.1 = 0.455.
        float v = (maxA - minA) * f + minA;
        // vel is reset on each call, so SmoothDamp eases from the current fill toward v with no
        // stored velocity.
        float vel = 0;
        float currAngle = Mathf.SmoothDamp(Pointer.fillAmount, v, ref vel, speed);
        Pointer.fillAmount = currAngle;

        // off lights
        int index = (int)info.currGearState;
        for (int i = 3; i >= index; i--)
        {
            sprLights[i].spriteName = "ui_mabiao05_dengdai_01";
        }
        // on lights
        for (int i = 0; i < index; i++)
        {
            int sIndex = i + 1;
            if (sIndex >= 3) sIndex = 3;
            sprLights[i].spriteName = "ui_mabiao05_dengdai_02";
        }
        N2OPower.value = CRSceneRace.instance.controlPlayer.getPowerValue();

        // Below 0.2 power the Foreground turns red, otherwise cyan; the child is looked up by name
        // on each call.
        if (N2OPower.value < 0.2)
        {
            N2OPower.transform.FindChild("Foreground").GetComponent<UISprite>().color = Color.red;
        }
        else
        {
            N2OPower.transform.FindChild("Foreground").GetComponent<UISprite>().color = new Color(0, 1, 1, 1);
        }
    }

    // show qte 按鍵
    public override void showQTE(int qteType)
    {
        // Type 1 is the left button; any other value picks the right one.
        if (qteType == 1) btnQteLeft.gameObject.SetActive(true);
        else btnQteRight.gameObject.SetActive(true);
    }

    // hide qte 按鍵
    public override void hideQTE(int qteType)
    {
        if (qteType == 1) btnQteLeft.gameObject.SetActive(false);
        else btnQteRight.gameObject.SetActive(false);
    }


    // 比賽開始
    public override void gameStart()
    {
        print("GameStart*************************");
        // Ends the pre-race state that Show set.
        btnStart.gameObject.SetActive(false);
        btnShiftUp.isEnabled = true;
        btnShiftDown.isEnabled = true;

    }

    public override void setDialEnable(bool flag)
    {
        print("setDialEnable*************************" + flag);
        // The start button is not affected here.
        btnN2O.isEnabled = flag;
        btnShiftUp.isEnabled = flag;
        btnShiftDown.isEnabled = flag;
    }

    public override void checkIsN2O()
    {
        // Reads canUseN2O from the scene's controlled player, not from initData's argument.
        if (CRSceneRace.instance.controlPlayer.canUseN2O)
        {
            btnN2O.gameObject.SetActive(true);
        }
        else
        {
            btnN2O.gameObject.SetActive(false);
        }
    }

    public override void hideN2o()
    {
        btnN2O.gameObject.SetActive(false);
    }

    public override void startN20()
    {
        // Runs the scale tween and shows the active icon while boost is on; endN20 stops it and
        // restores the other sprite.
        n2oTween.enabled = true;
        n2o.spriteName = "danqiping_d";
        base.startN20();
    }

    public override void endN20()
    {
        n2oTween.enabled = false;
        n2o.spriteName = "danqiping_x";
        base.endN20();
    }
    #endregion
}
