/*
 * Shows the daily activity list and four reward boxes. OnStart clones one row per configured event
 * from a template. Each Show(true) runs SetValue, which rebuilds the total score mScore: every
 * event whose progress reaches its target adds its score. ChangeBox then compares that score and
 * the player's EventReward with the four box thresholds to pick each box sprite and to show or
 * hide the claim button. btnGet claims only the lowest claimable box per click. TermShow maps
 * event ids to row indexes, so SetValue must run before ChangeValue can be called by id.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Msg;

public class UI_carLiveness : CRBaseUI {

	private struct Term
	{
		public GameObject objTerm;
		public UILabel labTerm;
		public UILabel labNum;
		public UILabel labLiveness;
		public UISprite icoIsdo;
	}
	private List<Term> mTerms=new List<Term>();
	private GameObject template;
	private UISprite[] mRewards = new UISprite[4];
	private UILabel[] mLabValues = new UILabel[4];
	private UILabel[] mLabBoxInfos = new UILabel[4];

	/// <summary>
	/// Score thresholds of the four boxes, read lazily from reward group 4 by getValue.
	/// </summary>
	private List<uint> mScores = new List<uint>();
	List<CRConfigManager.Reward> comReward =new List<CRConfigManager.Reward>();
	private UIGrid uiGrid;
	private UISlider sldPre;
	private UISlider msldSign;

	//总活跃度
	private UILabel nLiveness;
	private Dictionary<uint,int> TermShow=new Dictionary<uint, int>();

	//活跃度与位置
	private uint mScore = 0;
	private int temIndex=10;

	//领取按钮
	private UIButton btnGet;
	//是否提示玩家可以领取
	private bool bNotify = false;
	
	public static UI_carLiveness instance;

	//=======================================
	
	
	//=======================================
	
	public override void OnStart ()
	{
		instance = this;
		groupID = 1;
		
		template = transform.Find("L/template").gameObject;
		// Moves the template far outside the visible area so it does not show among the list rows.
		template.transform.localPosition = new Vector3 (0, 10000, 0);
	 	uiGrid = transform.Find("L/objList/UIGrid").GetComponent<UIGrid>();
		for (int i = 0; i < 4; i++)
		{
			mRewards[i] = transform.Find("R/box" + (i + 1) + "/box" + (i + 1)).GetComponent<UISprite>();
			mLabValues[i] = transform.Find("R/box" + (i + 1) + "/Label").GetComponent<UILabel>();
			mLabBoxInfos[i] = transform.Find("R/boxInfo"+(i+1)).GetComponent<UILabel>();
		}

		nLiveness = transform.Find("R/Num").GetComponent<UILabel>();
		msldSign = transform.Find("R/Progress Bar").GetComponent<UISlider>();
		btnGet = transform.Find("R/btnGet").GetComponent<UIButton>();	
		InitCreatModel ();
	}
	
	public void InitCreatModel()
	{
		for(int kkl=0;kkl<CRConfigManager.cfg_Events.Count;kkl++)
		{
			GameObject go=NGUITools.AddChild(uiGrid.gameObject,template);
			Term term;
			term = new Term ();			
			term.objTerm=go;
			term.objTerm.name="objLiv"+(kkl+1);
			term.icoIsdo=go.transform.Find("DoneIco").GetComponent<UISprite>();
			term.labTerm=go.transform.Find("labTerm").GetComponent<UILabel>();
			term.labLiveness=go.transform.Find("labLiveness").GetComponent<UILabel>();
			term.labNum=go.transform.Find("labNum2").GetComponent<UILabel>();
			mTerms.Add(term);
		}
		uiGrid.Reposition ();
	}

	public override void Show (bool bshow)
	{
		base.Show (bshow);
		if (bshow) {			
			UI_carMain.instance.ChangeTitle(243);
			// The listener is added on each show and removed on hide, so mainReturn closes this
			// screen and opens UI_carMain only while it is showing.
			Messenger.AddListener("mainReturn",OnReturn);
			SetValue ();				
		} else {
			if(Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.RemoveListener("mainReturn",OnReturn);
			}
		}
	}
	private void OnReturn()
	{
		Show (false);
		CRUIManager.instance.Show2DUI ("UI_carMain");
	}

	public void SetValue()
	{ 
		// Reset first because ChangeValue adds to mScore for each finished event.
		mScore = 0;
		for(int i = 0; i < CRConfigManager.cfg_Events.Count; i ++)
		{
			uint eventID =(uint) CRConfigManager.cfg_Events[i].eID;
			TermShow[eventID]=i;
			ChangeValue(eventID);
		}
		ChangeBox ();
		SetBoxInfo ();
	}

	//GetBoxInfo
	public void SetBoxInfo()
	{
		// Reward group 4 holds the four boxes in order; each item slot with a nonzero id adds a
		// line with the name in white and the count in green, using NGUI color tags.
		List<CRConfigManager.Reward> mRewards=CRConfigManager.mRewards[4];
		for(int i=0;i<4;i++)
		{
			CRConfigManager.Reward rr=mRewards[i];
			string tempStr="";
			if(rr.rItem1!=0)
			{
				string str="[ffffff]"+CRConfigManager.cfg_item[rr.rItem1].name+"[-][00ff00]x"+rr.rNum1+"[-]";
				tempStr+=str+"\n";
			}
			if(rr.rItem2!=0)
			{
				string str="[ffffff]"+CRConfigManager.cfg_item[rr.rItem2].name+"[-][00ff00]x"+rr.rNum2+"[-]";
				tempStr+=str+"\n";
			}
			if(rr.rItem3!=0)
			{
				string str="[ffffff]"+CRConfigManager.cfg_item[rr.rItem3].name+"[-][00ff00]x"+rr.rNum3+"[-]";
				tempStr+=str+"\n";
			}
			if(rr.rItem4!=0)
			{
				string str="[ffffff]"+CRConfigManager.cfg_item[rr.rItem4].name+"[-][00ff00]x"+rr.rNum4+"[-]";
				tempStr+=str;
			}
			mLabBoxInfos[i].text=tempStr;
		}
	}

	public void ChangeValue(uint eventID)
	{
		int index=TermShow[eventID];
		//活跃度描述
		mTerms [index].labTerm.text = CRConfigManager.cfg_Events[index].eInfo;
		uint num = 0;
		// Events with no progress record count as 0.
		if (CREventManager.mEvents.ContainsKey(eventID))
		{
			num = CREventManager.mEvents[eventID].Num;
		}
		mTerms [index].labNum.text = num + "/" + CRConfigManager.cfg_Events[index].eNum;
		// With a target of 5 and progress of 5, the done icon shows and the event's score is added
		// to mScore.
		if (num >= CRConfigManager.cfg_Events[index].eNum) {
			mTerms[index].icoIsdo.enabled=true;

			mScore += (uint)CRConfigManager.cfg_Events[index].eScore;
		}
		else {
			mTerms[index].icoIsdo.enabled=false;
		}
		mTerms [index].labLiveness.text = CRConfigManager.cfg_Events[index].eScore+"";
	}


	private void getValue()
	{
		foreach (uint mtype in CRConfigManager.mRewards.Keys) {
			if(mtype==4){
				comReward=CRConfigManager.mRewards[mtype];
				for(int i=0;i<CRConfigManager.mRewards[mtype].Count;i++)
				{
					mScores.Add((uint)CRConfigManager.mRewards[mtype][i].rValue);						
				}
			}
		}
	}
	
	public void ChangeBox()
	{
		// getValue runs only while fewer than four thresholds are held.
		if (mScores.Count < 4) {
			getValue ();
		}
		bNotify = false;
		Debuger.Log("mLabValues="+mLabValues.Length+",mScores="+mScores.Count);
		for (int i = 0; i < 4; i++) {
			mLabValues [i].text = mScores[i]+"";
			// Checked in order: a threshold above the score is locked, one at or below EventReward
			// counts as claimed, and any other is claimable and sets bNotify. With score 60,
			// EventReward 30 and thresholds 30/60/90/120, the boxes are claimed, claimable,
			// locked, locked.
			if( mScores[i] > mScore ) {
				//未领取, 活跃度不足
				mRewards[i].spriteName = (i+1) + "jixiangzi_hui"; 
			} 
			else if ( mScores[i] <= CRPlayerManager.mPlayerData.EventReward ) {
				//已领取 
				mRewards[i].spriteName = (i+1) + "ji_lingqu";     
			} 
			else {
				bNotify = true;		
				//可领取
				mRewards[i].spriteName = (i+1) + "jixiangzi";   
			}
		}
		CheckGet ();
		nLiveness.text = mScore.ToString();
		// The slider spans scores 0 to 100, so a score of 60 fills it to 0.6.
		msldSign.value = (float)mScore / 100f;
	}
	
	public void CheckGet()
	{
		if (bNotify) {
			btnGet.gameObject.SetActive(true);		
		}
		else {
			btnGet.gameObject.SetActive(false);
		}
	}
	
	//按钮点击
	public void OnButtonClick(GameObject go)
	{
		string goName = go.name;
		if(goName == "btnClose")
		{
			Show(false);
		}

		if(goName == "btnGet")
		{
			//宝箱
			for(int i=0;i<4;i++)
			{
				// Sends a claim for the first box above EventReward and within the score, then
				// returns, so each further box takes another click.
				if(mScores[i]>CRPlayerManager.mPlayerData.EventReward&&mScores[i]<=mScore)
				{
					NetworkMgr.m_pSend.SEND_CG_REQ_GETACTREWARD (4,mScores[i]);
					return;							
				}
			}
		}
	}
}
