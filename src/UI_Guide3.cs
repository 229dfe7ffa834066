/*
 * Runs the in-race tutorial as numbered steps, choosing one of two scripts by the current level.
 * Each step pauses the race, shows a tip and a shadow, and points at a dial control through
 * SetModel. It also sets how the tip is dismissed (waitTpye) and which game state moves on to the
 * next step (nextStepCondition). tick first waits for the dismiss input, and HideTip then resumes
 * the race. Later ticks test the condition and either call NextStep or re-show the current step.
 * The highlighted control is published through CRGuideManger.canClickUI and canClickControl.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_Guide3 : CRBaseUI {

	public static UI_Guide3 instance;
	public bool isEnable;
	public int mStep;
	public bool isWait = false;
	
	public int waitTpye = 0;
	public int nextStepCondition;
	public float waitTime;//每步都有时间间隔,是为了防止在nextStepCondition改变时错误点击按钮或QTE消失.时间后才检测是否nextStepCondition条件已完成

	public bool isSkip = false;
	
	private GameObject objShow1;
	private GameObject objShow2;
	private GameObject objShow3;
	private GameObject mTip;
	private GameObject shadow;
	private UILabel labInfo;
	private PlayerControl controlPlay;

	private GameObject objModel;
	private UISprite icoQuan;
	private UISprite icoShouzhi;

	private float passTime;
	private float endTime;///7_1需要多久才消失提示

	public override void OnStart ()
	{
		instance = this;
		objShow1 = mTrans.Find("objShow1").gameObject;
		objShow2 = mTrans.Find("objShow2").gameObject;
		objShow3 = mTrans.Find("objShow3").gameObject;
		mTip = mTrans.Find("tip").gameObject;
		shadow = mTrans.Find("Sprite").gameObject;
		labInfo = mTrans.Find("tip/labInfo").GetComponent<UILabel>();
		objModel = mTrans.Find("objModel").gameObject;
		icoQuan = objShow1.transform.Find("Animation/Sprite").GetComponent<UISprite>();
		icoShouzhi = objShow1.transform.Find("Sprite").GetComponent<UISprite>();
	}


	/// <summary>
	/// 隐藏所有引导提示
	/// </summary>
	public void HideAll(){
		ClearModel();
		NGUITools.SetActive(objShow1,false);
		NGUITools.SetActive(objShow2,false);
		NGUITools.SetActive(objShow3,false);
		NGUITools.SetActive(mTip,false);
		NGUITools.SetActive(shadow,false);
	}

	/// <summary>
	/// 隐藏所有引导提示
	/// </summary>
	public void HideUI(){
		Show(false);
	}

	public void NextStep(){
		ShowStep (mStep + 1);
	}


	public override void Show(bool bshow){
		base.Show(bshow);
		if(bshow){
			// controlPlay is cached here before any step runs, because the steps and tick read the
			// player's QTE and car state through it.
			controlPlay = CRSceneRace.instance.controlPlayer;
			isEnable = true;
			CRGuideManger.canClickUI = "";
			CRGuideManger.canClickControl = "";
			ShowStep(0);
		}else{
			// Closing clears both names, so no highlighted control stays published after the guide
			// is gone.
			CRGuideManger.canClickUI = "";
			CRGuideManger.canClickControl = "";
		}
	}

	/// <summary>
	/// 显示表盘的位置
	/// </summary>
	/// <param name="type">必须进入表盘,类型按特定顺序</param>
	public void SetModel(int type){
		GameObject temp = null;
		temp = UI_carDial6.instance.returnGameObj(type);
		objShow1.SetActive(true);
		if(temp!=null){
			CRSceneRace.instance.uiControl.setDialEnable(true);
			icoQuan.gameObject.SetActive(true);

			// The dial control is cloned under objModel at the same world position. The clone's
			// name becomes the one published control.
			GameObject go=NGUITools.AddChild(objModel,temp);
			go.name=temp.name;
			go.transform.position=temp.transform.position;
			int dep=go.transform.GetComponent<UISprite>().depth;
			// Example: if the clone's sprite depth is 5, the circle goes to 6 and the finger to 7,
			// so both draw over the clone.
			icoQuan.depth=dep+1;
			icoShouzhi.depth=dep+2;
			objShow1.transform.localPosition=go.transform.localPosition;
			CRGuideManger.canClickUI=""+name;
			CRGuideManger.canClickControl=""+go.name;
		}else{
			CRGuideManger.canClickUI="";
			CRGuideManger.canClickControl="";
			CRSceneRace.instance.uiControl.setDialEnable(false);
			icoQuan.gameObject.SetActive(false);

			// With no dial object for this type, the circle is hidden, the dial is disabled and no
			// control is published. The finger is parked at (400, -90).
			objShow1.transform.localPosition = new Vector3(400f,-90f,0);
		}
	}
	public void SetEnable(){
	}
	public void ClearModel(){
		// GetComponentInChildren returns objModel's own Transform. Iterating it walks its direct
		// children, which are the clones left by earlier SetModel calls.
		foreach (Transform tran in objModel.GetComponentInChildren<Transform>()) {
			Destroy(tran.gameObject);
		}
	}
	
	public void ShowStep(int step) {

		// Level 900001 runs the twelve-step ShowStep2 script with real input checks. Level 900002
		// runs the eleven-step ShowStep1 script with isSkip set, so isAnyKeyPress always reports a
		// press. Any other level shows no step.
		if (CRRaceManager.currLevel == 900001) {
			isSkip = false;
			ShowStep2(step);
		} else if (CRRaceManager.currLevel == 900002) {
			isSkip = true;
			ShowStep1(step);
		}
	}

	public void ShowStep1(int step){
		HideAll();
		mStep = step;
		// These defaults hold for any step number with no case. waitTpye -1 makes the next Wait
		// call HideTip at once, and nextStepCondition -1 matches no case in tick, so the guide
		// stops advancing.
		waitTpye = -1;
		isWait = true;

		CRSceneRace.instance.Pause();
		
		nextStepCondition = -1;//完成时的条件
		NGUITools.SetActive(mTip,true);
		NGUITools.SetActive(shadow,true);
		
		switch (mStep) {
		case 0:
			SetModel(1);
			labInfo.text = CRConfigManager.mGuideWords[1];
			waitTpye = 1;
			
			nextStepCondition = 0;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (910002);
			break;
		case 1:
			SetModel(2);
			labInfo.text = CRConfigManager.mGuideWords[2];
			waitTpye = 0;
			
			nextStepCondition = 1;
			break;
		case 2:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			nextStepCondition = 1;
			waitTpye = 2;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (910003);
			break;
		case 3:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			nextStepCondition = 4;
			waitTpye = 2;
			break;
		case 4:
			SetModel(2);
			labInfo.text = CRConfigManager.mGuideWords[4];
			nextStepCondition = 5;
			waitTpye = 0;
			break;
		case 5:
			if(controlPlay.qtePoint.direction == 1){
				SetModel(4);
			}else{
				SetModel(5);
			}
			labInfo.text = CRConfigManager.mGuideWords[6];
			nextStepCondition = 6;
			waitTpye = 1;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (910004);
			break;
		case 6:
			// Steps without a tip call HideTip directly. The race resumes, and tick starts testing
			// the condition without waiting for input.
			nextStepCondition = 1;
			HideTip();
			break;
		case 7:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			nextStepCondition = 5;
			waitTpye = 2;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (910005);
			break;
		case 8:
			if(controlPlay.qtePoint.direction == 1){
				SetModel(4);
			}else{
				SetModel(5);
			}
			labInfo.text = CRConfigManager.mGuideWords[6];
			nextStepCondition = 6;
			waitTpye = 1;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (910006);
			break;
		case 9:
			nextStepCondition = 1;
			HideTip();
			break;
		case 10:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			waitTpye = 2;
			// This is the last step of this script. Condition -1 means tick never moves past it.
			nextStepCondition = -1;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (910007);
			break;
		}
		
		Debuger.Log("mStep="+mStep +" nextStepCondition="+nextStepCondition);
	}


	public void ShowStep2(int step){
		HideAll();
		mStep = step;
		waitTpye = -1;
		isWait = true;
		
		CRSceneRace.instance.Pause();
		
		nextStepCondition = -1;//完成时的条件
		NGUITools.SetActive(mTip,true);
		NGUITools.SetActive(shadow,true);
		
		switch (mStep) {
		case 0:
			SetModel(1);
			labInfo.text = CRConfigManager.mGuideWords[1];
			waitTpye = 1;
			
			nextStepCondition = 0;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920002);
			break;
		case 1:
			SetModel(2);
			labInfo.text = CRConfigManager.mGuideWords[2];
			waitTpye = 0;
			
			nextStepCondition = 1;
			break;
		case 2:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			nextStepCondition = 1;
			waitTpye = 2;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920003);
			break;
		case 3:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			nextStepCondition = 4;
			waitTpye = 2;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920004);
			break;
		case 4:
			SetModel(2);
			labInfo.text = CRConfigManager.mGuideWords[4];
			nextStepCondition = 5;
			waitTpye = 0;
			break;
		case 5:
			if(controlPlay.qtePoint.direction == 1){
				SetModel(4);
			}else{
				SetModel(5);
			}
			labInfo.text = CRConfigManager.mGuideWords[5];
			nextStepCondition = 1;
			waitTpye = 2;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920005);
			break;
		case 6:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			nextStepCondition = 5;
			waitTpye = 2;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920006);
			break;
		case 7:
			if(controlPlay.qtePoint.direction == 1){
				SetModel(4);
			}else{
				SetModel(5);
			}
			labInfo.text = CRConfigManager.mGuideWords[6];
			nextStepCondition = 6;
			waitTpye = 1;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920007);
			break;
		case 8:
			nextStepCondition = 1;
			HideTip();
			break;
		case 9:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			nextStepCondition = 1;
			waitTpye = 2;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920008);
			break;
		case 10:
			SetModel(3);
			labInfo.text = CRConfigManager.mGuideWords[3];
			nextStepCondition = 2;
			waitTpye = 2;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920009);
			break;
		case 11:
			// Step 11 needs input held for endTime seconds. passTime is reset here, so every
			// re-show of this step restarts the count.
			endTime =2f;
			passTime = 0f;
			SetModel(6);
			labInfo.text = CRConfigManager.mGuideWords[7];
			waitTpye = 2;
			nextStepCondition = 7;
			
			NetworkMgr.m_pSend.SEND_CG_GuideRecord (920010);
			break;
		}
		
		Debuger.Log("mStep="+mStep +" nextStepCondition="+nextStepCondition +" gear="+controlPlay.mCar.gear);
	}
	
	/// <summary>
	/// Each call either waits for the current tip to be dismissed or, from 0.2 s after HideTip,
	/// checks nextStepCondition against the player's state.
	/// </summary>
	public void tick(){
		if(isWait){
			Wait();
			return;
		}
		
		if(Time.time - waitTime < 0.2f) return;
		
		controlPlay.mCar.powerOn = true;
		
		switch (nextStepCondition) {
		case 0:
			// Condition 0: isPowerOn is true while RPM is at or below best_RPM. Releasing input
			// re-shows the step, which pauses the race again. The race entering SS_RaceGame moves
			// on.
			if(controlPlay.mCar.RPM>controlPlay.mCar.best_RPM){
				CRSceneRace.instance.uiControl.isPowerOn = false;
			}else{
				CRSceneRace.instance.uiControl.isPowerOn = true;
			}
			
			if(!isAnyKeyPress()) ShowStep(mStep);
			
			if(CRSceneRace.instance.currState == SceneState.SS_RaceGame) NextStep();
			break;
		case 1:
			// Condition 1 waits for a finished QTE with a perfect gear state.
			if(!controlPlay.isQTE && controlPlay.mCarInfo.currGearState == GearState.GS_Perfect)
				NextStep();
			break;
		case 2:
			// Condition 2 moves on at the first check.
			NextStep();
			break;
		case 4:
			if(controlPlay.isQTE_Tip)
				NextStep();
			break;
		case 5:
			if(controlPlay.isQTE)
				NextStep();
			break;
		case 6:
			// Condition 6: for QTE type 2 the player must keep pressing, or the step is re-shown.
			// The step ends once the QTE is over.
			if(controlPlay.qtePoint.type == 2 && !isAnyKeyPress())
				ShowStep(mStep);
			
			if(!controlPlay.isQTE)
				NextStep();
			break;
		case 7:
			// Condition 7, example: with endTime 2, about two seconds of continuous holding are
			// needed. Any release re-shows step 11, which zeroes passTime.
			passTime += Time.deltaTime;
			if(!isAnyKeyPress())
				ShowStep(mStep);
			Debuger.Log("###------->passTime="+passTime);
			if(passTime>=endTime)
				NextStep();
			break;
		}
	}
	
	/// <summary>
	/// 是否按住了任意键
	/// </summary>
	/// <returns></returns>
	bool isAnyKeyPress(){
		// With isSkip set (level 900002) every hold check passes, so steps are never re-shown
		// because input was released.
		if(isSkip)
			return true;
		
		if(Application.isEditor){
			return Input.GetMouseButton(0);
		}else{
			if(Input.touchCount > 0)
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// 等待玩家点击按钮或鼠标
	/// </summary>
	void Wait(){
		bool waitNext = false;
		if(waitTpye == -1){//不需要点击
			waitNext = true;
		}else if(waitTpye == 1){//等待按钮点击
			// Wait types 1 to 4 all wait for the race UI's isOnPress flag.
			waitNext = CRSceneRace.instance.uiControl.isOnPress;
		}else if(waitTpye == 2){
			waitNext = CRSceneRace.instance.uiControl.isOnPress;
		}else if(waitTpye == 3){//等待假表按钮
			waitNext = CRSceneRace.instance.uiControl.isOnPress;
		}else if(waitTpye == 4){
			waitNext = CRSceneRace.instance.uiControl.isOnPress;
		}else{
			if(Input.anyKeyDown){
				waitNext = true;
			}
			
			if(Input.touchCount > 0){
				waitNext = true;
			}
		}
		
		if(waitNext) HideTip();
	}

	/// <summary>
	/// 隐藏提示
	/// </summary>
	public void HideTip(){
		HideAll();
		CRSceneRace.instance.Resume();
		
		isWait = false;
		waitTime = Time.time;
		// isOnPress is cleared so that a press left from this tip is not read by the next step's
		// Wait.
		CRSceneRace.instance.uiControl.isOnPress = false;
	}
}
