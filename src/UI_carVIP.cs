/*
 * Builds one scrollable card per VIP level from config, plus a header with the player's current
 * level and progress toward the next one. SetModel clones the template once at start. Show(true)
 * then calls RefreshData to fill the header and set the gift buttons, raises the panel depth and
 * centers the scroll on the player's card. While enabled, the panel listens for "mainReturn",
 * which hides it, and "VipRecharge", which refreshes it.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_carVIP : CRBaseUI
{

		public static UI_carVIP instance;
		private List<UILabel> titleList;
		private GameObject currentVip, nextVip, template;
		private UILabel nowLevel, sliderLabel, lblMoneyLeft, lblTitle, lblWillVip;
		private UISlider moneySlider;

		/// <summary>
		/// Each vipEffectDic row maps a field index to a value. RefreshData reads field 1 of the
		/// next level as the recharge target, and OnButtonClick reads field 2 as the gift item ID.
		/// </summary>
		Dictionary<ObscuredUInt, ObscuredUInt> selfInfo;
		Dictionary<uint, UILabel> showLabelList;

		private UIGrid mPanel;
		private UIButton btnGet;

		private UIScrollView mSView;
		private UICenterOnChild uiCenter;


		private GameObject disShow;

		private uint levelIndex;

		/// <summary>
		/// The panel depth read in Init, restored when the panel hides.
		/// </summary>
		private int defaultDepth;

		private bool isShowed = false;
	
		public override void OnStart ()
		{
				instance = this;
		
				groupID = 4;
				Init ();
		}
	
		private void Init ()
		{
				defaultDepth = this.transform.GetComponent<UIPanel> ().depth;
				showLabelList = new Dictionary<uint, UILabel> ();
				mPanel = transform.FindChild ("ScrollView/Grid").GetComponent<UIGrid> ();
				template = transform.FindChild ("template").gameObject;
				nowLevel = transform.FindChild ("PanelT/VIPNum").GetComponent<UILabel> ();
				currentVip = transform.FindChild ("PanelT/currentVIP").gameObject;
				nextVip = transform.FindChild ("PanelT/nextVIP").gameObject;
				sliderLabel = transform.FindChild ("PanelT/disShow/Label").GetComponent<UILabel> ();
				lblMoneyLeft = transform.FindChild ("PanelT/disShow/LabelMoney").GetComponent<UILabel> ();
				lblTitle = transform.FindChild ("PanelT/disShow/TItle").GetComponent<UILabel> ();
				lblWillVip = transform.FindChild ("PanelT/disShow/LabelVIP").GetComponent<UILabel> ();
				moneySlider = transform.FindChild ("PanelT/ProgressBar").GetComponent<UISlider> ();
				disShow = transform.FindChild ("PanelT/disShow").gameObject;
		
				mSView = transform.FindChild ("ScrollView").GetComponent<UIScrollView> ();
				uiCenter = mPanel.gameObject.GetComponent<UICenterOnChild> ();
				SetModel ();
		}
	
		public void SetModel ()
		{
				var dic = CRConfigManager.vipEffectDic;
				var length = dic.Count;
				// Looks up levels 0 to Count-1 by number, so the config keys must run from zero
				// without gaps. Each card is named "vip"+level, and Show, OnButtonClick and
				// RefreshButton rely on that name.
				for (uint i = 0; i < length; i++) {
						var selfEffectDic = CRConfigManager.vipEffectDic [i];
						GameObject obj = NGUITools.AddChild (mPanel.gameObject, template);
						UIButton btnGet = obj.transform.FindChild ("btnGet").GetComponent<UIButton> ();
						obj.name = "vip" + i;
						// Fills title3 to title8 with the matching cfg_vipDic label and this
						// level's value for that field, wrapped in NGUI color tags.
						for (uint j = 3; j < 9; j++) {
								obj.transform.FindChild ("LableScrollview/UIGrid/title" + j).GetComponent<UILabel> ().text = CRConfigManager.cfg_vipDic [j].text + " : [00ff00]" + selfEffectDic [j] + "[-]";
						}
					
						obj.transform.FindChild ("lblVipLevel1").GetComponent<UILabel> ().text = i.ToString();
						obj.transform.FindChild ("lblVipLevel2").GetComponent<UILabel> ().text = i.ToString();
						obj.transform.FindChild ("lblVipLevel3").GetComponent<UILabel> ().text = i.ToString();
						
						obj.transform.FindChild("VIPNum").GetComponent<UISprite>().spriteName  = "vip_" + i;
						// The level-zero card hides its gift button, badges and level labels.
						if (i == 0) {
								obj.transform.FindChild ("bjobj/bjR4").gameObject.SetActive (false);
								obj.transform.FindChild ("bjobj/bjR3").gameObject.SetActive (false);
								obj.transform.FindChild ("bjobj/VIPIco").gameObject.SetActive (false);
								obj.transform.FindChild ("bjobj/LabelR2").gameObject.SetActive (false);
								obj.transform.FindChild ("btnGet").gameObject.SetActive (false);
								obj.transform.FindChild("lblVipLevel3").gameObject.SetActive(false);
								obj.transform.FindChild("VIPNum").gameObject.SetActive(false);
						}
				
				
				}
				mPanel.Reposition ();
				template.SetActive (false);
		}
	
		private void OnEnable ()
		{
				Messenger.AddListener ("mainReturn", new Callback (OnReturn));
				Messenger.AddListener ("VipRecharge", RefreshData);
				// Switches the main screen's mode while this panel is open; OnReturn switches it
				// back to 1.
				UI_carMain.instance.ShowType (2);
		}
	
	private void OnDisable(){
		// Each listener is removed only while its event is still registered.
		if(Messenger.eventTable.ContainsKey("mainReturn"))
			Messenger.RemoveListener ("mainReturn", new Callback (OnReturn));
		if(Messenger.eventTable.ContainsKey("VipRecharge"))
			Messenger.RemoveListener ("VipRecharge", RefreshData);
	}

	public override void Show(bool bshow){
		base.Show(bshow);
		if(bshow){
			RefreshData();
			// Raises the panel to depth 15 and its scroll view one above it, so the cards draw
			// over the panel. Hiding restores the saved depth the same way.
			gameObject.GetComponent<UIPanel> ().depth = 15;
			gameObject.transform.FindChild ("ScrollView").GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;
			// Requires a card for the player's VIP level, which SetModel made from the config.
			uiCenter.CenterOn (mPanel.transform.FindChild ("vip" + CRPlayerManager.mPlayerData.Vip).transform);
		}else{
			gameObject.GetComponent<UIPanel> ().depth = defaultDepth;
			gameObject.transform.FindChild ("ScrollView").GetComponent<UIPanel>().depth = defaultDepth + 1;
		}
		isShowed = true;
	}

		public void RefreshData ()
		{
				Debuger.Log ("Vip RefreshData,                          vip level : " + CRPlayerManager.mPlayerData.Vip);
				mPanel.Reposition ();
				selfInfo = CRConfigManager.vipEffectDic [CRPlayerManager.mPlayerData.Vip];
				levelIndex = CRPlayerManager.mPlayerData.Vip;
				currentVip.transform.FindChild ("VIPIco").GetComponent<UISprite> ().spriteName = "lj_vip_2014.7.28.4";
				currentVip.transform.FindChild ("VIPNum").GetComponent<UISprite>().spriteName = "vip_" + CRPlayerManager.mPlayerData.Vip;

				// Level 5 is treated as the top level: the progress block and next-level badge are
				// hidden, and no next entry is read.
				if (CRPlayerManager.mPlayerData.Vip == 5) {
						disShow.SetActive (false);
						nextVip.SetActive (false);
				} else {
						nextVip.SetActive (true);
						disShow.SetActive (true);
						if (CRPlayerManager.mPlayerData.Vip == 0) {
								currentVip.transform.FindChild ("VIPIco").GetComponent<UISprite> ().spriteName = "lj_vip_2014.7.28.10";
								
								currentVip.transform.FindChild("VIPNum").gameObject.SetActive(false);
						}
						else{
							currentVip.transform.FindChild("VIPNum").gameObject.SetActive(true);
						}
						// Progress uses field 1 of the next level as the target. For example, 300
						// gold against 1000 gives the label "300/1000", 700 left and a slider
						// value of 0.3.
						var nextDic = CRConfigManager.vipEffectDic [CRPlayerManager.mPlayerData.Vip + 1];
						nextVip.transform.FindChild("VIPNum").GetComponent<UISprite>().spriteName = "vip_" + (CRPlayerManager.mPlayerData.Vip + 1);
						sliderLabel.text = CRPlayerManager.mPlayerData.RechargeGold + "/" + nextDic [1];
						lblMoneyLeft.text = (nextDic [1] - CRPlayerManager.mPlayerData.RechargeGold).ToString ();
						moneySlider.value = (float)CRPlayerManager.mPlayerData.RechargeGold / (float)nextDic [1];
						lblWillVip.text = "VIP " + (CRPlayerManager.mPlayerData.Vip + 1).ToString ();
				}
				nowLevel.text = levelIndex.ToString ();
				RefreshButton (CRPlayerManager.mPlayerData.Vip);
		}
	
		void RefreshButton (uint vipLevel)
		{
				var list = mPanel.GetChildList ();
				int count = list.size;
				for (int i = 0; i < count; i++) {
						var l = list [i].gameObject;
						// A card's gift button is live only when the card's name contains the
						// current level number and isGetVipGift is 1. Every other card's button
						// loses its collider and is drawn disabled.
						if (l.name.Contains (vipLevel.ToString ()) && CRPlayerManager.isGetVipGift == 1) {
								l.transform.FindChild ("btnGet").GetComponent<UIButton> ().collider.enabled = true;
								l.transform.FindChild ("btnGet").GetComponent<UIButton> ().SetState (UIButtonColor.State.Normal, true);
						} else {
								l.transform.FindChild ("btnGet").GetComponent<UIButton> ().collider.enabled = false;
								l.transform.FindChild ("btnGet").GetComponent<UIButton> ().SetState (UIButtonColor.State.Disabled, true);
						}
				}
		}
	
		public void OnReturn ()
		{
				UI_carMain.instance.ShowType (1);
				Show (false);
		}
	
		public void OnButtonClick (GameObject go)
		{
				string btnName = go.name;
				if (btnName == "btnGet") {
						// The parent card's name gives the level: "vip3" yields 3, and that
						// level's field 2 is sent as the item to add.
						uint goodID = uint.Parse (go.transform.parent.name.Replace ("vip", ""));
						uint itemID = CRConfigManager.vipEffectDic [goodID] [2];
								NetworkMgr.m_pSend.SEND_CG_REQ_add_item(itemID);
				} else if (btnName == "btnPay") {
						CRUIManager.instance.Show2DUI ("UI_carRecharge", true);
				
				} else if (btnName == "btnL") {
						MovePage (-1);
				} else if (btnName == "btnR") {
						MovePage (1);
				}
		}
	
		void MovePage (int index)
		{
				var t = mPanel.GetChildList ().ToArray ();
				// Finds the centered card in the grid's child order. A step that would leave the
				// range, such as -1 on the first card, does nothing.
				var currentIndex = System.Array.IndexOf (t, uiCenter.centeredObject.transform);
				if (currentIndex + index < 0 || currentIndex + index > t.Length - 1)
						return;
				uiCenter.CenterOn (t [currentIndex + index]);
		}
		
}
