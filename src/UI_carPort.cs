/*
 * Displays one car park: the owner's head and name, plus up to four ports keyed 1–4 in
 * CRCarParkManager.m_CarParks. Each port shows its occupant, earnings accrued over at most 12
 * hours, and an operate button whose action depends on the viewer. SetValue stores that action per
 * port in operateType, and OnButtonClick reads it to send a recall, seal or report request.
 * Per-port loading overlays are built in OnStart and driven by setLoadEnable and setLoadPro with
 * 1-based port numbers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_carPort : CRBaseUI {
	public static UI_carPort instance = null;

	private Texture_Head icoHead;
	private UILabel labName;

	private UIImageButton btnPark;

	public class onePort
	{
		public GameObject objPort;
		public Texture_Head icoHead;
		public UILabel labName;
		public UILabel labGold;
		public UILabel labSilver;
		public UIImageButton btnOperate;
	}

	private onePort[] AllPorts = new onePort[4];
	/// <summary>
	/// Port number to action: 1 recall own car, 2 seal as park owner, 3 report. Written only by
	/// SetValue.
	/// </summary>
	private Dictionary<uint,int> operateType = new Dictionary<uint, int> ();

	/// <summary>
	/// Progress labels of the per-port loading prefabs; each label's parent is the object shown or
	/// hidden.
	/// </summary>
	private UILabel[] carLoads = new UILabel[4]; 

	public override void OnStart ()
	{
		instance = this;

		for (int i=0;i<4;i++) {
			onePort thisPort = new onePort();
			thisPort.objPort = transform.Find ("objPort" + (i + 1)).gameObject;
			thisPort.icoHead = thisPort.objPort.transform.Find("objHead/headTexture").GetComponent<Texture_Head>();
			thisPort.labName = thisPort.objPort.transform.Find("labName"+(i+1)).GetComponent<UILabel>();
			thisPort.labGold = thisPort.objPort.transform.Find("objMoney/labGold").GetComponent<UILabel>();
			thisPort.labSilver = thisPort.objPort.transform.Find("objMoney/labSilver").GetComponent<UILabel>();
			thisPort.btnOperate = thisPort.objPort.transform.Find("btnOperate"+(i+1)).GetComponent<UIImageButton>();

			AllPorts [i] = thisPort;

			// A carParkLoading prefab is instantiated under each port, 100 units up at unit scale.
			GameObject loadGo = UnityEngine.Object.Instantiate (Resources.Load ("Prefab/carParkLoading")) as GameObject;
			loadGo.transform.parent = thisPort.objPort.transform;
			loadGo.transform.localPosition = new Vector3 (0, 100, 0);
			loadGo.transform.localScale = new Vector3 (1, 1, 1);
			carLoads[i] = loadGo.transform.Find("labPro").GetComponent<UILabel>();
		}

		icoHead = transform.Find ("objHead/headTexture").GetComponent<Texture_Head> ();
		labName = transform.Find ("labName").GetComponent<UILabel> ();

		btnPark = transform.Find ("btnPark").GetComponent<UIImageButton> ();
	}

	//=============================
	public override void Show (bool bshow)
	{
		if (!bshow) {
			print ("@@@=========================false");		
		}
		base.Show (bshow);
		
		if (bshow) {
			SetValue();
		}
	}

	public void SetValue ()
	{
		icoHead.headUrl = CRCarParkManager.m_CarParkData.Img;
		labName.text = CRCarParkManager.m_CarParkData.Name;

		// Port keys start at 1, hence the i − 1 indexing. A null entry hides that port.
		foreach (uint  i in CRCarParkManager.m_CarParks.Keys) {
			if(CRCarParkManager.m_CarParks[i] == null)
			{
				NGUITools.SetActive(AllPorts[i-1].objPort,false);
				continue;
			}
			NGUITools.SetActive(AllPorts[i-1].objPort,true);
			Msg.MsgCar car = CRCarParkManager.m_CarParks[i].Car;
			ParkIncom income = CRCarParkManager.GetParkIncom(car);
			AllPorts[i-1].icoHead.headUrl = CRCarParkManager.m_CarParks[i].Img;
			AllPorts[i-1].labName.text = CRCarParkManager.m_CarParks[i].Name;
			// Elapsed seconds since the occupant started. Above 12 whole hours the time is pinned
			// to 43200 s, so 13 hours pays as 12 while 12 h 30 m is paid in full.
			int time = (int)(CRTimeManager.getNowTime() - CRCarParkManager.m_CarParks[i].Starttime);
			int hour = time/3600;
			if(hour > 12)
			{
				time = 43200;
			}
			AllPorts[i-1].labSilver.text = (int)(income.silverIncom*time/3600f) + "";
			AllPorts[i-1].labGold.text = (int)(income.goldIncom*time/3600f) + "";
			// 自己的车位 随时可进行
			if(CRCarParkManager.m_CarParks[i].Car.Carsdb.Cid == NetworkMgr.instance.Cid)
			{
				AllPorts[i-1].btnOperate.collider.enabled = true;
				AllPorts[i-1].btnOperate.normalSprite = "anniu_zc2";
				AllPorts[i-1].btnOperate.transform.Find("Label").GetComponent<UILabel>().text = CRConfigManager.mWords[160];
				operateType[i] = 1;
			}else if(CRCarParkManager.m_CarParkData.Cid == NetworkMgr.instance.Cid) // 车库拥有者 随时收取金币
			{				
				AllPorts[i-1].btnOperate.collider.enabled = true;
				AllPorts[i-1].btnOperate.normalSprite = "anniu_zc2";
				AllPorts[i-1].btnOperate.transform.Find("Label").GetComponent<UILabel>().text = CRConfigManager.mWords[162];
				operateType[i] = 2;
			}else // 其他车位
			{
				AllPorts[i-1].btnOperate.transform.Find("Label").GetComponent<UILabel>().text = CRConfigManager.mWords[161];
				// 是否可收取
				if(CRTimeManager.getNowTime() >= CRCarParkManager.m_CarParks[i].Time)
				{
					AllPorts[i-1].btnOperate.collider.enabled = true;
					AllPorts[i-1].btnOperate.normalSprite = "anniu_zc2";
					AllPorts[i-1].btnOperate.transform.Find("Background").GetComponent<UISprite>().spriteName = "anniu_zc2";
					operateType[i] = 3;
				}else
				{
					AllPorts[i-1].btnOperate.collider.enabled = false;
					AllPorts[i-1].btnOperate.normalSprite = "anniu_zc33";
					AllPorts[i-1].btnOperate.transform.Find("Background").GetComponent<UISprite>().spriteName = "anniu_zc33";
				}
			}
		}
	}

	public void OnButtonClick (GameObject go)
	{
		string name = go.name;
		if (name == "btnReturn") {
			NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_ExitCarPark);
		} else if (name.Contains ("btnOperate")) {
			// The suffix is the port number and must already have an operateType entry from
			// SetValue.
			uint i = uint.Parse (name.Replace ("btnOperate", ""));
			if(operateType[i] == 1)
			{
				// The recall request is sent with the car's Modelid.
				uint carId = CRCarParkManager.m_CarParks[i].Car.Carsdb.Modelid;
				NetworkMgr.m_pSend.SEND_CG_REQ_CAR_BACK(carId);
			}else if(operateType[i] == 2)
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_CAR_SEAL(i);
			}else if(operateType[i] == 3)
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_CAR_REPORT(i);
			}
		} else if (name.Contains ("labName")) {
			// Clicking an occupant's name visits that occupant's own park.
			uint i = uint.Parse (name.Replace ("labName", ""));
			if(CRCarParkManager.m_CarParks[i] != null)
			{
				uint cid = CRCarParkManager.m_CarParks[i].Car.Carsdb.Cid;
				NetworkMgr.m_pSend.SEND_CG_REQ_CAR_PARK(cid);
			}
		} else if (name == "btnPark") {
			// Visits the viewer's own park.
			NetworkMgr.m_pSend.SEND_CG_REQ_CAR_PARK(NetworkMgr.instance.Cid);
		}
	}

	public void setLoadEnable(int index,bool flag)
	{
		// Callers pass 1-based port numbers.
		index = index - 1;
		NGUITools.SetActive(carLoads[index].transform.parent.gameObject,flag);
	}

	public void setLoadPro(int index,int num)
	{
		index = index - 1;
		carLoads[index].text = num + "%";
	}
}
