/*
 * Drives a race HUD dial whose RPM pointer is a filled sprite and whose gear is shown by choosing
 * a sprite name. OnStart binds every widget by path under Speed and has to run before the other
 * methods use them. Show sets the pre-race state, and gameStart calls the base version and then
 * enables shifting. updateValue reads the car info through CRSceneRace.instance and redraws the
 * speed, gear sprite, pointer fill, four shift lights and N2O fill. setN20 toggles the N2O icon,
 * while the N2O button is handled by checkIsN2O and hideN2o.
 */
using UnityEngine;

public class UI_carDial4 : UI_carDial
{
    UILabel labspeed;   // 速度

    /// <summary>
    /// Filled sprite: its fillAmount, not a rotation, shows the RPM.
    /// </summary>
    UISprite Pointer;// 指針

    UISprite sprN2O; // N2O

    UISprite N2OPower;// n2O动画效果

    /// <summary>
    /// Sprite whose name encodes the gear number.
    /// </summary>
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

    float minA = 115;	// 指针最小角度
    float maxA = -110;	// 指针最大角度

    #region 继承函数
    public override void OnStart()
    {
        labspeed = mTrans.Find("Speed/labspeed").GetComponent<UILabel>();

        sprShift = mTrans.Find("Speed/sprShift").GetComponent<UISprite>();

        Pointer = mTrans.Find("Speed/sprPoint").GetComponent<UISprite>();

        // sprN2O binds Speed/N2O/SpriteN2O, the same object as n2oTween and n2o, so setN20 shows
        // or hides the N2O icon rather than the button.
        sprN2O = mTrans.Find("Speed/N2O/SpriteN2O").GetComponent<UISprite>();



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
        Debuger.Log("adasdfasdfasdfasdf");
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

        // For example, gear 3 selects "ui_mabiao01_dang03"; the color set below tints this sprite.
        sprShift.spriteName = "ui_mabiao01_dang0" + info.gear;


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
        float vel = 0;
        // The fill eases straight toward f, e.g. RPM 4000 of 8000 aims at half fill; vel is reset
        // on each call, so no velocity carries over.
        float currAngle = Mathf.SmoothDamp(Pointer.fillAmount, f, ref vel, speed);
        Pointer.fillAmount = currAngle;

        // off lights
        int index = (int)info.currGearState;
        for (int i = 3; i >= index; i--)
        {
            sprLights[i].spriteName = "ui_mabiao01_dengda1";
        }
        // on lights
        for (int i = 0; i < index; i++)
        {
            int sIndex = i + 1;
            if (sIndex >= 3) sIndex = 3;
            sprLights[i].spriteName = "ui_mabiao01_dengda2";
        }

        // Unlike a scaled gauge, the fill equals the power value directly.
        N2OPower.fillAmount = CRSceneRace.instance.controlPlayer.getPowerValue();

        // Red below 0.2 power, cyan otherwise.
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
        // The base gameStart runs first, then this dial leaves the pre-race state that Show set.
        base.gameStart();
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
        Debuger.Log("CRSceneRace.instance.controlPlayer.canUseN2O : " + CRSceneRace.instance.controlPlayer.canUseN2O);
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
        // Runs the scale tween on the same icon that setN20 toggles; endN20 stops it and restores
        // the other sprite.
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
