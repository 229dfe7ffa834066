/*
 * Shows the guide car's name, tier and fuel use from CRConfigManager.cfg_Cars, using the car in
 * CRGuideManger.guideCar. Pressing btnGame starts the matching guide race.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UI_GuidecarMain : CRBaseUI {

	public static UI_GuidecarMain instance;
	private UILabel labCarName;
	private UILabel labTier;
	private UILabel labUseOil;

	public override void OnStart ()
	{
		instance = this;

		labCarName = transform.Find("objBottom/objInfo/labCarName").GetComponent<UILabel>();
		labTier = transform.Find("objBottom/objInfo/labTier").GetComponent<UILabel>();
		labUseOil = transform.Find("objBottom/objInfo/labOil").GetComponent<UILabel>();
	}

	public override void Show(bool bshow){
		base.Show(bshow);
		if(bshow){
			SetValue();
		}
	}

	public void SetValue(){
		CRCarManager.CarInfo car = CRGuideManger.guideCar;
		uint id = (uint)car.car_id;
		labCarName.text = CRConfigManager.cfg_Cars[id].car_name;
		// Example: a car_tier of 3 is shown as "T3".
		labTier.text = "T"+CRConfigManager.cfg_Cars[id].car_tier;
		labUseOil.text = CRConfigManager.mWords[193] + CRConfigManager.cfg_Cars[id].car_fuel;
	}

	public void OnButtonClick(GameObject go){
		string objName = go.name;
		if(objName == "btnGame"){
			if(UI_Guide2.instance){
				Debuger.Log("@@-------------->1");
				UI_Guide2.instance.Show(false);
			}
			// Guide 1004 leads to level 900001 and guide 1006 to level 900002, the two levels that
			// UI_Guide3 has scripts for. Any other guide ID only hides the UI_Guide2 pointer.
			if(CRGuideManger.nowGuideID == 1004){
				NetworkMgr.m_pSend.SEND_CG_GuideRecord (910001);
				CRRaceManager.instance.changeToGuideRace(900001);
			}else if(CRGuideManger.nowGuideID == 1006){
				NetworkMgr.m_pSend.SEND_CG_GuideRecord (920001);
				CRRaceManager.instance.changeToGuideRace(900002);
			}
		}
	}
}
