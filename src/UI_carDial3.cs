/*
 * Drives a race HUD dial for the controlled player's car. OnStart binds every widget by path under
 * Speed and has to run before the other methods use them. Show and gameStart switch between the
 * pre-race and racing states, setDialEnable toggles the N2O and shift buttons, and initData and
 * checkIsN2O show the N2O button according to canUseN2O. updateValue redraws the speed, gear, an
 * RPM pointer turned through an angle range, four shift lights and an N2O gauge drawn as a sprite
 * fill scaled by n2oNum.
 */
using UnityEngine;

public class UI_carDial3 : UI_carDial
{
    UILabel labspeed;   // 速度

    UISprite sprN2O; // N2O

    Transform Pointer;// 指針

    /// <summary>
    /// Filled sprite rather than a slider, so updateValue sets its fillAmount and color directly.
    /// </summary>
    UISprite N2OPower;// n2O动画效果

    UILabel sprShift;// 档位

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
    /// Full power fills only 0.368 of the gauge sprite.
    /// </summary>
    float n2oNum = 0.368f;
    /// <summary>
    /// Z rotation range: an RPM fraction of 0 maps to 120 degrees and 1 maps to -90.
    /// </summary>
    float minA = 120;	// 指针最小角度
    float maxA = -90;	// 指针最大角度

    #region 继承函数
    public override void OnStart()
    {
        Pointer = mTrans.Find("Speed/SprPoint");

        labspeed = mTrans.Find("Speed/labspeed").GetComponent<UILabel>();

        sprShift = mTrans.Find("Speed/sprShift").GetComponent<UILabel>();

        // sprN2O and btnN2O bind the same Speed/btnN2O object, so setN20 and checkIsN2O both show
        // or hide the N2O button.
        sprN2O = mTrans.Find("Speed/btnN2O").GetComponent<UISprite>();

        btnQteLeft = mTrans.Find("Speed/btnQteLeft").GetComponent<UIButton>();
        btnQteRight = mTrans.Find("Speed/btnQteRight").GetComponent<UIButton>();

        btnStart = mTrans.Find("Speed/btnStart").GetComponent<UIButton>();

        btnShiftUp = mTrans.Find("Speed/btnShiftUp").GetComponent<UIButton>();
        btnShiftDown = mTrans.Find("Speed/btnShiftDown").GetComponent<UIButton>();

        btnN2O = mTrans.Find("Speed/btnN2O").GetComponent<UIButton>();
        N2OPower = mTrans.Find("Speed/N2O/N2OPower").GetComponent<UISprite>();

        n2oTween = transform.FindChild("Speed/N2O/SpriteN2O").GetComponent<TweenScale>();
        n2o = transform.FindChild("Speed/N2O/SpriteN2O").GetComponent<UISprite>();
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

        sprShift.text = info.gear.ToString();

        // Gear text turns red at max_gear or above.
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

        // For example, RPM 4000 of 8000 gives f = 0.5 and (-90 - 120) * 0.5 + 120 = 15 degrees.
        float v = (maxA - minA) * f + minA;
        // vel is reset on each call, so SmoothDampAngle eases from the current z angle toward v
        // with no stored velocity.
        float vel = 0;

        float currAngle = Mathf.SmoothDampAngle(Pointer.eulerAngles.z, v, ref vel, speed);


        Pointer.eulerAngles = new Vector3(0, 0, currAngle);

        if (currAngle > 180) currAngle -= 360;

        // off lights
        int index = (int)info.currGearState;
        for (int i = 3; i >= index; i--)
        {
            sprLights[i].spriteName = "ui_mabiao00_deng_zc";
        }
        // on lights
        for (int i = 0; i < index; i++)
        {
            int sIndex = i + 1;
            if (sIndex >= 3) sIndex = 3;
            sprLights[i].spriteName = "ui_mabiao00_deng_ax";
        }

        // For example, power 0.5 gives a fill of 0.5 * 0.368 = 0.184.
        N2OPower.fillAmount = CRSceneRace.instance.controlPlayer.getPowerValue() * n2oNum;

        // The threshold uses the raw power, not the scaled fill, so the gauge goes red below a
        // fill of 0.0736.
        if (CRSceneRace.instance.controlPlayer.getPowerValue() < 0.2)
        {
            N2OPower.color = Color.red;
        }
        else
        {
            N2OPower.color = new Color(0, 1, 1, 1);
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
        Debuger.Log("$####################");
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
