/*
 * Drives the ladder screen: the player's default car panel, their rank, win streak, remaining
 * challenges and cooldown, a scrolling grid of opponents, and four lines of recent fight reports.
 * Show(true) fills the car panel, and the Refresh methods redraw the other parts from
 * CRLadderManager data. RefreshSelfInfo sets cdTime and starts a once-per-second CDCount that
 * counts it down and requests ladder data again at zero. Opponent rows are cloned from a template
 * into the grid and named by character id, so btnChallenge can send its parent's name; CompareRank
 * sorts them by rank. OnStart must run before anything else because Init caches every widget.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Msg;

public class UI_carLadder : CRBaseUI 
{
	public static UI_carLadder instance ;
	private UIGrid mPanel;
	private GameObject template;
	private List<int> rankList;

	private UISprite carIco;
	private UILabel lblChange;
	private UILabel lblOvil;
	private UILabel lblState;
	
	private UILabel lblRank;
	private UILabel lblWin;
	private UILabel lblTimeLeft;
	
	private UILabel lblCD;

	//战报列表
	private List<UILabel> fightInfoList;


	private CRCarManager.CarInfo currentCar;

	private UIButton btnFlash;

	private uint costGold;
	/// <summary>
	/// Remaining cooldown in seconds; while nonzero, challenges are refused and the flash button
	/// offers a gold skip.
	/// </summary>
	private uint cdTime ;

	/// <summary>
	/// Set while the car chooser opened from this screen is up; btnBack then broadcasts mainReturn
	/// instead of closing this screen, and RefreshCar clears it.
	/// </summary>
	private bool isShowChange=false;
	
	//=======================================
	
	public override void OnStart () 
	{
		instance = this ;
		groupID = 3;
		Init();
	}

	private void Init()
	{
		fightInfoList = new List<UILabel>() ;

		rankList=new List<int>();

		mPanel = transform.FindChild("PanelTopL/ScrollView/UIGrid").GetComponent<UIGrid>();
		template = transform.FindChild("PanelTopL/template").gameObject;


		carIco = transform.FindChild("PanelBottomR/MycarIco").GetComponent<UISprite>();
		lblChange = transform.FindChild("PanelBottomR/lblChange").GetComponent<UILabel>();
		lblOvil = transform.FindChild("PanelBottomR/lblOvil").GetComponent<UILabel>();
		lblState = transform.FindChild("PanelBottomR/lblState").GetComponent<UILabel>();


		lblRank = transform.FindChild("PanelTopR/lblRank").GetComponent<UILabel>();
		lblWin = transform.FindChild("PanelTopR/lblWin").GetComponent<UILabel>();
		lblTimeLeft= transform.FindChild("PanelTopR/lblTimeLeft").GetComponent<UILabel>();
		lblCD = transform.FindChild("PanelTopR/lblCD").GetComponent<UILabel>();

		btnFlash= transform.FindChild("PanelTopR/btnflashArrow").GetComponent<UIButton>();

		for(int i=1; i<=4; i++)
		{
			fightInfoList.Add(transform.FindChild("PanelBottomL/LabelInfo"+i).GetComponent<UILabel>());
		}

		// The grid sorts its children with CompareRank, so rows are ordered by the number shown in
		// RankNum rather than by the order they were added.
		mPanel.onCustomSort=CompareRank;
	}

	//排名比较规则
	public int CompareRank(Transform left,Transform right)
	{
	 
		// Compares the integer text of each row's RankNum label in ascending order, so rank 3
		// sorts before rank 7.
		if(int.Parse(left.FindChild("RankNum").GetComponent<UILabel>().text)>int.Parse(right.transform.FindChild("RankNum").GetComponent<UILabel>().text))
		{
			return 1;
		}else if(int.Parse(left.FindChild("RankNum").GetComponent<UILabel>().text)==int.Parse(right.transform.FindChild("RankNum").GetComponent<UILabel>().text))
		{
			return 0;
		}else
		{
			return -1;
		}
	}

	//显示与关闭UI
	public override void Show (bool bshow)
	{
		if(bshow==true)
		{
			ShowCarInfo();
		}else{
			// Closing destroys the opponent rows, and CancelInvoke with no name stops both the
			// CDCount timer and any pending SetModel call.
			ClearModel();
			CancelInvoke();
		}
		base.Show (bshow);
	}

	//The event Click
	public void OnButtonClick(GameObject go)
	{
		string goName = go.name;

		if (goName == "ArrowL") {
			// Scrolls the grid's parent scroll view by a fixed step, negative for left and
			// positive for right.
			mPanel.transform.parent.GetComponent<UIScrollView>().Scroll(-10);
		}
		else if( goName == "ArrowR" ) {
			mPanel.transform.parent.GetComponent<UIScrollView>().Scroll(10);
		}
		else if(goName == "btnChangeCar"){
			CRUIManager.instance.Show2DUI("UI_newCarChoose",true);
			// Registers RefreshCar with the chooser so the car panel can be redrawn from
			// CRCarManager.currCarInfo and the isShowChange flag reset.
			UI_newCarChoose.CarChooseDelegate mCardel=new UI_newCarChoose.CarChooseDelegate(RefreshCar);
			UI_newCarChoose.instance.AddDelegate(mCardel);
			isShowChange=true;
		}
		else if(goName == "btnflashArrow")
		{
			if (cdTime > 0) {		//cd中		
				// Gold price to skip the remaining cooldown; the confirm dialog passes the
				// player's answer to GoldCD.
				costGold = Util.GoldCostCD(cdTime);
				string msg = CRConfigManager.mWords[201].Replace("a%",costGold.ToString());
				UI_Notice.instance.ShowMsgAB(msg,GoldCD);
			}
		}
		else if(goName == "btnBack")
		{
			if(isShowChange==true)
			{
				if(Messenger.eventTable.ContainsKey("mainReturn"))
				{
					Messenger.Broadcast("mainReturn");
				}
			}else{
				Show(false);
			}
		}
		else if(goName == "btnRankList")
		{
			CRLadderManager.instance.SendLadderRankRequest();
		}
		else if(goName == "btnChallenge")
		{
			if (cdTime > 0) {
				UI_Notice.instance.ShowMsg(200);
			}else if( int.Parse(lblTimeLeft.text) == 0 ) {
				UI_Notice.instance.ShowMsg(253);
			}else {
				// SetModel names each row after the opponent's Cid, so the button's parent name
				// identifies the target.
				CRLadderManager.instance.SendFightWithOther(go.transform.parent.name);
			}
		}
		else if(goName == "btnAdd")
		{
			if(CRPlayerManager.mPlayerExtern.AddLadderNum<10)
			{
				// The price rises by 5 gold per purchase already made: none bought costs 5, three
				// bought costs 20, and at 10 purchases the limit message shows instead.
				uint goldAdd=(CRPlayerManager.mPlayerExtern.AddLadderNum+1)*5;
				string msg=CRConfigManager.mWords[254].Replace("a%",goldAdd+"");
				UI_Notice.instance.ShowMsgAB(msg,ShowCost);
			}else{
				//达到每日购买上限。
				UI_Notice.instance.ShowMsg(240);
			}
		}
	}

	/// <summary>
	/// Confirm-dialog callback in which type 1 means accepted. It recomputes the same price as
	/// btnAdd and sends the purchase only when the player's gold covers it; the dialog closes
	/// whatever the answer.
	/// </summary>
	public void ShowCost(int type)
	{
		uint goldAdd=(CRPlayerManager.mPlayerExtern.AddLadderNum+1)*5;
			if(type==1){
				if(CRPlayerManager.mPlayerData.Gold<goldAdd){
						UI_Notice.instance.ShowMsg(255);
				}else{
						NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(MsgId.ID_AddLadderNum);
				}
			}

		UI_Notice.instance.Show (false);
	}

	/// <summary>
	/// Type 1 sends the cooldown-skip request; any answer closes the dialog.
	/// </summary>
	public void GoldCD(int type)
	{
		if(type==1){
			CRLadderManager.instance.SendCDRequest();
		}
		UI_Notice.instance.Show (false);
	}

	//Show Rand enmey 
	public void SetModel()
	{
		//模拟数据
		Dictionary<uint,MsgLadder> ladderDic=CRLadderManager.instance.ladderDic;
		Debuger.Log("==============================>"+ladderDic.Count);
		// With no opponents a single placeholder entry is added under key 0 so the grid is not
		// empty; it goes into the manager's own dictionary, not a copy.
		if(ladderDic.Count==0){
			MsgLadder ladderOne=new MsgLadder();
			ladderOne.Name="天梯资格赛";
			ladderOne.Rank=1;
			ladderOne.Lv=99;
			ladderOne.Time=9999;
			ladderOne.Curcar=100004;
			ladderOne.Racemap=101031;
			ladderDic.Add(0,ladderOne);
		}
		foreach(uint key in ladderDic.Keys)
		{
		    MsgLadder aInfo = ladderDic[key];
			GameObject go =  NGUITools.AddChild(mPanel.gameObject, template );
			go.name = aInfo.Cid.ToString();
			go.transform.FindChild("Name").GetComponent<UILabel>().text = aInfo.Name ;
			go.transform.FindChild("RankNum").GetComponent<UILabel>().text = aInfo.Rank.ToString();
			go.transform.FindChild("LvNum").GetComponent<UILabel>().text = aInfo.Lv.ToString();
			// Time is in hundredths of a second: 12345 gives 123 whole seconds, so 02 minutes, 03
			// seconds and 45 hundredths, shown as 02:03:45.
			go.transform.FindChild("VNum").GetComponent<UILabel>().text = (aInfo.Time/100/60).ToString("D2")+":"+(aInfo.Time/100%60).ToString("D2")+":"+(aInfo.Time%100).ToString("D2");
			
			go.transform.FindChild("carIco").GetComponent<UISprite>().spriteName = aInfo.Curcar.ToString();
			// The map id holds the tier in its thousands: 101031/1000 is 101, minus 100 gives
			// sprite t1, the same rule ShowCarInfo uses for currTier.
			go.transform.FindChild("TIco").GetComponent<UISprite>().spriteName = "t"+(aInfo.Racemap/1000-100);

			//同如果是玩家自己则不显示挑战按钮
			if(aInfo.Cid == CRPlayerManager.mPlayerData.Cid) {
				go.transform.FindChild("btnChallenge").gameObject.SetActive(false);
			}
		}
		// Reposition applies CompareRank, so the new rows appear in rank order.
		mPanel.Reposition();

	}
	//Clear Model
	public void ClearModel()
	{
		BetterList<Transform> l=mPanel.GetChildList();
		foreach(Transform obj in l)
		{
			// Unity's Destroy takes effect after the current frame, so these rows stay in the grid
			// until then.
			Destroy(obj.gameObject);
		}
		
	}

	//fresh Default Car Info
	public void RefreshCar()
	{
		ShowDefaultCar((uint)CRCarManager.currCarInfo.car_id);
		isShowChange = false;
	}

	//Export data
	private void ShowDefaultCar(uint carID)
	{
		//=================================
		CRCarManager.CarInfo car=CRCarManager.ownCars[carID];
		//1.CarImg
		carIco.spriteName = car.car_id.ToString();
		//2.ChangePro
		lblChange.text = CRCarManager.instance.CalcChangePro(car) + "%";
		//3.CarOvil
		
		lblOvil.text = CRConfigManager.cfg_Cars[car.car_id].car_fuel.ToString();
		//4.CarState
		if( car.carData.Carsdb.RepairState == 1 ) {			//无法改装		
			lblState.color = Color.red;
			lblState.text = CRConfigManager.mWords [158];
		}
		else {
			// Otherwise shows RepairCd over the configured car_repair value in green, for example
			// 2/5.
			uint cd = car.carData.Carsdb.RepairCd;
			int maxCD = (int)CRConfigManager.cfg_Cars[car.car_id].car_repair;
			lblState.color = Color.green;
			lblState.text = cd + "/" + maxCD;
		}
	}
	private void ShowCarInfo()
	{
		// Sets the current tier from the player's race map with the same thousands rule used for
		// the map sprites.
		CRRaceManager.currTier = CRPlayerManager.mPlayerData.RaceMap/1000 - 100;
		currentCar = CRCarManager.instance.GetDefaultCar();
		CRCarManager.currCarInfo = currentCar;
		ShowDefaultCar((uint)currentCar.car_id);
	}

	// 基本信息刷新
	public void RefreshSelfInfo()
	{
		LadderMsg obj = CRLadderManager.instance.playerInfo;
		lblRank.text = obj.Rank.ToString();
		lblWin.text = obj.WinStreak.ToString();
		lblTimeLeft.text = obj.Num.ToString();
		Debuger.Log ("data cd : " + Util.mTimeToYear((int)obj.Time));
		Debuger.Log ("server time : " + Util.mTimeToYear((int)CRTimeManager.getNowTime()));
		// When server time has reached the stored end time the cooldown is over; otherwise the
		// countdown restarts. Any earlier CDCount is cancelled in both branches so repeated
		// refreshes do not stack timers.
		if ( (uint)CRTimeManager.getNowTime() >= obj.Time ){
			CancelInvoke("CDCount");
			cdTime = 0;
			lblCD.text = "00:00";
			btnFlash.gameObject.SetActive(false);
		}
		else {
			CancelInvoke("CDCount");
			// The extra second is used up by CDCount's first tick, which fires at once: an end 100
			// s away gives 101, and the first tick shows 01:40.
			cdTime = (obj.Time - (uint)CRTimeManager.getNowTime() + 1);
			lblCD.text = (cdTime/60).ToString("D2") + ":" + (cdTime%60).ToString("D2");
			InvokeRepeating("CDCount",0f,1f);
			btnFlash.gameObject.SetActive(true);
		}
	}
	
	// 挑战信息
	public void RefreshEnemyInfo()
	{
		ClearModel();
		// Rebuilding waits 0.1 s so the rows ClearModel destroyed have left the grid before new
		// ones are added.
		Invoke ("SetModel", 0.1f);
	}

	//战报刷新
	public void RefreshFightInfo()
	{
		Debuger.Log ("RefreshFightInfo");
		List<LadderLog> logList = CRLadderManager.instance.fightNewsList;
		int count = fightInfoList.Count;
		for(int i = 0;i < count; i ++)
		{
			fightInfoList[i].text = string.Empty;
		}
		count = logList.Count;
		// Writes report i into label i, in list order; labels without a report keep the empty text
		// set above.
		for(int i = 0; i < count; i ++)
		{
			DealNewObj(fightInfoList[i],logList[i]);
		}
	}
	/// <summary>
	/// Builds a report line from a word template by replacing its a%, b%, c% and d% placeholders.
	/// When the player started the fight (Cid matches), the target's name and Slot are used and
	/// Result 1 picks words 205 and 207. Otherwise the challenger's name and Tslot are used, and
	/// words 205 and 206 swap places. The d% value is wrapped in NGUI color tags to show yellow.
	/// </summary>
	private void DealNewObj(UILabel labelObj,LadderLog newObj)
	{
		string formStr = "";
		if (newObj.Cid == CRPlayerManager.mPlayerData.Cid) {
			formStr = CRConfigManager.mWords[203].Replace("a%",newObj.Tname);
			//1为成功
			if (newObj.Result == 1) {
				formStr = formStr.Replace("b%",CRConfigManager.mWords[205]);
				formStr = formStr.Replace("c%",CRConfigManager.mWords[207]);
			} 
			//2 3为失败
			else {
				formStr = formStr.Replace("b%",CRConfigManager.mWords[206]);
				formStr = formStr.Replace("c%",CRConfigManager.mWords[209]);
			}
			formStr = formStr.Replace("d%","[ffff00]"+newObj.Slot+"[-]");
		} else {
			formStr = CRConfigManager.mWords[204].Replace("a%",newObj.Name);
			//1为成功
			if (newObj.Result == 1) {
				formStr = formStr.Replace("b%",CRConfigManager.mWords[206]);
				formStr = formStr.Replace("c%",CRConfigManager.mWords[208]);
			} 
			//2 3为失败
			else {
				formStr = formStr.Replace("b%",CRConfigManager.mWords[205]);
				formStr = formStr.Replace("c%",CRConfigManager.mWords[209]);
			}
			formStr = formStr.Replace("d%","[ffff00]"+newObj.Tslot+"[-]");
		}
		labelObj.text = formStr;
	}

	//====
	public void CDCount()
	{
		// At zero the timer stops, the flash button hides and ladder data is requested again;
		// otherwise one second is taken off and the mm:ss label redrawn.
		if (cdTime == 0) {
			Debuger.Log("Cancel   CDCount");
			CancelInvoke("CDCount");
			CRLadderManager.instance.SendRequestForLadders();
			btnFlash.gameObject.SetActive(false);
		}
		else {
			cdTime -= 1;
			lblCD.text = (cdTime/60).ToString("D2") + ":" + (cdTime%60).ToString("D2");
		}
	}
	//Refresh FightNum
	public void RefreshNum(AddLadderNum data)
	{
		// Updates the manager's copy as well, so later reads of playerInfo.Num agree with the
		// label.
		CRLadderManager.instance.playerInfo.Num = data.Num;
		lblTimeLeft.text = data.Num.ToString();
	}

	//Event
	private void OnEnable()
	{
		// Subscribed only while the object is enabled, so RefreshNum does not run on an inactive
		// screen; OnDisable removes it if the event is registered.
		Messenger.AddListener<AddLadderNum>("LadderFightNum",RefreshNum);
	}

	private void OnDisable()
	{
		if(Messenger.eventTable.ContainsKey("LadderFightNum"))
		{
			Messenger.RemoveListener<AddLadderNum>("LadderFightNum",RefreshNum);
		}
	}
}
