/*
 * Lists the player's owned cars four to a page, filtered by parking state, and shows each car's
 * income rates. An unparked car shows an optional pending-operation message; a parked car shows
 * its elapsed time and earnings capped near 12 hours. SetCount rebuilds the filtered id list and
 * page count, then SetValue fills the slots of the current page. The click handler maps a slot
 * back into that list and sends stop, recall or visit requests. allCarStage and allOperInfo are
 * written by SetValue and read by clicks, so a click acts on the last rendered page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_carParking : CRBaseUI {
	public static UI_carParking instance = null;

	/// <summary>
	/// Holds the widgets of one of the four fixed slots, found under objPark1 to objPark4.
	/// </summary>
	public class onePark
	{
		public GameObject objPark;
		public UISprite icoCar;
		public UISprite icoBrand;
		public UILabel labCarName;
		public UILabel labMake;
		public UILabel labOut;
		public UILabel labGold;
		public UILabel labSilver;
		public GameObject objStage;
		public UILabel labName;
		public UILabel labTime;
		public UILabel labnGold;
		public UILabel labnSilver;
		public UILabel labBtn;
		public GameObject objMsg;
		public UIButton btnJoin;
		public UILabel labMsg;
	}

	/// <summary>
	/// A car at position i of showCars is drawn in slot i % 4.
	/// </summary>
	private onePark[] AllParks = new onePark[4];

	private UILabel labPage;
	private int countPage = 1;
	private int nowPage = 1;
	private List<uint> showCars = new List<uint>();
	/// <summary>
	/// Maps car id to 0 (not parked) or 1 (parked). Entries are set for shown cars and never
	/// cleared.
	/// </summary>
	private Dictionary<uint,int> allCarStage = new Dictionary<uint, int>();
	/// <summary>
	/// Keyed by slot 0–3, holding field 0 of the car's operation string. Cleared at the start of
	/// every SetValue.
	/// </summary>
	private Dictionary<int,string> allOperInfo = new Dictionary<int, string>();

	private uint chooseCarID;

	private int carCheck = 1; // 1:全部 2：有车位 3：无车位

	public override void OnStart ()
	{
		instance = this;
		groupID = 2;
		// Child names are numbered 1 to 4, hence i + 1.
		for (int i=0;i<4;i++) {
			onePark thisPark = new onePark();
			thisPark.objPark = transform.Find ("objPark" + (i + 1)).gameObject;
			thisPark.icoCar = thisPark.objPark.transform.Find("icoCar").GetComponent<UISprite>();
			thisPark.icoBrand = thisPark.objPark.transform.Find("icoBrand").GetComponent<UISprite>();
			thisPark.labCarName = thisPark.objPark.transform.Find("labCarName").GetComponent<UILabel>();
			thisPark.labMake = thisPark.objPark.transform.Find("labMake").GetComponent<UILabel>();
			thisPark.labOut = thisPark.objPark.transform.Find("labOut").GetComponent<UILabel>();
			thisPark.labGold = thisPark.objPark.transform.Find("objMoney/labGold").GetComponent<UILabel>();
			thisPark.labSilver = thisPark.objPark.transform.Find("objMoney/labSilver").GetComponent<UILabel>();
			thisPark.objStage = thisPark.objPark.transform.Find("objStage").gameObject;
			thisPark.labName = thisPark.objStage.transform.Find("labName" + (i+1)).GetComponent<UILabel>();
			thisPark.labTime = thisPark.objStage.transform.Find("labTime").GetComponent<UILabel>();
			thisPark.labnGold = thisPark.objStage.transform.Find("objMoney/labGold").GetComponent<UILabel>();
			thisPark.labnSilver = thisPark.objStage.transform.Find("objMoney/labSilver").GetComponent<UILabel>();
			thisPark.labBtn = thisPark.objPark.transform.Find("btnCar"+(i+1)+"/Label").GetComponent<UILabel>();
			thisPark.objMsg = thisPark.objPark.transform.Find("objMsg").gameObject;
			thisPark.btnJoin = thisPark.objMsg.transform.Find("btnJoin"+(i+1)).GetComponent<UIButton>();
			thisPark.labMsg = thisPark.objMsg.transform.Find("labMsg").GetComponent<UILabel>();

			AllParks [i] = thisPark;
		}
		labPage = transform.Find ("objButton/labPage").GetComponent<UILabel> ();
	}

	//=============================
	public override void Show (bool bshow)
	{
		base.Show (bshow);
		
		if (bshow) {
			SetCount();
		}
	}

	public void SetCount ()
	{
		// Every rebuild returns to the first page.
		nowPage = 1;
		showCars.Clear ();
		// A car with Park.Id zero is added under filter 3, one with a nonzero Id under filter 2,
		// and every car under filter 1.
		foreach (uint i in CRCarManager.ownCars.Keys) {
			if (CRCarManager.ownCars [i].carData.Park.Id == 0) {
				if (carCheck == 3) {
					showCars.Add (i);
				}
			} else {
				if (carCheck == 2) {
					showCars.Add (i);
				}
			}
			if (carCheck == 1) {
				showCars.Add (i);
			}
		}
		// countPage is the ceiling of Count / 4, so 9 cars give 2 + 1 = 3 pages. With no cars,
		// countPage keeps its previous value.
		if (showCars.Count != 0) {
			countPage = showCars.Count / 4;
			if (showCars.Count % 4 != 0) {
				countPage++;	
			}
		}
		
		SetValue ();
	}

	public void SetValue ()
	{
		labPage.text = nowPage + "/" + countPage;

		allOperInfo.Clear ();
		// Page 2 covers indices 4 to 7, which land in slots 0 to 3. Indices past the list hide
		// their slot.
		for (int i=(nowPage-1)*4;i<nowPage*4;i++) {
			int j = i%4;
			if(i > showCars.Count - 1)
			{
				NGUITools.SetActive(AllParks[j].objPark,false);
				continue;
			}
			NGUITools.SetActive(AllParks[j].objPark,true);
			uint carId = showCars [i];
			CRUIManager.instance.setSpriteIco(AllParks[j].icoCar,"Atlas_Cars",carId.ToString(),true);
			uint brand = (uint)CRConfigManager.cfg_Cars [carId].car_brand;
			string brandIcoName = CRConfigManager.cfg_Brands[brand].ico+"1";
			CRUIManager.instance.setSpriteIco(AllParks[j].icoBrand,"Atlas_Carlogo",brandIcoName);
			string carName = CRConfigManager.cfg_Cars[carId].car_name;
			AllParks[j].labCarName.text = carName;
			CRCarManager.CarInfo thisCar = CRCarManager.ownCars[carId];
			ParkIncom income = CRCarParkManager.GetParkIncom(thisCar.carData);
			// makePro is shown multiplied by 4 and outPro by 25, each with a percent sign.
			AllParks[j].labMake.text = income.makePro*4 + "%";
			AllParks[j].labOut.text = income.outPro*25 + "%";
			AllParks[j].labSilver.text = income.silverIncom.ToString("0.00")+"/h";
			AllParks[j].labGold.text = income.goldIncom.ToString("0.00")+"/h";
			// Park.Id zero is treated as unparked: the stage panel is hidden and the stage
			// recorded as 0.
			if(thisCar.carData.Park.Id == 0)
			{
				NGUITools.SetActive(AllParks[j].objStage,false);
				AllParks[j].labBtn.text = CRConfigManager.mWords[159];
				allCarStage[carId] = 0;
				string job = thisCar.carData.Park.Operate;
				if(thisCar.carData.Park.hasOperate && job.Length != 0)
				{
					NGUITools.SetActive(AllParks[j].objMsg,true);
					// Operate is split on '|'. Field 0 is the id stored for btnJoin, 1 the other
					// name, 2 the kind, 3 a car model id, 4 and 5 amounts, 6 time text and 7
					// hours.
					string[] info = thisCar.carData.Park.Operate.Split('|');
					string time = info[6];
					AllParks[j].labTime.text = time;
					// 1添加 2请求
					string isAdd = info[2];
					uint modelId = uint.Parse(info[3]);
					string modelName = CRConfigManager.cfg_Cars[modelId].car_name;
					int hour = int.Parse(info[7]);
					string nowTime = Util.TimeToChinese(hour);
					string carprickname = info[0];
					allOperInfo[j] = carprickname;
					string hisName = info[1];
					string num = string.Empty;
					// The field-5 amount with word 66 is prefixed only when that amount is
					// positive.
					if(int.Parse(info[5]) > 0)
					{
						num = info[5] + CRConfigManager.mWords[66];
					}
					string per = info[4] + CRConfigManager.mWords[67];
					string botValue = num + per;

					string message = string.Empty;
					if(isAdd == "1")
					{
						// Template word 177 or 178 has %a to %d replaced by model name, duration,
						// other name and amounts.
						message = CRConfigManager.mWords[177].Replace("%a",modelName).Replace("%b",nowTime).Replace("%c",hisName).Replace("%d",botValue);
					}else
					{
						message = CRConfigManager.mWords[178].Replace("%a",modelName).Replace("%b",nowTime).Replace("%c",hisName).Replace("%d",botValue);
					}
					AllParks[j].labMsg.text = message;
				}else
				{
					NGUITools.SetActive(AllParks[j].objMsg,false);
				}
			}else
			{
				NGUITools.SetActive(AllParks[j].objStage,true);
				NGUITools.SetActive(AllParks[j].objMsg,false);
				AllParks[j].labName.text = thisCar.carData.Park.Name;
				// Seconds elapsed since the car was parked.
				int time = (int)(CRTimeManager.getNowTime() - thisCar.carData.Park.Time);
				AllParks[j].labTime.text = Util.TimeToStr(time);
				int hour = time/3600;
				// hour comes from integer division, so proration continues up to 12:59:59. For
				// example, 2 hours at 3.5 silver per hour shows 7.
				if(hour > 12) // 大于12小时为12
				{
					AllParks[j].labnSilver.text = (int)(income.silverIncom*12) + "";
					AllParks[j].labnGold.text = (int)(income.goldIncom*12) + "";
				}else
				{
					AllParks[j].labnSilver.text = (int)(income.silverIncom*time/3600f) + "";
					AllParks[j].labnGold.text = (int)(income.goldIncom*time/3600f) + "";
				}
				AllParks[j].labBtn.text = CRConfigManager.mWords[160];
				allCarStage[carId] = 1;
			}
		}
	}

	public void OnButtonClick (GameObject go)
	{
		string name = go.name;
		if (name == "btnClose") {
			Show (false);
		} else if (name == "btnRight") {
			if (nowPage < countPage) {
				nowPage++;
				SetValue ();	
			}
		} else if (name == "btnLeft") {
			if(nowPage > 1)
			{
				nowPage--;
				SetValue();
			}
		} else if (name.Contains ("btnCar")) {
			// Button suffix 1–4 plus the page gives the showCars index (nowPage − 1) × 4 + i − 1.
			int i = int.Parse (name.Replace ("btnCar", ""));
			if (i > showCars.Count) {
				return;	
			}
			chooseCarID = showCars [(nowPage - 1) * 4 + (i - 1)];
			// An unparked car is sent to the stall slot held by CRScenePark and the panel closes;
			// a parked car gets a recall request.
			if (allCarStage [chooseCarID] == 0) {
				NetworkMgr.m_pSend.SEND_CG_REQ_CAR_STOP (chooseCarID,CRScenePark.instance.stallSlot);
				Show(false);
			} else {
				NetworkMgr.m_pSend.SEND_CG_REQ_CAR_BACK (chooseCarID);
			}
		} else if (name.Contains ("labName")) {
			int i = int.Parse (name.Replace ("labName", ""));
			if (i > showCars.Count) {
				return;	
			}
			chooseCarID = showCars [(nowPage - 1) * 4 + (i - 1)];
			// Clicking the occupant name visits the park this car currently sits in.
			uint parkid = CRCarManager.ownCars [chooseCarID].carData.Park.Id;
			NetworkMgr.m_pSend.SEND_CG_REQ_CAR_PARK (parkid);
			Show(false);
		} else if (name.Contains ("btnJoin")) {
			int i = int.Parse (name.Replace ("btnJoin", ""));
			// Only slots that showed an operation message have an entry. Its stored id is parsed
			// and visited.
			if(allOperInfo.ContainsKey(i-1))
			{
				uint otherid = uint.Parse(allOperInfo[i-1]);
				NetworkMgr.m_pSend.SEND_CG_REQ_CAR_PARK(otherid);
			}
		}
	}
	
	public void CheckBox(GameObject go)
	{
		// The checkbox name suffix becomes the filter, and SetCount re-filters from page 1.
		carCheck = int.Parse(go.name.Replace("Checkbox",""));
		SetCount();
	}
}
