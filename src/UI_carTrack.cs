/*
 * Shows the current tier's races five per page in five fixed slots that OnStart builds once.
 * Show(true) calls SetCount, which resets to page one, works out the page count and calls
 * SetInitValue to fill the slots. The left and right buttons move nowPage and refill the slots. A
 * slot click maps back to a race ID through the page offset. It then either sends a rank request
 * or stores the ID in the static mRaceID and opens another screen, depending on whether the player
 * has saved level data for that race.
 */
using UnityEngine;

public class UI_carTrack : CRBaseUI {
	public static UI_carTrack instance = null;
	
	/// <summary>
	/// Slot i is bound to the scene child "objTrack"+(i+1), so a slot's index is one less than its
	/// button number.
	/// </summary>
	oneTrack[] AllShowTrack = new oneTrack[5];

	UILabel labPage;
	UISprite	icoTier;
	
	int nowPage = 1;
	int countPage = 1;

	public override void OnStart(){
		instance = this;
		groupID = 4;
		for(int i=0;i<5;i++){
			oneTrack item = new oneTrack();
			item.objTrack = transform.Find("objTrack" + (i + 1)).gameObject;
			item.icoBrand = item.objTrack.transform.Find("icoBrand").GetComponent<UISprite>();
			item.icoBoss = item.objTrack.transform.Find("icoBoss").GetComponent<UISprite>();
			item.labName = item.objTrack.transform.Find("labName").GetComponent<UILabel>();
			item.labTime = item.objTrack.transform.Find("objTime/labTime").GetComponent<UILabel>();
			item.labSilver = item.objTrack.transform.Find("objMoney/labSilver").GetComponent<UILabel>();
			item.labGold = item.objTrack.transform.Find("objMoney/labGold").GetComponent<UILabel>();
			item.icoNo = item.objTrack.transform.Find("icoNo").GetComponent<UISprite>();
			item.labLv = item.objTrack.transform.Find("labLv").GetComponent<UILabel>();
			item.icoNo.enabled = false;
			AllShowTrack[i] = item;
		}
		labPage = transform.Find("labPage").GetComponent<UILabel>();
		icoTier = transform.Find("icoTier").GetComponent<UISprite>();
	}
		
	public override void Show(bool bshow){
		base.Show(bshow);
		if(bshow){
			SetCount();
		}
	}
	
	/// <summary>
	/// Holds the clicked race ID only when the player has no saved level data for it, and is reset
	/// to zero otherwise.
	/// </summary>
	public static uint mRaceID = 0;

	public void SetCount(){
		nowPage = 1;
		icoTier.spriteName = "t" + CRRaceManager.currTier;
		// Ceiling division by five: 12 races give 12/5 = 2, plus one for the remainder, so 3
		// pages. An empty list gives 0, which is raised to 1 below.
		countPage = CRConfigManager.cfg_RaceIDList[CRRaceManager.currTier].Count / 5;
		if(CRConfigManager.cfg_RaceIDList[CRRaceManager.currTier].Count % 5 != 0)
			countPage++;
		if(countPage == 0)
			countPage = 1;
		SetInitValue();
		
	}
	
	public void SetInitValue(){
		labPage.text = nowPage + "/" + countPage;
		// Walks the five list indexes of the current page. On page 2, i runs from 5 to 9, and j =
		// i%5 maps them back to slots 0 to 4.
		for(int i=(nowPage-1)*5;i<nowPage*5;i++ ){
			int j = i%5;
			// Indexes past the end of the list hide their slot, so with 7 races, page 2 shows only
			// slots 0 and 1.
			if(i > CRConfigManager.cfg_RaceIDList[CRRaceManager.currTier].Count -1){
				NGUITools.SetActive(AllShowTrack[j].objTrack,false);
				continue;
			}
			NGUITools.SetActive(AllShowTrack[j].objTrack,true);
			uint raceID = CRConfigManager.cfg_RaceIDList[CRRaceManager.currTier][i];
			CRConfigManager.RaceInfo raceObj = CRConfigManager.cfg_Races[raceID];

			AllShowTrack[j].icoBrand.enabled = false;

			AllShowTrack[j].labName.text = CRConfigManager.mBossInfo[raceID].name;
			
			// A race with no entry in LevelDatas shows a time of zero.
			uint timeNum = 0;
			if (CRRaceManager.LevelDatas.ContainsKey (raceID)){
				timeNum = CRRaceManager.LevelDatas[raceID].race_besttime;
			}
			AllShowTrack[j].labTime.text =  Util.mTimeToStr((int)timeNum);
						
			AllShowTrack[j].labLv.text = raceObj.level + "";
			AllShowTrack[j].labSilver.text = raceObj.silver + "";
			
			//boss头像
			string  ico = CRConfigManager.mBossInfo[raceID].ico + "_1.jpg";
		    CRUIManager.instance.setSpriteIco(AllShowTrack[j].icoBoss, "Atlas_Boss", ico);
			// A tier above the player's open tier masks every race. Otherwise race IDs are
			// compared with RaceMap: lower IDs enable icoNo, the equal ID is shown plainly, and
			// higher IDs get the "who.jpg" portrait and an empty name.
			if(CRRaceManager.currTier > CRPlayerManager.NowOpenTier){
				AllShowTrack[j].icoNo.enabled = false;
				CRUIManager.instance.setSpriteIco(AllShowTrack[j].icoBoss, "Atlas_Boss", "who.jpg");
				AllShowTrack[j].labName.text = "";
			}
			else if (CRConfigManager.cfg_RaceIDList[CRRaceManager.currTier][i] < CRPlayerManager.mPlayerData.RaceMap){
				AllShowTrack[j].icoNo.enabled = true;
			}
			else if (CRConfigManager.cfg_RaceIDList[CRRaceManager.currTier][i] == CRPlayerManager.mPlayerData.RaceMap){
				AllShowTrack[j].icoNo.enabled = false;
			}
			else if (CRConfigManager.cfg_RaceIDList[CRRaceManager.currTier][i] > CRPlayerManager.mPlayerData.RaceMap){
				AllShowTrack[j].icoNo.enabled = false;
				CRUIManager.instance.setSpriteIco(AllShowTrack[j].icoBoss, "Atlas_Boss", "who.jpg");
				AllShowTrack[j].labName.text = "";
			}
		}
	}
	
	public void OnButtonClick(GameObject go){
		string btnName = go.name;
		if(btnName.Contains("objTrack")){
			int num = int.Parse(btnName.Replace("objTrack",""));
			if(num == 1)
				CRGuideManger.instance.NextGuide();
			// Rebuilds the list index from page and slot: page 2 with objTrack3 gives (2-1)*5 + 3
			// - 1 = 7.
			uint raceID = CRConfigManager.cfg_RaceIDList[CRRaceManager.currTier][(nowPage-1)*5 + num -1];
			// A race with an ID above RaceMap can't be opened, matching the masked slots.
			if(raceID > CRPlayerManager.mPlayerData.RaceMap)
				return;
			CRRaceManager.currLevel = raceID;
			if(CRRaceManager.canRaceTheLevel(raceID)== RaceLimit.RL_LV){
				// Puts the race's required level into the "%s" placeholder of the message.
				string msg = CRConfigManager.mWords[28].Replace("%s",CRConfigManager.cfg_Races[raceID].level+"");
				UI_carMsgA.instance.ShowMsg(msg);
				return;
			}
			else{
				if(CRRaceManager.LevelDatas.ContainsKey (raceID)){
					mRaceID = 0;
					NetworkMgr.m_pSend.SEND_CG_REQ_GAME_RANK(CRRaceManager.currTier, raceID);
				}
				else{
					mRaceID = raceID;
					CRUIManager.instance.Show2DUI("UI_HMD3");
				}
			}
		}
		else if(btnName == "btnClose"){
			Show(false);
		}
		else if(btnName == "btnLeft"){
			if(nowPage > 1){
				nowPage -- ;
				SetInitValue();
			}
			else
				return;
		}
		else if(btnName == "btnRight"){
			if(nowPage < countPage){
				nowPage ++;
				SetInitValue();
			}
			else
				return;
		}
	}
	
	public class oneTrack{
		public GameObject objTrack;
		public UISprite icoBrand;
		public UISprite icoBoss;
		public UILabel labName;
		public UILabel labTime;
		public UILabel labSilver;
		public UILabel labGold;
		public UISprite icoNo;
		public UILabel labLv;

	}
}
