/*
 * Displays the top-ten ranking for the current tier race, the player's own rank, the remaining
 * challenge count and the best time, plus a strip of cars eligible for that tier. Show(true)
 * registers Messenger listeners and requests the top ten from the server. The handlers SetValue
 * and ShowFightNum then read the shared CRTierGameManager.instance.tierData. SetCars builds the
 * car strip shortly afterwards, and ChooseCar stores the picked car in
 * CRTierGameManager.instance.chooseCarID, which the fight button sends with the race-start
 * request. Hiding the panel removes the listeners and destroys the car entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_carTierRank: CRBaseUI
{
	public static UI_carTierRank instance = null;
	private UIGrid mPanel;
	private UIGrid carPanel;
	private List<GameObject> rankList;
	private List<GameObject> carList;
	private GameObject carTemplate;
	private UILabel myRank;
	private UILabel timeLeft;
	private UILabel myBestTime;
	private UILabel lblChange;
	private UILabel lblState;
	private UILabel lblOvil;
	private UISprite tIco;
	/// <summary>
	/// Set once SetValue has filled the panel, so preShow can redraw from the cached tierData
	/// instead of showing stale rows.
	/// </summary>
	private bool dataReceived = false;

    public override void OnStart()
	{
        instance = this;
        groupID = 4;
		Init ();
	}
	
	private void Init ()
	{
		rankList = new List<GameObject>();
		carList = new List<GameObject>();
		carPanel = transform.FindChild("P_Bottom/ScrollView/UIGrid").GetComponent<UIGrid>();
		mPanel = transform.FindChild("P_TopLeft/ScrollView/UIGrid").GetComponent<UIGrid> ();
		myRank = transform.FindChild("P_TopRight/MyRankNum").GetComponent<UILabel> ();
		timeLeft = transform.FindChild("P_TopRight/ChallengeNum").GetComponent<UILabel> ();
		myBestTime = transform.FindChild("P_TopRight/lblTime").GetComponent<UILabel> ();
		tIco = transform.FindChild("P_TopRight/TIco").GetComponent<UISprite>();
		carTemplate = transform.FindChild("P_Bottom/carTemplate").gameObject;

		lblState = transform.Find("P_Bottom/lblState").GetComponent<UILabel>();
		lblOvil = transform.Find("P_Bottom/lblOvil").GetComponent<UILabel>();
		lblChange = transform.Find("P_Bottom/lblChange").GetComponent<UILabel>();

		carPanel.repositionNow = true;
		// Caches the rows Rank1 to Rank10 in order, so rankList[i] is rank i+1. SetValue indexes 0
		// to 9 and expects all ten rows to exist.
		for(int i = 1; i < 11; i ++)
		{
			rankList.Add(transform.FindChild ("P_TopLeft/ScrollView/UIGrid/Rank" + i).gameObject);
		}
	}

	public override void preShow()
	{
		if(dataReceived)
		{
			SetValue();
			ShowFightNum();
		}
	}

	public override void Show(bool bshow)
	{
		if(bshow)
		{
			CRUIManager.instance.Show2DUI("UI_Guide2",false);

			// Listeners are added on every show and removed on hide, so replies to the request
			// below update this panel only while it is open.
			Messenger.AddListener("SetTierRankValue", SetValue);
			Messenger.AddListener("SetTierFightNum", ShowFightNum);
			NetworkMgr.m_pSend.SEND_CG_REQ_GET_TIERRANK_TOPTEN((uint)CRTierGameManager.instance.CurrentTier);

			//延迟加载车辆列表。
			Invoke("SetCars", 0.1f);

			// The tier icon sprite is "t" plus the tier number; tier 3 uses "t3".
			tIco.spriteName = "t" + CRTierGameManager.instance.CurrentTier;
			CRUIManager.instance.Show2DUI("UI_MapTask",false);
		}
		else
		{
			// Removal is guarded by ContainsKey because the event may not be registered.
			if(Messenger.eventTable.ContainsKey("SetTierRankValue"))
			{
				Messenger.RemoveListener("SetTierRankValue", SetValue);
			}
			if(Messenger.eventTable.ContainsKey("SetTierFightNum"))
			{
				Messenger.RemoveListener("SetTierFightNum", ShowFightNum);
			}

			ClearModel();
		}
		
		base.Show(bshow);
	}

	public void SetValue()
	{
		List<Msg.DailyRankTen> playerList = CRTierGameManager.instance.tierData.List;
		Msg.DailyRankList allData = CRTierGameManager.instance.tierData;
		int length = playerList.Count;
		// Every row is activated first, and rows past the end of the received list are then
		// hidden. A list of 7 shows ranks 1 to 7 and hides rows 8 to 10.
		for(int i = 0; i < 10; i++)
		{
			GameObject obj = rankList[i];
			
			obj.SetActive(true);
			
			if(length > i)
			{
				Msg.DailyRankTen player = playerList[i];
				
				obj.transform.FindChild("RankNum").GetComponent<UILabel>().text = (i+1).ToString();
				obj.transform.FindChild("lblLv").GetComponent<UILabel>().text = "Lv" + player.Lv.ToString();
				obj.transform.FindChild("lblName").GetComponent<UILabel>().text = player.Name;
				obj.transform.FindChild("VIPNum").GetComponent<UILabel>().text = "VIP "+ player.Vip;
				// The car icon sprite is looked up by the car id itself.
				obj.transform.FindChild("carIco").GetComponent<UISprite>().spriteName= player.Carid.ToString();
				// Time is held in hundredths of a second and shown as minutes:seconds:hundredths.
				// For example, 12345 is 123 s, which gives "02:03:45".
				obj.transform.FindChild("RecodNum").GetComponent<UILabel>().text = (player.Time/100/60).ToString("D2") + ":" + 
													 (player.Time/100%60).ToString("D2") + ":" + 
													 (player.Time%100).ToString("D2");
			}
			else
			{
				obj.SetActive(false);
			}
		}
		
		mPanel.Reposition();

		//我的排名和时间
		if(allData.Myrank == 0)
		{
			// A rank of 0 is shown as configured word 211 instead of a number.
			myRank.text = CRConfigManager.mWords[211];
		}
		else
		{
			myRank.text = allData.Myrank.ToString();
		}
		timeLeft.text = allData.Num.ToString();
		myBestTime.text = (allData.Time/100/60).ToString("D2") + ":" + 
			(allData.Time/100%60).ToString("D2") + ":" + 
				(allData.Time%100).ToString("D2");
		dataReceived = true;
	}

	public void ShowFightNum()
	{
		Msg.DailyRankList allData = CRTierGameManager.instance.tierData;
		//挑战剩余次数
		timeLeft.text = allData.Num.ToString();
	}

	public void ShowCost(int type)
	{
		// The price grows with each purchase today as (MaxAddDaily + 1) * 5, so after 2 purchases
		// the next one costs 15 Gold.
		uint addUpGold = (CRPlayerManager.mPlayerExtern.MaxAddDaily + 1) * 5;
		
		// ShowCost is the callback of the ShowMsgAB dialog opened by btnPlus. Only type 1 sends
		// the purchase, and the dialog is closed in every case.
		if(type == 1)
		{
			if(CRPlayerManager.mPlayerData.Gold < addUpGold)
			{
				UI_Notice.instance.ShowMsg(255); //钻石不足
			}
			else
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_AddDailyNum);
			}
		}
		
		UI_Notice.instance.Show(false);
	}

	//显示车辆
	public void SetCars()
	{
		carList.Clear ();
        List<CRCarManager.CarInfo> ret = CRCarManager.instance.GetTierRaceCarList(CRTierGameManager.instance.CurrentTier);
        int length = ret.Count;

        //排序
        ret.Sort((CRCarManager.CarInfo a, CRCarManager.CarInfo b) =>
        {
            // Sorts by car_tier in descending order, so tiers 1 and 3 end up as 3, 1.
            return (int)CRConfigManager.cfg_Cars[b.car_id].car_tier - (int)CRConfigManager.cfg_Cars[a.car_id].car_tier;
        });

		for(int i = 0; i < length; i ++)
		{
			CRCarManager.CarInfo info = ret[i];
			// Each entry is a clone of carTemplate, so its name contains "carTemplate", which
			// OnButtonClick uses to route clicks to ChooseCar.
			GameObject car = NGUITools.AddChild (carPanel.gameObject, carTemplate);
			// The sprite name doubles as the car id, and ChooseCar parses it back with uint.Parse.
			car.transform.FindChild ("carIco").GetComponent<UISprite>().spriteName = info.car_id.ToString();
			car.transform.FindChild ("bjK").gameObject.SetActive(false);
			carList.Add (car);
		}

		//默认选择第一台
		carList [0].transform.FindChild ("bjK").gameObject.SetActive (true);
		// Selecting the first, highest-tier car sets chooseCarID as soon as the strip is built.
		ChooseCar (carList [0]);
		carPanel.Reposition ();
	}

	// 点击事件回掉函数
	public void OnButtonClick (GameObject go)
	{
		string goName = go.name;

        // In guide mode only the control named in guideCtrolName reacts, and all other clicks are
        // ignored.
        if (isGuide)
        {
            if (goName != guideCtrolName)
                return;
        }

		if(goName == "btnBack")
		{
			Show(false);
		}
		else if(goName.Contains("carTemplate"))
		{
			ChooseCar(go);
		}
		else if(goName == "btnFight")
		{
			// canStartRace decides for the chosen car; if it returns false, no request is sent.
			if(CRRaceManager.canStartRace(CRTierGameManager.instance.chooseCarID))
			{
				Debuger.Log("Fight");
				NetworkMgr.m_pSend.SEND_CG_REQ_RACE_START(CarRaceType.CRT_Daily, 0, CRTierGameManager.instance.CurrentTier.ToString(), 
				                                          CRTierGameManager.instance.chooseCarID);
			}
		}
		else if(goName == "btnPlus")
		{
			// At most 10 extra purchases are allowed per day. The message fills "a%" with the
			// price and "b%" with the purchases left; MaxAddDaily 2 gives 15 and 8.
			if(CRPlayerManager.mPlayerExtern.MaxAddDaily < 10)
			{
				uint addUpGold = (CRPlayerManager.mPlayerExtern.MaxAddDaily + 1) * 5;
				string mStr = CRConfigManager.mWords[215].Replace("a%", addUpGold.ToString());
				mStr = mStr.Replace("b%", (10 - CRPlayerManager.mPlayerExtern.MaxAddDaily).ToString());
				UI_Notice.instance.ShowMsgAB(mStr, ShowCost);
			}
			else
			{
				UI_Notice.instance.ShowMsg(240); //今日购买次数已达上限
			}
		}
	}

	private void ChooseCar (GameObject go)
	{
		uint carId = uint.Parse(go.transform.FindChild ("carIco").GetComponent<UISprite>().spriteName);
		CRTierGameManager.instance.chooseCarID = carId;

		// Stat labels are updated only when the car is in ownCars.
		if(CRCarManager.ownCars.ContainsKey(carId))
		{
			CRCarManager.CarInfo mInfo = CRCarManager.ownCars[carId];

			lblChange.text = CRCarManager.instance.CalcChangePro(mInfo) + "%";
			uint mState = mInfo.carData.Carsdb.RepairCd;

			// A RepairCd below 10000 is shown as a count out of 20. Larger values are compared
			// with server time: while still ahead, word 158 is shown in red using NGUI
			// [ff0000]…[-] color markup, otherwise "0/20" is shown.
			if(mState < 10000)
			{
				lblState.text = mState + "/20";
			}
			else 
			{
				if(mState > CRTimeManager.serverTime)
				{
					lblState.text = "[ff0000]" + CRConfigManager.mWords[158] + "[-]";
				}
				else
				{
					lblState.text = "0/20";
				}
			}

			lblOvil.text = CRConfigManager.cfg_Cars[(uint)carId].car_fuel + "";
		}

		// Highlights this entry's bjK and clears it on every other entry, so only the chosen one
		// stays highlighted.
		go.transform.FindChild ("bjK").gameObject.SetActive (true);
		int index = carList.IndexOf (go);
		for(int i = 0, length = carList.Count; i < length;i ++)
		{
			GameObject obj = carList[i];
			if(i != index)
			{
				obj.transform.FindChild ("bjK").gameObject.SetActive (false);
			}
		}
		
		Debuger.Log (CRTierGameManager.instance.chooseCarID);
	}

	//退出界面是清理掉车辆资源加载
	public void ClearModel()
	{
		// Destroys every child of the car grid; SetCars rebuilds the entries on the next show.
		BetterList<Transform> objs = carPanel.GetChildList ();

		foreach(Transform obj in objs)
		{
			Destroy(obj.gameObject);
		}
		
		carPanel.Reposition ();
	}

	public override void showGuide()
    {
        base.showGuide();

        // Guide mode is on only while the check for main task 100003 passes. It points the guide
        // at the fight button and limits clicks to it.
        isGuide = CRTaskManager.instance.checkGuideByMainTask(100003);

        if (isGuide)
        {
            UI_Guide2.instance.setUIGuide(mTrans, new Vector3(380, -202, 0));
            guideCtrolName = "btnFight";
        }
        else
        {
            UI_Guide2.instance.Show(false);
        }
    }
}
