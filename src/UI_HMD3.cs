/*
 * Shows a boss introduction for the race chosen in UI_carTrack: the boss's portrait, name and
 * speech from mBossInfo, and the current tier's icon and gang from mGangs. btnGo requests the game
 * rank for that tier and race, then advances the guide. btnClose only hides the panel.
 */
using UnityEngine;

public class UI_HMD3 : CRBaseUI {

	public static UI_HMD3 instanse;
	private UISprite icoHead;
	private UILabel labName;
	private UILabel labInfo;
	private UISprite icoTier;
	private UISprite icoLogo;
	private UILabel labLname;
	public uint nRaceID;

	public override void OnStart ()
	{
		instanse = this;
		groupID = 4;

		icoHead = transform.Find("TX/icoHead").GetComponent<UISprite>();
		labName = transform.Find("TX/labName").GetComponent<UILabel>();
		labInfo = transform.Find("TX/labInfo").GetComponent<UILabel>();
		icoTier = transform.Find("TX/icoTier").GetComponent<UISprite>();
		icoLogo = transform.Find("TX/icoLogo").GetComponent<UISprite>();
		labLname = transform.Find("TX/labLname").GetComponent<UILabel>();
	}

	public override void Show (bool bshow)
	{
		base.Show (bshow);
		if(bshow){
			// The race ID is copied when the panel opens, so SetValue and btnGo use the same ID
			// even if UI_carTrack.mRaceID changes later.
			nRaceID = UI_carTrack.mRaceID;
			SetValue();
		}
	}

	public void SetValue(){
		// Example: an ico value of "b1" loads the sprite "b1_1.jpg" from Atlas_Boss.
		string ap = CRConfigManager.mBossInfo[nRaceID].ico + "_1.jpg";
		CRUIManager.instance.setSpriteIco(icoHead,"Atlas_Boss",ap);
		labName.text = CRConfigManager.mBossInfo[nRaceID].name;
		labInfo.text = CRConfigManager.mBossInfo[nRaceID].talk1;
		icoTier.spriteName = "t"+CRRaceManager.currTier;
		CRConfigManager.gangInfo gang = CRConfigManager.mGangs[CRRaceManager.currTier];
		// The gang is looked up by the same currTier used for the tier sprite, so the tier icon
		// and the gang logo always match.
		CRUIManager.instance.setSpriteIco(icoLogo,"Atlas_Boss",gang.ico);
		labLname.text = gang.name;
	}
	
	public void OnButtonClick(GameObject go){
		string objName = go.name;
		if(objName == "btnClose"){
			Show(false);
		}
		if(objName == "btnGo"){
			Show(false);
			NetworkMgr.m_pSend.SEND_CG_REQ_GAME_RANK (CRRaceManager.currTier,nRaceID);
			CRGuideManger.instance.NextGuide();
		}
	}
}
