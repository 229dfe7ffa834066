/*
 * Shows a boss portrait, the boss name and one line of boss dialogue for the race ID held by
 * UI_carTrack. The line is chosen by the last race result. Pressing OK hides the panel, shows the
 * main and result screens, and moves to the next guide step.
 */
using UnityEngine;

public class UI_HMD4 : CRBaseUI {	
	public static UI_HMD4 instanse;
	
	private UISprite icoHead;
	private UILabel labName;
	private UILabel labInfo;
	
	public uint nRaceID = 0;
	
	public override void OnStart()
	{
		instanse = this;
		
		icoHead = transform.Find("TX/icoHead").GetComponent<UISprite>();
		labName = transform.Find("TX/labName").GetComponent<UILabel>();
		labInfo = transform.Find("TX/labInfo").GetComponent<UILabel>();
	}
	
	public override void Show(bool bshow){
		base.Show(bshow);		
		if(bshow){
			// The race ID is copied on each show, so SetValue reads the race that was just run;
			// mBossInfo must contain this ID.
			nRaceID = UI_carTrack.mRaceID;
			SetValue();
		}
	}
	
	
	public void SetValue()
	{		
		string strIco = CRConfigManager.mBossInfo[nRaceID].ico+"_1.jpg";
		CRUIManager.instance.setSpriteIco(icoHead,"Atlas_Boss",strIco);
		labName.text = CRConfigManager.mBossInfo[nRaceID].name;		
		// A result of 0 selects talk2; any other value selects talk3.
		if(CRRaceManager.raceResult.Result == 0)
		{
			labInfo.text = CRConfigManager.mBossInfo[nRaceID].talk2;
		}else{
			labInfo.text = CRConfigManager.mBossInfo[nRaceID].talk3;
		}
	}
	
	
	public void OnButtonClick(GameObject go)
	{			
		string name = go.name;
		if(name == "btnOk"){
			Show(false);
			UI_carMain.instance.Show(true);
			CRUIManager.instance.Show2DUI("UI_carResult");
			CRGuideManger.instance.NextGuide();
		}
	}
	
}
