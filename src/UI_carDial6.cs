/*
 * Race dashboard for one dial layout. OnStart caches the widgets. Show leaves only the start
 * button usable until gameStart enables shifting. updateValue copies the controlled car's speed,
 * gear, RPM, gear-state lamps and N2O power onto the widgets. The remaining UI_carDial overrides
 * show or hide the QTE, N2O and shift buttons. The N2O sprite and the N2O button are the same
 * object, so every N2O toggle acts on that single button.
 */
using UnityEngine;
public class UI_carDial6 : UI_carDial
{
    //UI_carDial6
    public static UI_carDial6 instance;                //ui在各自脚本呈现
    //速度
    private UILabel labspeed;
    //指针
    private Transform Pointer;
    //最小角度
    private float minA = 115f;
    //最大角度
    private float maxA = -105f;
    //红色框
    private UISprite icoRed;
    //N2O
    private UISprite sprN2O;
    //N2O的电量
    private UISlider N2OPower;
    //每一档的灯
    private UISprite[] sprLights = new UISprite[4];
    //显示当前档位的精灵
    private UISprite sprShift;
    //n2o按钮
    private UIButton btnN2O;
    //升档
    private UIButton btnShiftUp;
    //降档
    private UIButton btnShiftDown;
    //qte左
    private UIButton btnQteLeft;
    //qte右
    private UIButton btnQteRight;
    //开始
    private UIButton btnStart;
    //N2O脉冲的effect
    private TweenScale n2oTween;
    private UISprite n2o;
    private bool isUseN2o;
    /// <summary>
    /// Smoothing time passed to SmoothDampAngle. Smaller values make the needle reach its target
    /// faster.
    /// </summary>
    public float speed = 0.05f;

	public override void OnStart()
	{
        instance = this;
        //获取UI快捷方式
        labspeed = mTrans.Find("Speed/labspeed").GetComponent<UILabel>();
        sprShift = mTrans.Find("Speed/sprShift").GetComponent<UISprite>();
        Pointer = mTrans.Find("Speed/SprPointer");
        icoRed = mTrans.Find("Speed/icoRed").GetComponent<UISprite>();
        // The same child as btnN2O below.
        sprN2O = mTrans.Find("Speed/btnN2O").GetComponent<UISprite>();
        btnQteLeft = mTrans.Find("Speed/btnQteLeft").GetComponent<UIButton>();
        btnQteRight = mTrans.Find("Speed/btnQteRight").GetComponent<UIButton>();
        btnStart = mTrans.Find("Speed/btnStart").GetComponent<UIButton>();
        btnShiftUp = mTrans.Find("Speed/btnShiftUp").GetComponent<UIButton>();
        btnShiftDown = mTrans.Find("Speed/btnShiftDown").GetComponent<UIButton>();
        btnN2O = mTrans.Find("Speed/btnN2O").GetComponent<UIButton>();
        N2OPower = mTrans.Find("Speed/N2O/N2OPower").GetComponent<UISlider>();
        // n2oTween and n2o share one object, and startN20 and endN20 change them together.
        n2oTween = base.transform.FindChild("Speed/N2O/n2o").GetComponent<TweenScale>();
        n2o = base.transform.FindChild("Speed/N2O/n2o").GetComponent<UISprite>();
        for (int i = 0; i < 4; i++)
        {
            sprLights[i] = mTrans.Find("Speed/Deng/SprDeng" + (i+1)).GetComponent<UISprite>();
            sprLights[i].spriteName = "deng0";
        }
        // Set only after every lookup above succeeds; a missing child throws before this line.
        isLoadOK = true;
        btnQteLeft.gameObject.SetActive(false);
        btnQteRight.gameObject.SetActive(false);
	}
    public GameObject returnGameObj(int type)
    {
        // Types 1, 3, 4, 5 and 6 map to the start, shift-up, left QTE, right QTE and N2O buttons.
        // Type 2 and any other value give null.
        if (type == 1)
            return btnStart.gameObject;
        else if (type == 2)
            return null;
        else if (type == 3)
            return btnShiftUp.gameObject;
        else if (type == 4)
            return btnQteLeft.gameObject;
        else if (type == 5)
            return btnQteRight.gameObject;
        else if (type == 6)
            return btnN2O.gameObject;
        else
            return null;

    }
    public override void Show(bool bshow)
	{
        // Runs whether bshow is true or false, so the start button shows and shifting stays off
        // until gameStart.
        btnStart.gameObject.SetActive(true);
        btnShiftUp.isEnabled =false;
        btnShiftDown.isEnabled=false;
        base.Show(bshow);
	}

	public override void initData(PlayerControl carControl)
	{
		setN20(carControl.canUseN2O);
	}
	//是否使用N20
	private void setN20(bool flag){
		// Returns without storing flag if OnStart has not yet assigned sprN2O.
		if(!sprN2O){  return; }
        isUseN2o = flag;
        sprN2O.gameObject.SetActive(flag);
	}

    //更新速度档位等数据
    public override void updateValue()
    {
        // With no controlled player, nothing on the dial changes.
        if (!CRSceneRace.instance.controlPlayer) { return; }
        RaceCarInfo carInfo = CRSceneRace.instance.controlPlayer.mCarInfo;
        labspeed.text = ((int)carInfo.speed).ToString();
        // The gear number is appended to the sprite name, so gear 3 gives ui_mabiao02_dang03. The
        // sprite turns red once gear reaches max_gear.
        sprShift.spriteName = "ui_mabiao02_dang0" + carInfo.gear;
        if (carInfo.gear >= carInfo.max_gear)
        {
            sprShift.color = Color.red;
        }
        else
        {
            sprShift.color = Color.white;
        }

        float percent=0f;
        // Guards against dividing by zero; the result is then clamped to the range 0 to 1.
        if (carInfo.maxRPM == 0)
        {
            percent = 0f;
        }
        else
        {
            percent = (float)carInfo.RPM / (float)carInfo.maxRPM;
        }
        percent = Mathf.Max(percent, 0f);
        percent = Mathf.Min(percent, 1f);
        // percent 0 gives 115°, 1 gives -105° and 0.5 gives 5°.
        float targetAngle = (maxA - minA) * percent + minA;
        // A fresh zero velocity each call means each frame moves the needle only part of the way
        // toward targetAngle.
        float velocity = 0f;
        float tmp = Mathf.SmoothDampAngle(Pointer.eulerAngles.z, targetAngle, ref velocity, speed);
        Pointer.eulerAngles = new Vector3(0f, 0f, tmp);
        //设置红色框
        if (tmp > 180) { tmp -= 360; }
        icoRed.fillAmount = Mathf.Abs(tmp - 180f) / 360f;
        //1格灯亮，2格灯亮...
        int gearNum = (int)carInfo.currGearState;
        for (int i = 3; i >= gearNum; i--)
        {
            sprLights[i].spriteName = "ui_mabiao02_deng01";
        }
        for (int j = 0; j < gearNum; j++)
        {
            sprLights[j].spriteName = "ui_mabiao02_deng02";
        }
        //氮气电量
        N2OPower.value = CRSceneRace.instance.controlPlayer.getPowerValue();
        // Below 20% power the bar turns red, otherwise cyan; Foreground is looked up on every
        // call.
        if (N2OPower.value < 0.2)
        {
            N2OPower.transform.FindChild("Foreground").GetComponent<UISprite>().color = Color.red;
        }
        else
        {
            N2OPower.transform.FindChild("Foreground").GetComponent<UISprite>().color = new Color(0f, 1f, 1f, 1f);
        }
    }
    public override void showQTE(int direction)
    {
        // Direction 1 means left and any other value means right; hideQTE below follows the same
        // rule.
        if (direction == 1)
        {
            btnQteLeft.gameObject.SetActive(true);
        }
        else
        {
            btnQteRight.gameObject.SetActive(true);
        }
    }
    public override void hideQTE(int direction)
    {
        print("hideQTE*************************" + direction);
        if (direction == 1)
        {
            btnQteLeft.gameObject.SetActive(false);
        }
        else
        {
            btnQteRight.gameObject.SetActive(false);
        }
    }
    public override void gameStart()
    {
        btnStart.gameObject.SetActive(false);
        btnShiftUp.isEnabled = true;
        btnShiftDown.isEnabled = true;
    }
    public override void setDialEnable(bool flag)
    {
        btnN2O.isEnabled = flag;
        btnShiftUp.isEnabled = flag;
        btnShiftDown.isEnabled = flag;
    }
    public override void checkIsN2O()
    {
        // Also toggles sprN2O, since it is the same object.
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
        // Starts the pulse and sets the full-bottle sprite before the base class handles the rest;
        // endN20 reverses both.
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
}
