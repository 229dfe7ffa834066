/*
 * Base controller that owns one CarRun and runs a race for it: initRaceCar stores the settings,
 * loadRaceCar downloads and configures the model in a coroutine, SetControlCar attaches it, and
 * StartGame sets it moving. Subclasses override the empty virtual hooks and call the protected
 * helpers to refresh mCarInfo, to fill and drain the nitro gauge held in N2OPower, and to turn the
 * car and camera at QTE points.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
public class CarControl : MonoBehaviour
{
	
	public struct TimeSegment
	{
		public ObscuredFloat speed;
		public ObscuredFloat time;
		public ObscuredFloat distance;
	};
	
	public struct N2OSegment
	{
		public ObscuredFloat startTime;
		public ObscuredFloat endTime;
	}
	protected ObscuredBool isStartGame;
	
	public ObscuredBool autoShift = false;
	///// The reactive.
	public ObscuredFloat reactive = 0;
 	public ObscuredUInt carDial ; ///< 当前车的风格
	
	/// <summary>
	/// The car info.
	/// </summary>
	public RaceCarInfo mCarInfo = new RaceCarInfo();
	public CarRun mCar;
		
	//加速相关
	public ObscuredBool canUseN2O=true;
	protected ObscuredFloat N2OPower = 0; ///< 当前power数值
	protected ObscuredFloat N2OPowerMax=35; ///< 当前power值上限
	protected ObscuredBool isAddN2O = false; ///< 是否增加氮气
	ObscuredBool idNitrous = false; ///< 加速
	ObscuredFloat N2OAdd=1; ///< 增加power速度
	ObscuredFloat N2ODec=10; ///< 减小power速度
	ObscuredFloat N2OShiftAdd = 1; ///<N2OPower = N2OPower + (增加或减小常量)*(N2OShiftAdd) qte触发增加的倍率
	public ObscuredUInt N2oNum;///<当前赛道能使用的N2O个数
	ObscuredFloat N2oPowerTemp; ///< 显示power时用的临时值
	
	//qte
	protected ObscuredFloat qtePerfect = 1.05f;
	protected ObscuredFloat qteExcellent = 1.0f;
	protected ObscuredFloat qteGood = 0.95f;
	protected ObscuredFloat qteBad = 0.9f;
	protected ObscuredFloat angleTime = 2; ///< 改变车方向时间
	protected ObscuredFloat angleEndTime = 2.5f; ///< 改变车回正时间
	public QtePoint qtePoint;
	
	public bool isLoadCarOK = false; ///<标志着车模加载完成
	public float loadCarPro; ///<车模加载进度
	
	InitRaceCarInfo mInitCarInfo;
	
	protected virtual void AutoShift()
	{
	}
	
	public virtual void QTE(int id)
	{
		
	}
	
	public virtual void QTE_Tip(int id)
	{
		
	}

	public virtual void SetCamera(string cName)
	{
		
	}
	
		
	public virtual void SetCameraEffect(bool flag)
	{
		
	}
	
	public virtual void Drift(bool flag)
	{
	}
	
	/// <summary>
	/// Parents the car at this object's origin, links it back to this controller and copies its
	/// fixed limits into mCarInfo; a null car changes nothing.
	/// </summary>
	public void SetControlCar(CarRun car)
	{
		if(car != null)
		{
			car.transform.parent = transform;
			car.transform.localPosition = Vector3.zero;
			car.myControl = this;
			mCar = car;
			
			mCarInfo.carID = car.carID;
			mCarInfo.maxRPM = car.max_RPM;
			mCarInfo.max_gear = car.maxGear;
		}
		
	}
	
	public virtual void StartGame()
	{
		// This flag gates updateN2OPower, so before StartGame the gauge neither fills nor drains.
		isStartGame=true;
		if(mCar)
		{
			mCar.carStart();
			mCar.animation.Play();
			mCar.GearUp();
		}
	}
	
	public virtual void EndGame()
	{
	}
	public virtual void Tick()
	{
	}
	public void stop()
	{
		if(mCar)
		{	
			mCar.stopMove();
		}
	}
	
	protected void updateCarInfo()
	{
		mCarInfo.speed = mCar.speed;
		mCarInfo.gear = mCar.gear;
		mCarInfo.RPM = mCar.RPM;
		mCarInfo.currGearState = GearTip();
		
		float mvDis = mCar.GetDistance();
		// A zero reading leaves the previous distance in place.
		if(mvDis != 0){
			mCarInfo.moveDistance = (ObscuredFloat)mvDis;
		}
		
	}
	
	public virtual float getFinishTime()
	{
		return 99f;
	}
	
	public GearState GearTip()
	{

		return mCar.GearTip();
		
	}
	
	protected void carRotation()
	{
		if(qtePoint == null)
			return;
		
		if(qtePoint.direction == 1)
		{
			mCar.setAngle(-qtePoint.angle,angleTime,iTween.EaseType.easeInOutSine);
			// The camera moves sideways by the tangent of half the turn angle times its 7-unit
			// distance behind the car; for a 90 degree turn, tan(45°)·7 = 7, which gives (-7, 2.6,
			// -7) when direction is 1.
			float val = Mathf.Tan(qtePoint.angle/2 * Mathf.Deg2Rad) * 7;
			 mCar.moveCam(new Vector3(-val, 2.6f,-7), angleTime);
		}
		else
		{
			mCar.setAngle(qtePoint.angle,angleTime,iTween.EaseType.easeInOutSine);
			float val = Mathf.Tan(qtePoint.angle/2 * Mathf.Deg2Rad) * 7;
			mCar.moveCam(new Vector3(val, 2.6f, -7), angleTime);
			
		}
	}
	
	protected void carEndRotation()
	{
		// Eases the car back to straight and returns the camera over angleEndTime.
		mCar.setAngle(0,angleEndTime,iTween.EaseType.easeInOutBack);
		mCar.moveCam(angleEndTime);
	}
	
    /** 加注N2O
	 * @return 是否成功.
	 */
	public bool fillUpN2o()
	{
		// Uses one stored charge and refills the gauge to its maximum; N2oNum is unsigned, so the
		// second check stops it at zero.
		if(!canUseN2O)return false;
		if (N2oNum <= 0)return false;
		N2oNum--;
		mCarInfo.useNO2++;
		N2OPower = N2OPowerMax;
		return true;
	}
	
	
	protected void updateN2OPower()
	{
		
		if(isStartGame && canUseN2O)
		{
			// While boosting, the gauge drains at 10 per second by default, and the boost ends
			// once it drops below zero.
			if(idNitrous)
			{
				N2OPower = N2OPower - Time.deltaTime*N2ODec;
				if(N2OPower < 0)
				{
					N2OPower=0;
					EndN2O();
				}
				
			}
			else
			{
				// With isAddN2O set, the gauge fills at twice N2OAdd because the unconditional add
				// below still runs; the result is capped at N2OPowerMax.
				if(isAddN2O)
				{
					N2OPower = N2OPower + Time.deltaTime * N2OAdd;
				}
				N2OPower = N2OPower + Time.deltaTime * N2OAdd;
				if(N2OPower > N2OPowerMax)
					N2OPower = N2OPowerMax;
			}
			
		}
		//显示
		float velocity=0;
		// Only the displayed value is smoothed, and velocity restarts at zero on each call.
		N2oPowerTemp = Mathf.SmoothDamp(N2oPowerTemp,N2OPower, ref velocity, 0.1f);
		
	}
	
	/** 根据档位改变量N2o
	 * @param s 当前档位.
	 */
	protected void addN2oPower(GearState s)
	{
		if(!canUseN2O)return;
		float k=0;
		// Maps the shift grade to a gauge gain: with the defaults a Perfect shift adds 4 and a Bad
		// shift adds nothing, and the total is capped at N2OPowerMax.
		switch(s)
		{
		case GearState.GS_Perfect:
			k=4;
			break;
		case GearState.GS_Excellent:
			k=3;
			break;
		case GearState.GS_Good:
			k=2;
			break;
		case GearState.GS_Well:
			k=2;
			break;
		case GearState.GS_Bad:
			k=0;
			break;
		}
		N2OPower = N2OPower + k*N2OShiftAdd;
		if(N2OPower > N2OPowerMax)
			N2OPower = N2OPowerMax;
	}
	
	/** 减小N2O
	 */
	protected void decN2oPower() {
		if(!canUseN2O)return;
		// Each call removes 4 times N2OShiftAdd, floored at zero.
		float k=4;
		N2OPower = N2OPower - k*N2OShiftAdd;
		if(N2OPower < 0)
			N2OPower = 0;
	}
	
	/** 开始用N2O加速
	 * @return 是否能加速.
	 */
	protected bool StartN2O() {
		if(!canUseN2O)return false;
		// A boost needs at least a fifth of the gauge (7 of the default 35) and also requires
		// CarRun.Nitrous to accept it.
		float powerScale = N2OPower/N2OPowerMax;
		if(powerScale < 0.2f){
			return false;
		}
		if(mCar.Nitrous()){
			idNitrous=true;
			return true;
		}
		return false;
		
	}
	
	/** 暂停N2O.
	 */
	protected virtual void EndN2O()
	{
		idNitrous = false;
		mCar.EndNitrous();
	}
	
	public float getPowerValue()
	{
		// Returns the smoothed gauge as a fraction from 0 to 1 for display.
		return N2oPowerTemp / N2OPowerMax;
	}
	
	
	/// <summary>
	/// Inits the race car.
	/// </summary>
	/// <param name='info'>
	/// Info.
	/// </param>
	public void initRaceCar(InitRaceCarInfo info)
	{
		mInitCarInfo = info;
	}
	
	public void loadRaceCar()
	{
		// Does nothing unless initRaceCar has supplied settings.
		if(mInitCarInfo != null)
			StartCoroutine(loadRaceCar(mInitCarInfo));
	}
	
	IEnumerator loadRaceCar(InitRaceCarInfo info)
	{
		loadCarPro = 0;
		// carID selects the model name from the car config table.
		string name = CRConfigManager.cfg_Cars[(uint)info.carID].car_model;
		
		WWWElement element = CRDownLoadManager.GetWWWAsset(name,DownLoadType.DT_Car);
		// Polls once per frame, exposing download progress through loadCarPro until the asset is
		// ready.
		while (!element.IsLoaded) {
			loadCarPro = element.DownLoadProgress;
			yield return 0;
		}
		loadCarPro = 1;
		
		GameObject car = (GameObject)element.GetAsset();
		CarRun newCar = car.AddComponent<CarRun>();
		newCar.carID = info.carID;
		
		// Appearance is applied first, then the four stat points, then InitCarData, then the gear,
		// engine and nitrous parts, and only after all that is the car attached to this
		// controller.
		initCar(newCar,info);
		
		newCar.acceleratePoint 	= info.acceleratePoint;
		newCar.topSpeedPoint 	= info.topSpeedPoint;
		newCar.giftPoint 		= info.giftPoint;
		newCar.controlPoint 	= info.controlPoint;
		
		newCar.InitCarData();
		
		newCar.initGear(info.gearID);
		newCar.initEngine(info.engineID);
		newCar.initN2o(info.nitrousID);
		
		SetControlCar(newCar);
		
		canUseN2O 	= info.canUseN2o;
		carDial 	= info.carDial;
		N2oNum		= info.N2oNum;
		yield return 0;
		// isLoadCarOK becomes true one frame after setup, and the download entry is released three
		// frames later.
		isLoadCarOK = true;
		yield return 0;
		yield return 0;
		yield return 0;

		CRDownLoadManager.RemoveWWWAsset(element);
	}
	
	/// <summary>
	/// Applies the cosmetic settings from info to the car; a missing car is ignored.
	/// </summary>
	void initCar(CarRun  car, InitRaceCarInfo info)
	{
		if (!car)
		{
			return;
		}
			
		//改变车属性
		car.carID = info.carID;
		car.setColor(info.carColor);
			
		//车牌
		car.setLicenseplate(info.carNum);
			
		//车轮
		car.changeCarWheels((int)info.carWheelType, (int)info.carWheelSize);
		
		//改变样式
		car.setPaint(info.carPaint);
		
		//设置尾翼
		car.setSpoiler((int)info.carSpoiler);
	}
	
	
}
