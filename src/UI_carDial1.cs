/*
 * Race speedometer dashboard. updateValue reads the controlled player's RaceCarInfo to draw speed,
 * gear, an RPM needle, four shift lights and the N2O power bar. Show disables shifting and shows
 * the start button. gameStart reverses that and, through the base class, shows the N2O button when
 * the player can use it. The QTE and N2O overrides toggle only their own widgets before the base
 * forwards to the race controls.
 */
using UnityEngine;


public class UI_carDial1 : UI_carDial {
    UILabel labspeed;

    Transform Pointer;
    UISprite[] sprLights = new UISprite[4];
    UISprite sprN2O;
    UISprite sprShift;

    UIButton btnN2O;
    UIButton btnShiftUp;
    UIButton btnShiftDown;
    UIButton btnQteLeft;
    UIButton btnQteRight;
    UIButton btnStart;
    
    TweenScale n2oTween;
    public float speed=0.05f;
    UISprite n2o;
    
    UISlider N2OPower;
    
    /// <summary>
    /// Needle angles in degrees at zero RPM and at maxRPM. The needle turns from 109 down to -88 as
    /// RPM rises.
    /// </summary>
    float minA = 109f;
    float maxA = -88f;
    
    bool isUseN2o = false;

    public UI_carDial1(){
        
    }

    // Use this for initialization
	public override void OnStart(){
        labspeed = mTrans.Find("Speed/labspeed").GetComponent<UILabel>();

        sprShift = mTrans.Find("Speed/sprShift").GetComponent<UISprite>();
        Pointer = mTrans.Find("Speed/SprPointer");
        // sprN2O and btnN2O both come from the same Speed/btnN2O object.
        sprN2O = mTrans.Find("Speed/btnN2O").GetComponent<UISprite>();
        
        btnQteLeft = mTrans.Find("Speed/btnQteLeft").GetComponent<UIButton>();
        btnQteRight = mTrans.Find("Speed/btnQteRight").GetComponent<UIButton>();
        btnStart = mTrans.Find("Speed/btnStart").GetComponent<UIButton>();
        
        btnShiftUp = mTrans.Find("Speed/btnShiftUp").GetComponent<UIButton>();
        btnShiftDown = mTrans.Find("Speed/btnShiftDown").GetComponent<UIButton>();
        btnN2O = mTrans.Find("Speed/btnN2O").GetComponent<UIButton>();
        N2OPower = mTrans.Find("Speed/N2O/N2OPower").GetComponent<UISlider>();
        
        n2oTween = base.transform.FindChild("Speed/N2O/n2o").GetComponent<TweenScale>();
        n2o = base.transform.FindChild("Speed/N2O/n2o").GetComponent<UISprite>();

        for(var i=0;i<4;i++){
            sprLights[i] = mTrans.Find("Speed/Deng/SprDeng"+(i+1)).GetComponent<UISprite>();
            sprLights[i].spriteName = "deng0";
        }
        this.isLoadOK = true;
        btnQteLeft.gameObject.SetActive(false);
        btnQteRight.gameObject.SetActive(false);
    }


    public override void Show (bool bshow)
    {
        // Shifting stays disabled and the start button stays visible until gameStart.
        btnStart.gameObject.SetActive(true);
        this.btnShiftUp.isEnabled = false;
        this.btnShiftDown.isEnabled = false;
        base.Show (bshow);
    }

    public override void initData(PlayerControl carControl){
        this.setN20((bool)carControl.canUseN2O);
    }

    void setN20(bool flag){
        // Until OnStart has found the sprite, the flag is not stored.
        if(!sprN2O){return;}
        isUseN2o = flag;
    }
    
	public override void updateValue(){
        if (!CRSceneRace.instance.controlPlayer) { return; }
        RaceCarInfo carInfo = CRSceneRace.instance.controlPlayer.mCarInfo;

        labspeed.text = ((int)carInfo.speed).ToString();
        // The gear number is appended to the sprite name. The gear shows red at or above max_gear.
        sprShift.spriteName = "ui_mabiao00_dangtext0" + carInfo.gear;

        if ((int)carInfo.gear >= (int)carInfo.max_gear) {
            sprShift.color = Color.red;
        } else {
            sprShift.color = Color.white;
        }
        
        float Scale;
        // A zero maxRPM gives a scale of 0 instead of dividing by zero. The ratio is then clamped
        // to the range 0 to 1.
        if ((int)carInfo.maxRPM == 0) {
            Scale = 0f;
        } else {
            Scale = (float)((int)carInfo.RPM) / (int)carInfo.maxRPM;
        }
        Scale = Mathf.Max(Scale, 0f);
        Scale = Mathf.Min(Scale, 1f);
        // At half of maxRPM, the target is (-88 - 109) * 0.5 + 109 = 10.5 degrees.
        float TargetA = (maxA - minA) * Scale + minA;
        // Velocity starts at 0 on every call, so each frame's SmoothDampAngle step starts from
        // rest, with smoothing time speed.
        float Velocity = 0f;
        float Angle = Mathf.SmoothDampAngle(Pointer.eulerAngles.z, TargetA, ref Velocity, speed);
        Pointer.eulerAngles = new Vector3(0, 0, Angle);
        if (Angle > 180)
        {
            Angle = Angle - 360;
        }

            int stateNum = (int)carInfo.currGearState;
            // Lights at index stateNum and above get deng01, and lower lights get deng02. For
            // example, stateNum 2 gives deng02 to lights 0 and 1.
            for (int i = 3; i >= stateNum; i--)
            {
                sprLights[i].spriteName = "ui_mabiao00_deng01";
            }
            for(int i = 0; i < stateNum; i++) {
                int stateIndex = i + 1;
                if (stateIndex >= 3)
                { 
                    stateIndex = 3;
                }
                
                sprLights[i].spriteName = "ui_mabiao00_deng02";
                
            }
	    this.N2OPower.value = CRSceneRace.instance.controlPlayer.getPowerValue();
        // The power bar's foreground turns red below 0.2 and is cyan otherwise.
        if(N2OPower.value<0.2){
            this.N2OPower.transform.FindChild("Foreground").GetComponent<UISprite>().color=Color.red;
        }else{
            this.N2OPower.transform.FindChild("Foreground").GetComponent<UISprite>().color=new Color(0,1,1,1);
        }
	}

    public override void showQTE(int qteType){
        // A value of 1 selects the left QTE button. Any other value selects the right one.
        if (qteType == 1) {
            btnQteLeft.gameObject.SetActive(true);
        } else {
            btnQteRight.gameObject.SetActive(true);
        }
    }

    public override void hideQTE(int qteType){
        if (qteType == 1) {
            btnQteLeft.gameObject.SetActive(false);
        } else {
            btnQteRight.gameObject.SetActive(false);
        }
    }

    public override void gameStart()
    {
        base.gameStart();
        btnStart.gameObject.SetActive(false);
        this.btnShiftUp.isEnabled = true;
        this.btnShiftDown.isEnabled = true;
    }

    public override void setDialEnable(bool flag)
    {
        this.btnN2O.isEnabled = flag;
        this.btnShiftUp.isEnabled = flag;
        this.btnShiftDown.isEnabled = flag;
    }

    public override void checkIsN2O()
    {
        Debuger.Log("CRSceneRace.instance.controlPlayer.canUseN2O : " + CRSceneRace.instance.controlPlayer.canUseN2O);
        if ((bool)CRSceneRace.instance.controlPlayer.canUseN2O)
        {
            btnN2O.gameObject.SetActive(true);
        }
        else
        {

            btnN2O.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The base Show calls this, so the N2O button is hidden on every show until checkIsN2O runs.
    /// </summary>
    public override void hideN2o(){
        Debuger.Log("$####################");
        this.btnN2O.gameObject.SetActive(false);
    }
    
    
    public override void startN20(){
        // The tween runs and the sprite changes while N2O is active. endN20 reverses both.
        n2oTween.enabled = true;
        n2o.spriteName = "danqiping_d";
        base.startN20();
    }
    
    public override void endN20(){
        n2oTween.enabled = false;
        n2o.spriteName = "danqiping_x";
        base.endN20();
    }
}
