/*
 * Lists the player's cars as cards in a grid, one tier at a time. Show(true) builds the list for
 * the current tier. The up and down buttons step chooseTier between 1 and currTier, clear the
 * cards and rebuild them after a short Invoke delay. Clicking a card sets the current car and
 * hides the panel. Hiding runs any callback set through AddDelegate and then drops it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_newCarChoose : CRBaseUI {
	public static UI_newCarChoose instance;
	
	UISprite tIco;
	UIGrid mPanel;
	
	List<CRCarManager.CarInfo> showList;
	GameObject template;
	
	int chooseTier;
	
	public override void OnStart(){
		instance = this;
		groupID = 4;
		Init();
	}
	
	void OnEnable(){
		Messenger.AddListener ("mainReturn", new Callback (OnReturn));
		UI_carMain.instance.ShowType (2);
	}
	
	void OnDisable(){
		if(Messenger.eventTable.ContainsKey("mainReturn"))
			Messenger.RemoveListener ("mainReturn", new Callback (OnReturn));
	}
	
	public void OnReturn(){
		Show(false);
	}
	
	void Init(){
		showList = new List<CRCarManager.CarInfo>();
		tIco = transform.FindChild("L/Sprite").GetComponent<UISprite>();
		template = transform.FindChild("R/template").gameObject;
		mPanel = transform.FindChild("R/dragview/UIGrid").GetComponent<UIGrid>();
	}

	public delegate void CarChooseDelegate();
	CarChooseDelegate _delegate;

	public override void Show(bool bshow){
		if (bshow) {
			Refresh ();
		}
		else{
			// The callback fires once per hide and is cleared right after, so callers must call
			// AddDelegate again before each use.
			if(_delegate != null)
				_delegate ();
			RemoveDelegate();
			ClearModel();
		}
		base.Show (bshow);
	}

	public void Refresh(){
		SetCars();
	}
	
	public void OnButtonClick(GameObject go){
		string btnName = go.name;
		if(btnName == "btnUp"){
			if(chooseTier < CRRaceManager.currTier){
				ClearModel();
				chooseTier++;
				showList = CRCarManager.instance.GetTierCarList(chooseTier);
				tIco.spriteName = "t"+chooseTier;
				// Destroy takes effect at the end of the frame, so the delayed rebuild runs after
				// the cleared cards are gone.
				Invoke("SetModel",0.2f);
			}
		}
		else if(btnName == "btnDown"){
			if(chooseTier > 1){
				ClearModel();
				chooseTier--;
				showList = CRCarManager.instance.GetTierCarList(chooseTier);
				tIco.spriteName = "t"+chooseTier;
				Invoke("SetModel",0.2f);
			}
		}
		else{
			// Any other clicked object is a car card, whose name SetModel set to the car ID.
			uint carID = uint.Parse(go.name);
			Debuger.Log("choose " + carID);
			CRCarManager.currCarInfo = CRCarManager.ownCars[carID];
			go.transform.FindChild("btnSelect").GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
			Show(false);
		}
	}
	
	
	public void SetCars(){
		tIco.spriteName = "t"+CRRaceManager.currTier;
		showList = CRCarManager.instance.GetTierCarsList();
		// Tier stepping starts from the first listed car's tier, so the list must not be empty.
		chooseTier = (int)CRConfigManager.cfg_Cars[showList[0].car_id].car_tier;
		Invoke("SetModel",0.1f);
	}
	
	void SetModel() {
		foreach (CRCarManager.CarInfo carInfo in showList) {
			GameObject obj = NGUITools.AddChild(mPanel.gameObject, template);
			obj.SetActive(true);
			obj.name = carInfo.car_id.ToString();
			obj.transform.FindChild("carIco").GetComponent<UISprite>().spriteName = obj.name;
			obj.transform.FindChild("lblChange").GetComponent<UILabel>().text = CRCarManager.instance.CalcChangePro(carInfo)+"%";
			UILabel tLabel = obj.transform.FindChild("lblOvil").GetComponent<UILabel>();
			UILabel tstate;
			CRConfigManager.CarObj carObj = CRConfigManager.cfg_Cars[carInfo.car_id];
			tLabel.text = carObj.car_fuel + "";
			tstate = obj.transform.FindChild("lblState").GetComponent<UILabel>();
			// RepairState 1 shows a red status word. Otherwise green text shows the RepairCd value
			// against the car's car_repair, for example "2/5".
			if(carInfo.carData.Carsdb.RepairState == 1){
				tstate.color = Color.red;	
				tstate.text = CRConfigManager.mWords[158];
			}
			else{
				uint nCD = carInfo.carData.Carsdb.RepairCd;
				uint max = (uint)(int)CRConfigManager.cfg_Cars[carInfo.car_id].car_repair;
				tstate.color = Color.green;
				tstate.text = nCD + "/"+ max;
			}
		}
		mPanel.Reposition();
		mPanel.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	public void ClearModel(){
		// GetComponentsInChildren includes the grid's own transform, so the grid is skipped by
		// name and only the cards are destroyed.
		Transform[] childs = mPanel.gameObject.transform.GetComponentsInChildren<Transform>();
		int childCount = childs.Length;
		for (int i = 0; i < childCount; i++) {
			if (childs[i].gameObject.name != "UIGrid")
				Destroy (childs[i].gameObject);
		}
	}

	public void AddDelegate(CarChooseDelegate del){
		// Holds a single callback, so a second call replaces the first.
		_delegate = del;
	}
	public void RemoveDelegate(){
		Debuger.Log("Remove Delegate");
		_delegate = null;
	}
}
