/*
 * Replays a recorded race as an AI-driven ghost car. parseInfo must run before StartGame. It
 * splits a '|' string into control data (start speed, timed speed/time/distance segments, one QTE
 * result digit per drift, nitrous windows, optional finish time) and car setup passed to
 * initRaceCar. StartGame seeds the speed and schedules nitrous through Invoke. Each Tick then
 * applies a constant acceleration chosen so the car reaches the next segment's distance at its
 * time. Drift hands movement to the car's own Tick during a QTE and resumes segment tracking
 * afterwards. When the scene has QTE points, segments advance only at the end of a drift.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;

public class GhostControl : AIControl
{				
	private ObscuredFloat startES;

	/// <summary>
	/// Each entry is one digit, 1 to 4 for bad to perfect. Drift reads it by timeIndex, not by
	/// qteIndex.
	/// </summary>
	private List<int> qteResults = new List<int>();//each qte result

	private List<CarControl.N2OSegment> useNo2Time = new List<CarControl.N2OSegment>();

	private List<CarControl.TimeSegment> timeSegments = new List<CarControl.TimeSegment>();

	/// <summary>
	/// Stays -1 unless the control string has a fifth field; getFinishTime returns it unchanged.
	/// </summary>
	private ObscuredFloat endTime = -1f;
	
	private int timeIndex;
	private int N2OUseIndex;
	private int qteIndex = 1;//第几次qte, 从1开始

	private ObscuredFloat tsSpeed = 0;

	private ObscuredFloat tsTime = 0;

	private bool isQTE = false;
	
	private bool isAutoNext = true;  // 是否自动前进timesegment

	public override void Tick ()
	{
		if(mCar && isStartGame)
		{
			control();
			updateCarInfo();

			//update car's movement
			if(isQTE)
			{		
				mCar.Tick();
			}else
			{
				UpdateGhostCarSpeed();					
				
				mCar.AudioAndAnimations();
			}
		}
	}
	
	void control()
	{
		if(isStartGame)
		{
			mCar.powerOn = true;
		}				
	}
	
	public override void StartGame()
	{
		N2OPower = N2OPowerMax;
		base.StartGame();
	
		if(CRSceneAsset.instance.qPoints.Count > 0)
		{
			isAutoNext = false;
		}
		else
		{
			isAutoNext = true;
		}
	
		timeIndex = 0;
		// tsTime is the game time at which the current segment ends; UpdateGhostCarSpeed compares
		// GameTime against it to advance.
		tsTime = timeSegments[timeIndex].time;

		// Divides by 3.6, the same conversion nextTimeSegment applies to recorded segment speeds.
		carSpeed = startES / 3.6f;
			
		countSpeed();

		useN2o();
	}

	public GearState GearTip(int RPM)
	{
		// Grades the distance from best_RPM against max_RPM * shiftWindow. For example, 8000 * 0.5
		// = 4000 gives perfect under 20, excellent under 60, good under 100, well under 140,
		// otherwise bad.
		float idx = Mathf.Abs(RPM - mCar.best_RPM);
		float num = mCar.max_RPM * mCar.shiftWindow;
		if (idx < num * 0.005f)
		{
			return GearState.GS_Perfect;
		}
		else if (idx < num * 0.015f)
		{
			return GearState.GS_Excellent;
		}
		else if (idx < num * 0.025f)
		{
			return GearState.GS_Good;
		}
		else if (idx < num * 0.035f)
		{
			return GearState.GS_Well;
		}
		else
		{
			return GearState.GS_Bad;
		}
	}


	void useN2o()
	{
		foreach(CarControl.N2OSegment temp in useNo2Time)
		{
			// Invoke delays count in seconds from the moment StartGame runs. Each window queues
			// one start call and one end call.
			Invoke("ExecuteUseNo2",temp.startTime);
			Invoke("ExecuteEndNo2",temp.endTime);
		}
	}

	void ExecuteUseNo2()
	{
		StartN2O();
		Debuger.Log("******ExecuteUseNo2="+CRSceneRace.instance.GameTime);
	}

	void ExecuteEndNo2()
	{
		EndN2O();
		Debuger.Log("******ExecuteEndNo2="+CRSceneRace.instance.GameTime);
	}

	bool bbb = true;
	void UpdateGhostCarSpeed()
	{
		// Past EndDistance the speed stops updating; bbb lets the game time be logged only once.
		if (mCarInfo.moveDistance > CRSceneRace.instance.EndDistance) {
			if(bbb)
			{
				Debuger.LogWarning("ai time="+CRSceneRace.instance.GameTime);
			}		
			if (bbb)
				bbb = false;
			return;
		}

		if (isAutoNext && CRSceneRace.instance.GameTime > tsTime) {
			nextTimeSegment();			
		}

		carSpeed += carSpeed_A * Time.deltaTime;
		mCar.SetSpeed(carSpeed / 100);

		mCar.engineSpeed = carSpeed / 3.6f;
		mCar.speed = mCar.engineSpeed;
	}
	
	float carSpeed_A;

	private float carSpeed;

	void countSpeed()
	{
		CarControl.TimeSegment tempTS = timeSegments[timeIndex];
		float t = (float)tempTS.time - CRSceneRace.instance.GameTime;			
		float s = ((float)(tempTS.distance - mCarInfo.moveDistance)) * 100;
		// From s = v*t + a*t²/2, so a = 2(s - v*t)/t². For example, s = 100, t = 2 and carSpeed 30
		// give a = (100 - 60) * 2 / 4 = 20. If the car is ahead of schedule, s - v*t is negative
		// and the car decelerates.
		carSpeed_A = (s-carSpeed* t)*2 /(t*t);
	}
	
	void nextTimeSegment()
	{
		timeIndex++;
		
		if(timeIndex >= timeSegments.Count)
		{
			// After the last segment tsTime never passes again, so the current acceleration simply
			// continues.
			tsTime = float.MaxValue;
		}
		else
		{
			// Entering segment i resets the speed to segment i-1's recorded value, discarding
			// integration drift, before countSpeed plans the next leg.
			carSpeed = (float)timeSegments[timeIndex - 1].speed / 3.6f;
			
			mCar.SetSpeed(carSpeed);
			mCar.engineSpeed = timeSegments[timeIndex - 1].speed;
			mCar.speed = mCar.engineSpeed;
			tsTime = timeSegments[timeIndex].time;

			countSpeed();
		}

	}
	
	public override void QTE(int id)
	{
		qtePoint = CRSceneAsset.instance.getQTEPoint(id);
	}
	
	public override void Drift(bool flag)
	{
		if(flag)
		{
			//get qte result
			if(qteResults.Count > timeIndex)
			{
				setQTEResult(qteResults[timeIndex]);				
			
				float speed = timeSegments[timeIndex].speed;
				mCar.engineSpeed = speed;				
				mCar.speed = mCar.engineSpeed;

				isQTE = true;							
			}					

		}else
		{
			carEndRotation();
			isQTE = false;

			// Ending a drift always consumes one segment, which is how segments advance when
			// isAutoNext is false. The new leg starts from the car's current engineSpeed.
			timeIndex ++;
			
			if(timeIndex >= timeSegments.Count)
			{
				tsTime = float.MaxValue;
			}
			else
			{
				carSpeed = (float)mCar.engineSpeed / 3.6f;
				
				mCar.SetSpeed(carSpeed);
				tsTime = timeSegments[timeIndex].time;
				countSpeed();
			}
			
		}

	}
	
	
	void setQTEResult(int r)
	{
		if(r == 1)
		{
			mCar.qte = qteBad;
		}
		else if(r == 2)
		{
			mCar.qte = qteGood;
		}
		else if(r == 3)
		{
			mCar.qte = qteExcellent;
		}
		else if(r == 4)
		{
			mCar.qte = qtePerfect;
		}
		else
		{
			mCar.qte = qteBad;
		}
		
		// Any result other than 1 calls carRotation, including unknown values that fall back to
		// qteBad.
		if(r != 1)
			carRotation();
	}
	
	public override float getFinishTime()
	{
		return endTime;
	}
	
	public override void parseInfo(string info)
	{
		string[] infos = info.Split('|');
		// If there are fewer than two '|' parts, the whole info string is ignored.
		if(infos.Length < 2)
			return;
		parseRaceControlInfo(infos[0]);
		parseRaceCarInfo(infos[1]);
	}

	void parseRaceCarInfo(string text)
	{
		try {
			string[] texts = text.Split(';');
			InitRaceCarInfo t = new InitRaceCarInfo();
			// Fields sit at fixed positions 0 to 12, and position 3 holds "wheelType,wheelSize". A
			// missing or malformed field throws, is logged, and skips initRaceCar.
			t.carID = uint.Parse(texts[0]);
			t.carColor = texts[1];
			t.carNum = texts[2];
			string[] c = texts[3].Split(',');
			t.carWheelType = int.Parse(c[0]);
			t.carWheelSize = int.Parse(c[1]);
			t.carPaint = uint.Parse(texts[4]);
			t.carSpoiler = int.Parse(texts[5]);
			t.gearID = uint.Parse(texts[6]);
			t.engineID = uint.Parse(texts[7]);
			t.nitrousID = uint.Parse(texts[8]);
			t.topSpeedPoint = int.Parse(texts[9]);
			t.acceleratePoint = int.Parse(texts[10]);
			t.giftPoint = int.Parse(texts[11]);
			t.controlPoint = int.Parse(texts[12]);			
			t.canUseN2o = true;

			Debuger.Log("carID="+t.carID);
			Debuger.Log("carColor="+t.carColor);
			Debuger.Log("carNum="+t.carNum);
			Debuger.Log("carWheelType="+t.carWheelType);
			Debuger.Log("carWheelSize="+t.carWheelSize);
			Debuger.Log("carPaint="+t.carPaint);
			Debuger.Log("carSpoiler="+t.carSpoiler);
			Debuger.Log("gearID="+t.gearID);
			Debuger.Log("engineID="+t.engineID);
			Debuger.Log("nitrousID="+t.nitrousID);
			Debuger.Log("topSpeedPoint="+t.topSpeedPoint);
			Debuger.Log("acceleratePoint="+t.acceleratePoint);
			Debuger.Log("giftPoint="+t.giftPoint);
			Debuger.Log("controlPoint="+t.controlPoint);


			initRaceCar(t);
		} catch (System.Exception ex) {
			Debuger.LogError ("----" + ex.Message);
		}
	}

	void parseRaceControlInfo (string text)
	{
		try {
			string[] texts = text.Split (';');
			// Layout is "startSpeed;segments;qteDigits;n2oWindows[;endTime]". Segments are
			// comma-separated "speed-time-distance" and windows are "start-end". Invariant culture
			// makes '.' the decimal separator. A failure partway keeps whatever was already added
			// to the lists.
			startES = float.Parse(texts[0], CultureInfo.InvariantCulture);
			Debuger.Log("startSpeed="+startES);
			if (!string.IsNullOrEmpty (texts [1])) {
				string[] a = texts [1].Split (',');
				foreach (string temp in a) {
					string[] ss = temp.Split ('-');
					CarControl.TimeSegment ts = new CarControl.TimeSegment ();
					ts.speed = float.Parse (ss [0], CultureInfo.InvariantCulture);
					ts.time = float.Parse (ss [1], CultureInfo.InvariantCulture);
					ts.distance = float.Parse (ss [2], CultureInfo.InvariantCulture);
					timeSegments.Add (ts);

					Debuger.Log("TimeSegment====="+"speed="+ts.speed+" time="+ts.time + " distance="+ts.distance);
				}
			}
			if (!string.IsNullOrEmpty (texts [2])) {
				string t = texts [2];
				for (int i = 0; i < t.Length; i ++) {
					// Each character is its own result, so "243" adds 2, 4 and 3.
					qteResults.Add (int.Parse (t.Substring (i, 1)));
					Debuger.Log("qteResults="+t.Substring(i,1));
				}
			}
			if (!string.IsNullOrEmpty (texts [3])) {
				string[] b = texts [3].Split (',');
				foreach (string temp in b) {
					string[] s = temp.Split('-');
					CarControl.N2OSegment n2o = new CarControl.N2OSegment();
					n2o.startTime = float.Parse(s[0], CultureInfo.InvariantCulture);
					n2o.endTime = float.Parse(s[1], CultureInfo.InvariantCulture);
					useNo2Time.Add(n2o);

					Debuger.Log("N2OSegment===="+"startTime="+n2o.startTime+" endTime="+n2o.endTime);
				}
			}
			if(texts.Length > 4)
			{
				// The finish time replaces the last segment's time. That segment is read, changed
				// and stored back into the list.
				endTime = float.Parse(texts[4], CultureInfo.InvariantCulture);				
				int tempIndex = timeSegments.Count - 1;
				CarControl.TimeSegment tempTimeSeg = timeSegments[tempIndex];
				tempTimeSeg.time = endTime;
				timeSegments[tempIndex] = tempTimeSeg;
			}
			Debuger.Log("endTime="+endTime);
		} catch (System.Exception ex) {
			Debuger.LogError ("----" + ex.Message);
		}
	}
	
}
