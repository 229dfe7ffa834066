/*
 * Sets up and drives the garage scene on top of CRSceneBase. SceneInit finds or creates the camera
 * controller and the car pivots, sets up the lights, shows the player's current car, enters garage
 * state and starts the cubemap download. Startup waits until the car is shown and the cubemap is
 * set, unless Curcar is 0. It then loads four UI panels in order, restores the UI stack, starts a
 * guide step for the player's GuideState and flags the UI as ready. After that, each Update
 * handles Escape and PublicMoveControl applies decaying speeds, which the public input methods
 * build up. In garage state the speeds orbit the camera; in new-car state they turn the car pivot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using anysdk;

public class CRSceneGarage : CRSceneBase
{	
	/// <summary>
	/// Set in Awake, which logs an error if one already exists, and cleared in SceneDestroy.
	/// </summary>
	public static CRSceneGarage instance;
	
	public CRMainCamera sceneCamera;

	/// <summary>
	/// Static orbit target. `!pGarageLTP` uses Unity's null check, so a destroyed transform is also
	/// recreated in SceneInit.
	/// </summary>
	public static Transform pGarageLTP;
	public static Transform pNewCarLTP;
	
	public SceneState currState;
	public Cubemap cubeMap_Garage;
	
	//light
	private GameObject GarageLight;
	private GameObject HallLight;
	
	/// <summary>
	/// Orbit angles passed to CRMainCamera.SetXandY in garage state: x gains x_speed each frame,
	/// and y loses y_speed and is clamped.
	/// </summary>
	private float x;
	private float y;
	private float lastDistance;

	private bool isUILoadOk;
	
	/// <summary>
	/// Tuning defaults; changeState overwrites them for each state.
	/// </summary>
	private float x_speed;
	private float y_speed;
	private float x_acc = 3f;
	private float x_dec = 1f;
	private float x_max = 2.0f;
	private float x_min = 0.4f;
	private float y_acc = 1f;
	private float y_dec = 0.5f;
	private float y_max = 5.0f;
	private float y_min = 0.2f;
	
	private void Awake()
	{
		if (instance != null) {
			Debug.LogError(GetType().ToString()+" more than one! at GameObject:"+ gameObject);
		}
		instance = this;
		
		Debuger.Log("CRSceneManager start");
	}
	
	protected override void SceneDestroy()
	{
		instance = null;
	}
	
	protected override void SceneInit()
	{
		base.SceneInit();
		
		isUILoadOk = false;
		
		sceneCamera = Camera.main.gameObject.GetComponent<CRMainCamera>();
		if(!sceneCamera)
		{
			sceneCamera = Camera.main.gameObject.AddComponent<CRMainCamera>();
		}
		
		GameObject parent = null;
		if(!pGarageLTP)
		{
			parent = new GameObject("pGarageLTP");
			pGarageLTP = parent.transform;
			pGarageLTP.position = new Vector3(0,0.06f,0);
			pGarageLTP.position += Util.CarYOffset;
		}

		Renderer[] all = FindObjectsOfType(typeof(Renderer)) as Renderer[];
		foreach(Renderer rendere in all)
		{
			if(rendere.sharedMaterial.shader.name == "Unlit/Texture")
			{
				rendere.sharedMaterial.shader = Shader.Find("Unlit/Texture") ;
			}
		}

		// The scene must contain an object tagged CarBase, or the next line throws.
		parent = GameObject.FindGameObjectWithTag("CarBase");
		pNewCarLTP = parent.transform;
		
		GarageLight = GameObject.Find("GarageLight");
		HallLight = GameObject.Find("HallLight");
		// GarageLight is used here without a null check, so the scene must contain it; point
		// lights under it are forced to per-vertex lighting.
		Light[] lights = GarageLight.GetComponentsInChildren<Light>();
		foreach(Light light in lights)
		{
			if(light.type == LightType.Point)
			{
				light.renderMode = LightRenderMode.ForceVertex;
			}
		}
		
		// isSceneInitOK waits on the car shown by this call.
		CRCarManager.instance.ChangeShowCar(CRPlayerManager.mPlayerData.Curcar);
		
		// Needs sceneCamera and pGarageLTP, so it must come after the setup above.
		changeState(SceneState.SS_Garage);

		StartCoroutine(loadCubeMap());
	}
	
	protected override void SceneUIInit()
	{
		// Cleared here; LoadSceneUI sets it once the UI and guides have been loaded.
		isUILoadOk = false;

		StartCoroutine(LoadSceneUI());
	}
	
	
	IEnumerator LoadSceneUI()
	{
		Debuger.Log ("*****************************load sceneUI");
		// Each LoadUI waits until its panel exists plus two frames, so the panels appear strictly
		// one after another.
		yield return StartCoroutine(LoadUI("UI_carMain",true));
		yield return StartCoroutine(LoadUI("UI_TouchCheck",true));
		yield return StartCoroutine(LoadUI("UI_carButtons",true));
		yield return StartCoroutine(LoadUI("UI_YellowBtn",true));

		if(CRUIManager.uiStacks.Count > 0)
		{
			CRBaseUI[] temp = CRUIManager.uiStacks.ToArray();
			int count = temp.Length;
			// Pushing from the last element to the first leaves temp[0] on top, and that is the UI
			// that Peek shows.
			for(int i=count-1;i>=0;i--)
			{
				CRBaseUI.GetStacks().Push(temp[i]);
				Debuger.Log(temp[i].name);
			}
			
			CRBaseUI ui = CRBaseUI.GetStacks().Peek();
			ui.ShowUI();

			if(CRUIManager.instance && CRUIManager.instance.isShowTaskUI())
			{
				CRUIManager.instance.Show2DUI("UI_MapTask");
			}
			else
			{
				CRUIManager.instance.Show2DUI("UI_MapTask",false);
			}
		}
		
		// GuideState values 1 to 6 each start one guide; for 5 the guide starts only when no guide
		// is running (nowGuideID 0). Any other value starts none.
		if(CRPlayerManager.mPlayerData.GuideState == 1)
		{
			CRGuideManger.instance.GuideShow(2001);
		}
		else if(CRPlayerManager.mPlayerData.GuideState == 2)
		{
			CRGuideManger.instance.GuideShow(2011);
		}
		else if(CRPlayerManager.mPlayerData.GuideState == 3)
		{
			CRGuideManger.instance.GuideShow(2021);
		}
		else if(CRPlayerManager.mPlayerData.GuideState == 4)
		{
			CRGuideManger.instance.GuideShow(2031);
		}
		else if(CRPlayerManager.mPlayerData.GuideState == 5)
		{
			if(CRGuideManger.nowGuideID == 0)
			{
				CRGuideManger.instance.GuideShow(2041);
			}
		}	
		else if(CRPlayerManager.mPlayerData.GuideState == 6)
		{
			CRGuideManger.instance.GuideShow(2052);
		}
		
		// Set last so that isSceneUIInitOK turns true only after the guides have been started.
		isUILoadOk = true;
	}
	
	IEnumerator LoadUI(string name,bool isShow)
	{
		CRUIManager.instance.Show2DUI(name,isShow);
		while(!CRUIManager.isUIExist(name))
		{
			yield return 0;
		}
		yield return 0;
		yield return 0;
	}
	
	protected override float getSceneInitProgress()
	{
		// A DownLoadProgress of 50 reports 40, which the base class shows as 0.38. With no pending
		// car download it reports 100, the full 0.95 share.
		if(CRCarManager.currCarWWWElement!=null)
		{
			return CRCarManager.currCarWWWElement.DownLoadProgress * 0.8f ;
		}
		return 100;
	}
	
	protected override float getSceneUIProgress()
	{
		return 0f;
	}
	
	protected override bool isSceneInitOK()
	{
		// With Curcar 0 there is no car to wait for; otherwise it waits for a shown car and for
		// loadCubeMap to have set cubeMap_Garage.
		if(CRPlayerManager.mPlayerData.Curcar == 0)
		{
			return true;
		}
		
		if(CRCarManager.showCar && cubeMap_Garage)
		{
			return true;
		}
		return false;
	}

	protected override bool isSceneUIInitOK()
	{
		return isUILoadOk;
	}
	
	protected override void SceneInitFinish()
	{
		UI_carLoading.instance.Show(false);
		CRVoiceManager.instance.PlayBGM("bg_garage");
		
		FinishCheck();

	}
		
	protected override void PacketProc(int id, System.IO.Stream body)
	{
		
	}

	/// <summary>
	/// Resets the speeds and tuning for the new state. Garage state orbits the enabled camera
	/// controller around pGarageLTP with the garage light on. New-car state puts the camera at a
	/// fixed pose with the controller off and the hall light on. SS_FriendCars only records the
	/// state, and PublicMoveControl then moves nothing.
	/// </summary>
	public void changeState(SceneState s)
	{
		currState = s;
		switch(s)
		{
		case SceneState.SS_Garage:
			{
				y_speed = 0f;
				
				y_acc = 1f;
				y_dec = 0.5f;
				y_max = 5.0f;
				y_min = 0.2f;
				
				x_speed = 0f;
				
				x_acc = 2.5f;
				x_dec = 1.0f;
				x_max = 10.0f;
				x_min = 0.4f;
				
				x = -220;
				y = 20;
				
				sceneCamera.setMaxDistance(7);
				sceneCamera.setDistance(5);
				sceneCamera.SetTarget(pGarageLTP);
				sceneCamera.camera.fieldOfView = 60;
				sceneCamera.enabled = true;
				
				//new car
				CRCarManager.instance.ClearNewCarLogo();
				CRCarManager.instance.ClearNewCar();
				
				if(GarageLight)
				{
					GarageLight.SetActive(true);
				}
				if(HallLight)
				{
					HallLight.SetActive(false);
				}
			}
			break;
		case SceneState.SS_ShowNewCar:
			{
				x_speed = 0f;
				
				x_acc = 3.0f;
				x_dec = 1f;
				x_max = 6.0f;
				x_min = 0.4f;
				
				// Only x drives the car turntable, so vertical input gets no acceleration.
				y_acc = 0;

				x = -16;
				y = 155;
				
				sceneCamera.camera.fieldOfView = 48;
				sceneCamera.transform.position = new Vector3(194.8f,3f,-0.2f);
				sceneCamera.transform.eulerAngles = new Vector3(28,121,1);
				// In this state the camera stays put, and PublicMoveControl turns pNewCarLTP
				// instead.
				sceneCamera.enabled = false;
				
				if(GarageLight)
				{
					GarageLight.SetActive(false);
				}
				if(HallLight)
				{
					HallLight.SetActive(true);
				}
			}
			break;
		case SceneState.SS_FriendCars:
			{
			}
			break;
		}
	}

	public void moveCameraToCar(CarPoint point)
	{
		Transform ltrans = CRCarManager.showCar.getCameraPoint(point);
		sceneCamera.moveToPoint(ltrans);
	}
	
	/// <summary>
	/// Dialog callback: only type 1 quits.
	/// </summary>
	public void isQuit(int type)
	{
		if(type==1)
			Application.Quit();
	}
	
	#region control
	void Update()
	{
		// Escape goes to a mainReturn listener if one is registered. Otherwise, when
		// AnySDKUser.exit returns false, notice 228 is shown with isQuit as its callback.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.Broadcast("mainReturn");
			}
			else
			{
				if(!AnySDKUser.exit())
				{
					UI_Notice.instance.ShowMsgAB(228,isQuit);
				}
			}
		}
		
		ExecuteInput();
		// Runs after ExecuteInput; it lifts the guide's click restrictions whenever Escape is
		// pressed.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			CRGuideManger.canClickControl = string.Empty;
			CRGuideManger.canClickUI = string.Empty;
		}
	}
	
	private void ExecuteInput()
	{
		PublicMoveControl();
	}
	
	public void ExecuteInputOnGarage()
	{
		float deltaX = 0;
		float deltaY = 0;
		CRInputManager.CRInput.GetDeltaPosition(out deltaX,out deltaY);
		SetGaragePosition(deltaX,deltaY);
	}
	
	public void ExecuteInputNewCar()
	{
		float deltaX = 0;
		// Turns the car only while the left mouse button is held.
		if(pNewCarLTP && UnityEngine.Input.GetMouseButton(0))
		{
			deltaX = UnityEngine.Input.GetAxis("Mouse X");
			// Example: deltaX 1, x_acc 3 and a 0.02 s frame add 0.06. Because deltaX > 0 and the
			// speed is below x_min, it is raised to 0.4.
			x_speed += deltaX* x_acc * Time.deltaTime;
			
			if(x_speed>x_max)
			{
				x_speed = x_max;
			}
			if(x_speed<-x_max)
			{
				x_speed = -x_max;
			}
			
			if(deltaX>0 && x_speed<x_min)
			{
				x_speed=x_min;
			}
			if(deltaX<0 && x_speed>-x_min)
			{
				x_speed=-x_min;
			}
		}
	}
	
	private void SetGaragePosition(float deltaX,float deltaY)
	{
		// Dead zones: X drags below 0.3 and Y drags below 0.6 are ignored.
		if(Mathf.Abs(deltaX) < 0.3)
		{
			deltaX = 0;
		}
		x_speed += deltaX* x_acc * Time.deltaTime;

		if(x_speed>x_max)
		{
			x_speed = x_max;
		}
		if(x_speed<-x_max)
		{
			x_speed = -x_max;
		}
		
		// The minimum speed is applied after clamping and overrides the current sign. A rightward
		// drag while moving at -1 jumps straight to +0.4, so a reversal takes effect at once.
		if(deltaX>0 && x_speed<x_min)
		{
			x_speed=x_min;
		}
		if(deltaX<0 && x_speed>-x_min)
		{
			x_speed=-x_min;
		}
		
		if(Mathf.Abs(deltaY) < 0.6)
		{
			deltaY = 0;
		}
		y_speed += deltaY* y_acc * Time.deltaTime;
		
		if(y_speed>y_max)
		{
			y_speed = y_max;
		}
		if(y_speed<-y_max)
		{
			y_speed = -y_max;
		}
		
		if(deltaY>0 && y_speed<y_min)
		{
			y_speed=y_min;
		}
		if(deltaY<0 && y_speed>-y_min)
		{
			y_speed=-y_min;
		}
	}

	/// <summary>
	/// Friction pulls each speed toward zero by dec*deltaTime and stops it if it would cross zero.
	/// With x_speed 0.01, x_dec 1 and a 0.02 s frame, the speed becomes -0.01; sign*speed is then
	/// 0.01 &gt; 0, so it is set to 0.
	/// </summary>
	public void PublicMoveControl()
	{
		if(currState == SceneState.SS_Garage)
		{
			if(x_speed !=0)
			{
				float sign = x_speed<0?1:-1;
				x_speed += sign*x_dec* Time.deltaTime;
				if(x_speed*sign>0)
				{
					x_speed=0;
				}
			}
				
			if(y_speed !=0)
			{
				float sign = y_speed<0?1:-1;
				y_speed += sign*y_dec* Time.deltaTime;
				if(y_speed*sign>0)
				{
					y_speed=0;
				}
			}
			
			// Speeds are degrees per frame, not scaled by deltaTime; y is inverted and kept within
			// CRMainCamera's limits.
			x+=x_speed;
			y-=y_speed;
			y=ClampAngle(y, CRMainCamera.yMinLimit, CRMainCamera.yMaxLimit);
			
			float wheel = CRInputManager.CRInput.GetWheelNum();
			if(Mathf.Abs(wheel) > 0)
			{
				sceneCamera.setWheel(wheel);
			}
			CRMainCamera.SetXandY(x,y);
		}
		else if(currState == SceneState.SS_ShowNewCar && pNewCarLTP)
		{
			if(x_speed !=0)
			{
				
				float sign = x_speed<0?1:-1;
				x_speed += sign*x_dec* Time.deltaTime;
				if(x_speed*sign>0)
				{
					x_speed=0;
				}
			}
			
			// Turns the car pivot about its local Y axis.
			Vector3 angle = pNewCarLTP.localEulerAngles;
			angle.y -= x_speed;
			pNewCarLTP.localEulerAngles = angle;
		}
	}

	/// <summary>
	/// Overwrites the orbit angles; the next PublicMoveControl builds on them.
	/// </summary>
	public void SetXandY(float inx,float iny)
	{
		x = inx;
		y = iny;
	}
	
	/// <summary>
	/// Unwraps at most one turn before clamping, so -370 becomes -10 and is then clamped to [min,
	/// max].
	/// </summary>
	static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
	#endregion
	
	//加载cubemap
	IEnumerator loadCubeMap()
	{
		// Waits for the download, keeps the cubemap and releases the download element. It then
		// applies the cubemap to the shown car and to the new-car pivot's material. Setting
		// cubeMap_Garage is what lets isSceneInitOK pass.
		string name1 = "cubemap_garage";
		WWWElement element1 = CRDownLoadManager.GetWWWAsset(name1,DownLoadType.DT_CubeMap);
		while(!element1.IsLoaded)
		{
			yield return 0;
		}	
		cubeMap_Garage = (Cubemap)element1.GetAsset();
		CRDownLoadManager.RemoveWWWAsset(element1);
		
		if(CRCarManager.showCar)
		{
			CRCarManager.showCar.setCubeMap(cubeMap_Garage);
		}
		if(pNewCarLTP && pNewCarLTP.renderer)
		{
			pNewCarLTP.renderer.sharedMaterial.SetTexture("_Cube",cubeMap_Garage);
			pNewCarLTP.renderer.sharedMaterial.shader = Shader.Find("RedDotGames/Car Paint Decal Without Reflection") ;
		}
	}

	//签到检查
	private void FinishCheck()
	{
		// The sign-in panel opens only when Loginreward is false and GuideState is 7 or higher.
		bool b = CRPlayerManager.mActivity.Loginreward;
		if (!b) 
		{
			if(CRPlayerManager.mPlayerData.GuideState < 7)
			{
				return;
			}
			 CRUIManager.instance.Show2DUI("UI_newCarSign", true);
		}
	}


}
