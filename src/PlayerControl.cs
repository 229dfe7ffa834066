/*
 * Turns player input and race-scene callbacks into car control, and records the run as a text
 * summary. StartGame must run before the first Tick, because it captures the starting engine
 * speed, the first gear state and the distance checkpoints. Each Tick sets power, applies gear and
 * N2O input, advances QTE progress and logs checkpoints before the car itself steps. QTE, QTE_Tip
 * and Drift share qtePoint, qteResult and the distance anchors, so QTE must set qtePoint before
 * Drift or enableQTE read it. Results collect in lists that getRaceInfo joins into one delimited
 * string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerControl : CarControl {


	//qte
	public ObscuredFloat qteTime;
	/// <summary>
	/// For a type-2 QTE this first holds the distance where the good window opened, and is then
	/// overwritten with that window's length as a fraction of qteTime; 0 means the window never
	/// opened.
	/// </summary>
	private ObscuredFloat qteGoodTime;
	private float startES;
	/// <summary>
	/// 0 means the current QTE is not rated yet; 1 to 4 is the grade, where 4 is perfect.
	/// </summary>
	private ObscuredInt qteResult;
	private ObscuredBool isDrift;

	//state
	public ObscuredBool isQTE = false;
	public ObscuredBool isQTE_Tip = false;
	private ObscuredBool isEndGame = false;
	private int qteType = 1;
	private ObscuredBool isGetInput = true;

	//result
	private List<string> qteResults = new List<string> ();	
	/// <summary>
	/// N2O uses of at least two seconds, in game time; addN2OSegment keeps the count bounded.
	/// </summary>
	private List<N2OSegment> useNo2Time = new List<N2OSegment> ();
	private List<TimeSegment> timeSegments = new List<TimeSegment> ();

	/// <summary>
	/// Distances at each tenth of the track; filled only when the scene has no QTE points.
	/// </summary>
	private List<ObscuredFloat> timePoints = new List<ObscuredFloat> ();
	private ObscuredInt timePointIndex = 0;

	/// <summary>
	/// Game time when the current N2O burn began; -1 until the first one starts.
	/// </summary>
	private ObscuredFloat CurUseNo2Time = -1;
	private ObscuredInt maxNo2Num = 5;

	//production add
	//qte时候的距离锚点
	private ObscuredFloat startAniTime = 0;
	/// <summary>
	/// Index 0 is the gear state at the start line; later entries come only from successful
	/// gear-ups.
	/// </summary>
	private List<GearState> control_gearUp = new List<GearState> ();
	private ObscuredInt qte_Perfects = 0;


	/// <summary>
	/// Input is applied before mCar.Tick, so a shift or N2O press takes effect in the same frame's
	/// step.
	/// </summary>
	public override void Tick(){
		if (mCar == null) {
			return;
		}

		//control
		control ();
		mCar.Tick ();
		updateN2OPower ();
		updateCarInfo ();
	}

	public override void StartGame(){
		base.StartGame ();

		this.startES = mCar.engineSpeed;

		this.control_gearUp.Add(this.mCarInfo.currGearState);
		if(this.mCarInfo.currGearState == GearState.GS_Perfect)
		{
			UI_carRaceTip.instance.showStartTip();
		}

		createTimePoints ();
	}

	public override void EndGame(){
		TimeSegment ts = new TimeSegment ();
		ts.speed = mCar.engineSpeed;
		ts.time = CRSceneRace.instance.GameTime;
		ts.distance = CRSceneRace.instance.EndDistance;
		timeSegments.Add (ts);
		isEndGame = true;
	}

	/// <summary>
	/// Before the start, power follows isStartPowerOn so the engine can be revved on the line.
	/// Shifts and N2O are read only while isGetInput is set, and Drift clears that flag while a
	/// drift lasts.
	/// </summary>
	private void control(){
		if(isStartGame)
		{
			mCar.powerOn = true;
		}
		else
		{
			if(this.isStartPowerOn())
				mCar.powerOn = true;
			else
				mCar.powerOn = false;
		}


		if(isStartGame)
		{
			if(isGetInput)
			{
				if (isGearUp ()) {
					ExecuteGearUp ();
				}

				if (isGearDown ()) {
					ExecuteGearDown();
				}

				// Because of the else-if, a press and a release in the same frame only start N2O.
				if (isUseNo2 ()) {
					ExecuteUseNo2();
				} else if (isEndNo2 ()) {
					ExecuteEndNo2();
				}
			}

			//qte
			updateQTE();

			//time record
			timeSegmentRecord();
		}
	}

	#region default
	protected override void AutoShift(){
	}

	public override void  SetCamera(string cName){
	}

	public override void  SetCameraEffect(bool flag){
		CRSceneRace.instance.sceneCamera.setEffect (flag);
	}

	public void setGetInput(bool flag)
	{
		this.isGetInput = flag;
	}

	public void ExecuteUseNo2(){
		if (canUseN2O) {
			if (StartN2O ()) {
				SetCameraEffect(true);
				// The start time is stored only when StartN2O succeeds, so EndN2O pairs it with a
				// real burn.
				CurUseNo2Time = CRSceneRace.instance.GameTime;
			}
		}
	}

	public void ExecuteEndNo2(){
		if (mCar.isNitrous) {
			EndN2O ();
		}
	}
	//N2O结束使用时候执行
	protected override void EndN2O(){
		base.EndN2O ();
		SetCameraEffect (false);
		addN2OSegment(CurUseNo2Time,CRSceneRace.instance.GameTime);
	}

	public void ExecuteGearUp()
	{
		// A failed gear-up records nothing and adds no N2O power.
		if (mCar.GearUp ()) {
			this.control_gearUp.Add(this.mCarInfo.currGearState);
			this.addN2oPower(this.mCarInfo.currGearState);
			CRSceneRace.instance.uiControl.showGearUpTip(this.mCarInfo.currGearState);
			Debuger.Log ("Player Car GearUp:" + mCar.gear + " State:" + this.mCarInfo.currGearState);
		}
	}

	public void ExecuteGearDown()
	{
		mCar.GearDown ();
		this.decN2oPower();
		Debuger.Log ("Player Car GearDown:" + mCar.gear);
	}
		
	/// <summary>
	/// Outside the editor these key checks return false, so shifts and N2O happen only through the
	/// public Execute methods.
	/// </summary>
	private bool isGearUp()
	{
		if (Application.isEditor) {
			return Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W);
		}
		return false;
	}

	private bool isGearDown(){
		if (Application.isEditor) {
			return Input.GetKeyDown (KeyCode.DownArrow) || Input.GetKeyDown (KeyCode.S);
		}
		
		return false;
	}

	private bool isUseNo2(){
		if (Application.isEditor) {
			return Input.GetKeyDown (KeyCode.Space);
		}
		return false;
	}

	private bool isEndNo2(){

		if (Application.isEditor) {
			return Input.GetKeyUp (KeyCode.Space);
		}
		return false;
	}

	private bool isStartPowerOn()
	{
		if(this.isStartGame){return true;}
		if (Application.isEditor) {
			// In the editor, holding Space or pressing Up or W also revs the engine before the
			// start.
			return CRSceneRace.instance.uiControl.isPowerOn || Input.GetKey (KeyCode.Space) || Input.GetKeyDown (KeyCode.UpArrow) || Input.GetKeyDown (KeyCode.W);
		}
		return CRSceneRace.instance.uiControl.isPowerOn;
	}
	#endregion

	#region  qte
	/// <summary>
	/// Has an effect only while a QTE is active and unrated. Type 1 grades by the distance covered
	/// since the QTE began, divided by qteTime. For example, 12 of 20 gives t = 0.6, which is grade
	/// 2. Any grade adds perfect-level N2O power. Type 2 instead starts the rotation and the N2O
	/// gain, and stores the distance where its good window opens.
	/// </summary>
	public void enableQTE()
	{
		if (!isQTE ) {
			return ;
		}

		if ((int)qteResult != 0) {
			return;
		}
		if(qtePoint.type == 1)
		{
			float t = (mCar.GetDistance () - startAniTime) / qteTime;
			
			setQTEResult(t);
			this.addN2oPower(GearState.GS_Perfect);
			CRSceneRace.instance.uiControl.showQTETime(1f);
			CRSceneRace.instance.uiControl.hideQTE(qtePoint.direction);
		}
		else if(qtePoint.type == 2)
		{
			this.carRotation();
			this.isAddN2O = true;
			this.setQteEffect(4);
			//开始做出好的评价
			qteGoodTime = mCar.GetDistance();
		}
	}

	/// <summary>
	/// Closes the type-2 window. Its held distance over qteTime becomes the grade; nothing happens
	/// if the window never opened.
	/// </summary>
	public void disenableQTE()
	{
		if (!isQTE ) {
			return ;
		}
		
		if(qtePoint.type == 2 && (int)qteResult == 0)
		{
			if(qteGoodTime == 0)
			{
				return ;
			}
			
			qteGoodTime = (mCar.GetDistance() - qteGoodTime)/qteTime;
			
			setQTEResult(qteGoodTime);
			this.carEndRotation();
			this.isAddN2O = false;
			CRSceneRace.instance.uiControl.hideQTE(qtePoint.direction);
		}
	}

	/// <summary>
	/// Resets the QTE state and anchors progress at the current distance.
	/// </summary>
	public override void  QTE(int id){

		if (isEndGame) {
			return;
		}

		qtePoint = CRSceneAsset.instance.getQTEPoint (id);
	
		qteTime = qtePoint.time;
		startAniTime = mCar.GetDistance ();
		isQTE = true;
		qteResult = 0;

		this.isDrift = false;

		qteGoodTime = 0;

		CRSceneRace.instance.uiControl.showQTE (qtePoint.direction);
	}

	/// <summary>
	/// Shows the warning only; it also replaces qtePoint.
	/// </summary>
	public override void  QTE_Tip(int id){
		if (isEndGame) {
			return;
		}

		isQTE_Tip = true;
		qtePoint = CRSceneAsset.instance.getQTEPoint (id);

		CRSceneRace.instance.uiControl.showQTETip(qtePoint.direction,qtePoint.type);
	}

	/// <summary>
	/// Type 1 shows progress until it is rated, and type 2 only while the car is drifting.
	/// </summary>
	private void  updateQTE(){
		if (!isQTE) {
			return;
		}
		
		if (isEndGame) {
			return;
		}

		if (qtePoint.type == 1) {
			if((int)qteResult == 0)
			{
				float t = (mCar.GetDistance () - startAniTime) / qteTime;
				CRSceneRace.instance.uiControl.showQTETime(t);
			}
		} else if (qtePoint.type == 2) {
			if(mCar.isDrift)
			{
				float t = (mCar.GetDistance () - startAniTime) / qteTime;
				CRSceneRace.instance.uiControl.showQTETime(t);
			}
		}
	}

	/// <summary>
	/// Drift start: an unrated type-1 QTE gets t = 1, which is grade 1 (bad). Type 2 re-anchors
	/// progress at the drift start. Any running N2O ends, a time segment is logged, and input and
	/// the dial turn off. Drift end: an unrated type-2 QTE whose window never opened is graded from
	/// t = 0, which is grade 1. The grade is then appended to qteResults.
	/// </summary>
	public override void  Drift(bool flag){
		if (isEndGame) {
			return;
		}

		if (flag) {
			if (qtePoint.type == 1) {
				if ((int)qteResult == 0) {
					setQTEResult (1);
				} else {
					carRotation ();
				}
				CRSceneRace.instance.uiControl.hideQTE(qtePoint.direction);
			} else if (qtePoint.type == 2) {
				startAniTime = mCar.GetDistance ();

				if ((int)qteResult == 0) {
					setQteEffect (1);
				} else {
					carRotation ();
				}
			}
			ExecuteEndNo2 ();

			isQTE_Tip = false;

			this.addTimeSegment ();
		} else {

			carEndRotation();
			this.isAddN2O = false;
			isQTE = false;

			CRSceneRace.instance.uiControl.endQTE ();
			CRSceneRace.instance.uiControl.hideQTETip ();

			if (qtePoint.type == 2 && (int)qteResult == 0) {
				if(qteGoodTime != 0)
				{
					qteGoodTime = (mCar.GetDistance() - qteGoodTime)/qteTime;
				}
				setQTEResult(qteGoodTime);
			}


			qteResults.Add(qteResult.ToString());
		}
		CRSceneRace.instance.uiControl.setDialEnable(!flag);
		this.isGetInput = !flag;
	}

	/// <summary>
	/// The scales run in opposite directions. For type 1 a smaller t is better: 0.25 or less is 4.
	/// For type 2 a larger t is better: 0.9 gives 3, and above 0.95 gives 4. Each grade 4 adds to
	/// the perfect count.
	/// </summary>
	private void setQTEResult(float t){
		if (qtePoint.type == 1) {
			if (t > 0.75) {
				qteResult = 1;
			} else if (t > 0.5) {
				qteResult = 2;
			} else if (t > 0.25f) {
				qteResult = 3;
			} else {
				qteResult = 4;
			}
		} else {
			if(t > 0.95)
			{
				qteResult = 4;
			}else if(t > 0.85f){
				qteResult = 3;
			}else if(t > 0.7f){
				qteResult = 2;
			}else{
				qteResult = 1;
			}
		}

		setQteEffect(qteResult);
		CRSceneRace.instance.uiControl.showQTEResult ((int)qteResult);
		if((int)qteResult == 4)
		{
			this.qte_Perfects ++;
		}
	}

	/// <summary>
	/// Values outside 1 to 4, such as 0, leave mCar.qte unchanged.
	/// </summary>
	private void setQteEffect(int r){
		if (r == 1) {
			mCar.qte=qteBad;
		} else if (r == 2) {
			mCar.qte=qteGood;
		} else if (r == 3) {
			mCar.qte=qteExcellent;
		} else if (r == 4) {
			mCar.qte=qtePerfect;
		}
	}
	#endregion


	#region  record info
	//create time points
	private void createTimePoints(){
		if (CRSceneAsset.instance.qPoints.Count > 0) {
			return;
		}

		// Nine checkpoints at 10% to 90%; an EndDistance of 1000 gives 100, 200, and so on up to
		// 900.
		float d = CRSceneRace.instance.EndDistance;
		float td = d / 10;
		for (int i=1; i<10;i++) {
			timePoints.Add(i * td);
		}
	}

	/// <summary>
	/// At most one checkpoint is logged per frame, even if the car passed several.
	/// </summary>
	private void timeSegmentRecord(){
		if ((int)timePointIndex >= timePoints.Count) {
			return;
		}

		if (mCar.GetDistance () < timePoints [timePointIndex]) {
			return;
		} else {
			addTimeSegment ();

			timePointIndex ++;
		}
	}

	private void addTimeSegment(){
		TimeSegment ts = new TimeSegment ();
		ts.speed = mCar.speed;
		ts.time = CRSceneRace.instance.GameTime;
		ts.distance = mCar.GetDistance ();

		timeSegments.Add (ts);
	}

	//add n2o segment
	private void addN2OSegment(float start,float end){
		// The check is > rather than >=, so with maxNo2Num 5 up to six segments are kept.
		if (useNo2Time.Count > maxNo2Num) {
			return;
		}

		float lt = end - start;
		// Burns shorter than two seconds are dropped.
		if (lt < 2) {
			return;
		}

		N2OSegment n2o = new N2OSegment ();
		n2o.startTime = start;
		n2o.endTime = end;

		useNo2Time.Add (n2o);
	}

	public string getRaceControlInfo(){
		string content = string.Empty;

		bool fs = false;
		//[firstSpeed];[speedT1-timeT1-distanceT1,speedT2-timeT2-distanceT2,...];[qte results];[n2o1Start-n2o1End,n2o2Start-n2o2End];[gameTime]

		content = startES.ToString("f0") + ";";
		// Each segment ends with a comma; the fs flag trims the last one only if something was
		// written.
		for (int i=0,c = timeSegments.Count; i<c; i++) {
			TimeSegment ts = timeSegments[i];
			content += ts.speed.ToString("f0")
				+ "-"
				+ ts.time.ToString("f0")
				+ "-"
				+ ts.distance.ToString("f1", CultureInfo.InvariantCulture) + ",";
			fs = true;
		}
		if (fs) {content = content.Substring(0,content.Length -1);}
		content += ";"; fs = false;
		
		// Each result is one digit with no separator, so "314" means three QTEs.
		content += string.Join("", this.qteResults.ToArray());
		content += ";";
		
		foreach (N2OSegment n in useNo2Time) {
			content += n.startTime.ToString("f0")
				+ "-"
				+ n.endTime.ToString("f0") + ",";
			fs = true;
		}
		if (fs) {content = content.Substring(0,content.Length -1);}
		content += ";"; fs = false;
		
		// Distances and the final game time use the invariant culture; the other numbers use the
		// current culture.
		content += CRSceneRace.instance.GameTime.ToString("f2", CultureInfo.InvariantCulture);
		return content;
	}

	public string getRaceInfo(){
		// Control data and car data are split by '|'.
		return getRaceControlInfo() + "|" + getRaceCarInfo();
	}

	/// <summary>
	/// Returns a perfect start as 0 or 1, then perfect gear-ups after the start capped at 10, then
	/// perfect QTEs. For example, [Perfect, Good, Perfect, Perfect] gives 1 and 2.
	/// </summary>
	public List<int> getRaceGearState()
	{
		List<int> l = new List<int> (3);
		l.Add (0);l.Add (0);l.Add (0);
		l [2] = this.qte_Perfects;
		if (this.control_gearUp.Count < 1) {
			return l;
		}
		GearState sp = GearState.GS_Perfect; //完美换挡
		
		int fi = this.control_gearUp [0] == sp ? 1 : 0;
		int otherIndex = 0;
		
		for(int i= 1;i < this.control_gearUp.Count;i++)
		{
			if(this.control_gearUp[i] == sp)
			{
				otherIndex += 1;
			}
		}
		
		otherIndex = Mathf.Min(10,otherIndex);
		
		l[0] = fi;
		l[1] = otherIndex;
		return l;
	}

	//获取车辆基础信息
	private string getRaceCarInfo(){
		// Fields are split by ';', with wheel type and size joined by ','. The four points are
		// cast to int, which truncates them.
		string content = string.Empty;

		content = mCar.carID + ";";
		content += mCar.carColor + ";";
		content += mCar.carNum + ";";
		content += mCar.carWheelType + "," + mCar.carWheelSize + ";";
		content += mCar.carPaint + ";";
		content += mCar.carSpoiler + ";";
		content += mCar.gearID + ";";
		content += mCar.engineID + ";";
		content += mCar.n2oID + ";";
		content += (int)mCar.topSpeedPoint + ";";
		content += (int)mCar.acceleratePoint + ";";
		content += (int)mCar.giftPoint + ";";
		content += (int)mCar.controlPoint;

		return content;
	}
	#endregion

}
