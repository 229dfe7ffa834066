/*
 * Seven-day login reward panel. OnStart binds the seven reward slots, fills their icons and counts
 * once from reward table 1, and registers with CRPlayerManager so that every activity change calls
 * SetValue. SetValue reads the login day count and the claimed flag to set the slider and the
 * claim button.
 */
using UnityEngine;

public class UI_contLogin : CRBaseUI {
	struct oneItem {
		public UISprite icoItem;
		public UILabel labNum;
	}
	
	UISlider loginSld;
	UIButton btnGet;
	oneItem[] loginItems = new oneItem[7];
	uint contDay;
	bool isGet;
	
	public override void OnStart(){
		groupID = 1;
		for(int i=0;i<7;i++){
			oneItem item;
			// Slot i is the child named "1000"+(i+1), giving 10001 to 10007.
			item.icoItem = transform.Find("1000"+(i+1)+"/icoItem").GetComponent<UISprite>();
			item.labNum = transform.Find("1000"+(i+1)+"/labNum").GetComponent<UILabel>();
			loginItems[i] = item;
		}
		loginSld = transform.Find("sldSign").GetComponent<UISlider>();
		btnGet = transform.Find("btnGet").GetComponent<UIButton>();
		CRPlayerManager.instance.AddActChangeHandler(new CRPlayerManager.ActChangeHandler(ActChange));
		SetInit();
	}
		
	public override void Show(bool bshow){
		base.Show(bshow);
		if(bshow){
			SetValue();
		}
	}
	
	public void ActChange(Msg.Activity act){
		SetValue();
	}
	
	public void SetInit(){
		for(int i=0;i<7;i++){
			uint itemID = CRConfigManager.mRewards[1][i].rItem1;
			string ico = CRConfigManager.cfg_item[itemID].ico+"_zc";
			CRUIManager.instance.setSpriteIco(loginItems[i].icoItem,"Atlas_Items",ico);
			loginItems[i].labNum.text = "X" + CRConfigManager.mRewards[1][i].rNum1;
		}
	}
	
	public void SetValue(){
		contDay = CRPlayerManager.mActivity.Login;
		isGet = CRPlayerManager.mActivity.Loginreward;
		// Three days give 3/7, about 0.43.
		loginSld.sliderValue = contDay/7.0f;
		// Once the reward is claimed, the button loses its collider and is drawn black with the
		// claimed text.
		if(isGet){
			btnGet.collider.enabled = false;
			btnGet.transform.Find("Label").GetComponent<UILabel>().text = CRConfigManager.mWords[65];
			btnGet.defaultColor = Color.black;
		}
		else{
			btnGet.collider.enabled = true;
			btnGet.transform.Find("Label").GetComponent<UILabel>().text = CRConfigManager.mWords[64];
			btnGet.defaultColor = Color.white;
		}
	}
	
	public void OnButtonClick(GameObject go){
		string btnName = go.name;
		if(btnName == "btnClose"){
			Show(false);
		}
		// This is not an else branch, so both checks run. The claim sends the login activity type
		// with the current day count.
		if(btnName == "btnGet" && !isGet){
			NetworkMgr.m_pSend.SEND_CG_REQ_GETACTREWARD((uint)Msg.ActType.am_login,contDay);
		}
	}
}
