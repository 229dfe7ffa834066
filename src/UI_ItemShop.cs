/*
 * Builds one shop card for each ID in CRConfigManager.tp_shopItem followed by pt_shopItem, fills
 * it from the shop and item configs, and sends buy requests. Each card is named shopItem plus its
 * shop ID. The click and input handlers parse that ID back from the name of the control's parent
 * or grandparent. They then map it to the card through mItemSlot and keep the chosen quantity per
 * ID in buyNums. Cards are built in OnStart; showing the panel only sets the title and adds the
 * return listener.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_ItemShop : CRBaseUI {
	
	public static UI_ItemShop instance;
	
	private GameObject template;
	private UIGrid uiGrid;

	//商品物体
	private List<oneShop> sItems = new List<oneShop>();	
	//物品索引
	private Dictionary<uint,int> mItemSlot = new Dictionary<uint, int>();
	/// <summary>
	/// Shop IDs in card order; each obscured value is cast to uint wherever it is used as a
	/// dictionary key.
	/// </summary>
	private List<ObscuredUInt> ShopItems = new List<ObscuredUInt>();
	
	/// <summary>
	/// Quantity per shop ID: SetValue and each buy set it to 1, the arrows step it within 1 to 99,
	/// and InputChange stores whatever the input parses to.
	/// </summary>
	public Dictionary<uint,int> buyNums = new Dictionary<uint, int>();
	
	/// <summary>
	/// Component references for one card. The fields are class references, so setting a label
	/// through a copy of the struct still changes the card.
	/// </summary>
	public struct oneShop{
		public UISprite icoTit;
		public UILabel labName;
		public UILabel labMsg;
		public UISprite icoItem;
		public UILabel labNum;
		
		public UISprite icoGold;
		public UILabel labGold;
		public UISprite icoSilver;
		public UILabel labSilver;
		
		public UILabel labInfo;		
		
		public UIInput labLastNum;
	}
	
	public override void OnStart()
	{
		instance = this;		
		groupID = 1;
		
		template = transform.Find("template").gameObject;
		template.transform.localPosition = new Vector3(0,10000,0);
		uiGrid = transform.Find("ScrollView/UIGrid").GetComponent<UIGrid>();
				
		SetCount();
	}
	
	#region 商品格子
	
	public void SetCount()
	{
		ShopItems.Clear();
		ShopItems.AddRange(CRConfigManager.tp_shopItem);
		ShopItems.AddRange(CRConfigManager.pt_shopItem);

		// Cards are created right after the ID list is rebuilt, one per ID.
		InitCreatModel();
	}
	//初始化商品栏显示
	public void InitCreatModel()
	{
		//创建Item显示栏目
		for(int index=0;index<ShopItems.Count;index++)
		{		
			GameObject child = NGUITools.AddChild(uiGrid.gameObject,template);
			// The shop ID in the name is how the handlers find the card: shopItem12 parses back to
			// ID 12.
			child.name = "shopItem"+ShopItems[index];

			// C# requires every field of this local struct to be assigned before it is added to
			// sItems; each one is set from a child of the card.
			oneShop item; 
			
			item.icoTit = child.transform.Find("hot").GetComponent<UISprite>();
			item.labName = child.transform.Find("ItemName").GetComponent<UILabel>();
			item.labMsg = child.transform.Find("LabelTop").GetComponent<UILabel>();
			item.icoItem = child.transform.Find("ItemIco").GetComponent<UISprite>();
			item.labNum = child.transform.Find("ItemSaleNum").GetComponent<UILabel>();
			
			item.icoGold = child.transform.Find("priceobj/jinbi").GetComponent<UISprite>();
			item.labGold = child.transform.Find("priceobj/MoneyJinbi").GetComponent<UILabel>();
			item.icoSilver = child.transform.Find("priceobj/yinbi").GetComponent<UISprite>();
			item.labSilver = child.transform.Find("priceobj/MoneyYinbi").GetComponent<UILabel>();
			
			item.labInfo = child.transform.Find("ItemInfo").GetComponent<UILabel>();
			
			item.labLastNum = child.transform.Find("NumChoose/Input").GetComponent<UIInput>();
			
			sItems.Add(item);
		}		
		// Lays out the newly added cards in the grid before they are filled.
		uiGrid.Reposition();
		SetValue();
	}
	//显示商品
	public void SetValue()
	{	
		for(int index=0;index<sItems.Count;index++)
		{
			if(index < ShopItems.Count)
			{
				// Maps each shop ID to its card index for the handlers.
				mItemSlot[(uint)ShopItems[index]] = index; 
				
				CRConfigManager.ShopItem sItem = CRConfigManager.cfg_shopItem[ShopItems[index]];
				uint itemID = (uint)sItem.itemID;
				CRUIManager.instance.setSpriteIco(sItems[index].icoItem,"Atlas_Items",CRConfigManager.cfg_item[itemID].ico.Trim()+"_zc");
				
				sItems[index].labName.text = CRConfigManager.cfg_item[itemID].name;
				sItems[index].labMsg.text = string.Empty;
				sItems[index].labInfo.text = CRConfigManager.cfg_item[itemID].text;
				
				//物品数量
				sItems[index].labNum.text = "x"+CRConfigManager.cfg_shopItem[ShopItems[index]].number;
				// A hot value of 1 shows the icoTit sprite; any other value hides it.
				if(CRConfigManager.cfg_shopItem[ShopItems[index]].hot == 1){
					sItems[index].icoTit.enabled = true;
				}else{
					sItems[index].icoTit.enabled = false;
				}
				//金币购买的界面显示改变
				if(CRConfigManager.cfg_shopItem[ShopItems[index]].sellType == 1){
					sItems[index].icoGold.enabled = false;
					sItems[index].labGold.enabled = false;
					sItems[index].icoSilver.enabled = true;
					sItems[index].labSilver.enabled = true;
					sItems[index].labSilver.text = CRConfigManager.cfg_shopItem[ShopItems[index]].money + "";
				}else{
					sItems[index].icoGold.enabled = true;
					sItems[index].labGold.enabled = true;
					sItems[index].icoSilver.enabled = false;
					sItems[index].labSilver.enabled = false;
					sItems[index].labGold.text = CRConfigManager.cfg_shopItem[ShopItems[index]].money + "";
				}
				//数量默认1
				sItems[index].labLastNum.value = "1";
				buyNums[(uint)ShopItems[index]] = 1;
			}
		}
	}
	#endregion
	
	#region Show Panel
	//初始化商品列表
	public override void Show(bool bshow){		
		base.Show(bshow);		
		if(bshow){
			UI_carMain.instance.ChangeTitle(73);
			Messenger.AddListener("mainReturn", OnReturn);
		}else{			
			if(Messenger.eventTable.ContainsKey("mainReturn")){
				Messenger.RemoveListener("mainReturn", OnReturn);
			}
		}
	}
	
	private void OnReturn()
	{
		Show(false);
		CRUIManager.instance.Show2DUI("UI_carMain");
	}
	#endregion
	
	#region 事件监听

	public void InputChange(GameObject go)
	{
		// The input sits two levels below the card, so the grandparent's name carries the shop ID.
		string name = go.transform.parent.parent.name;
		if(name.StartsWith("shopItem")){
			uint itemID = uint.Parse(name.Replace("shopItem",string.Empty));
			int index = mItemSlot[itemID];
			// The typed quantity is stored as parsed, without the 1-99 bounds that the arrows
			// apply.
			buyNums[itemID] = int.Parse(sItems[index].labLastNum.value);
		}		
	}
	
	public void OnButtonClick(GameObject go)
	{			
		string name = go.name;
		if(name == "btnBuy"){
			
			// The buy button is a direct child of the card, unlike the arrows and the input.
			string pname = go.transform.parent.name;
			if(pname.StartsWith("shopItem")){
				uint itemID = uint.Parse(pname.Replace("shopItem",string.Empty));
				int index = mItemSlot[itemID];

				//判断价格是金钱还是代币
				CRConfigManager.ShopItem shopItem  = CRConfigManager.cfg_shopItem[itemID];
				int sellType = (int)shopItem.sellType;
				// The total is the unit price times the quantity, so a price of 50 with quantity 3
				// needs 150.
				int money = (int)shopItem.money * buyNums[itemID];
				
				bool bEnough = false;
				if(sellType == 1){
					if(CRPlayerManager.mPlayerData.Silver >= money) bEnough = true;
				}else{
					if(CRPlayerManager.mPlayerData.Gold >= money) bEnough = true;
				}
				// Notice 40 covers a silver shortfall and 41 a gold shortfall; no request is sent
				// in either case.
				if(!bEnough){
					if(sellType == 1){
						UI_Notice.instance.ShowMsg(40);
					}else{
						UI_Notice.instance.ShowMsg(41);
					}					
					return;
				}
				
				// After sending, the finish message is shown and the quantity resets to 1 without
				// waiting for a reply.
				NetworkMgr.m_pSend.SEND_CG_REQ_BUY_ITEM(itemID,(uint)buyNums[itemID]);				
				UI_FinishMsg.instance.SetValue(220);

				buyNums[itemID] = 1;
				oneShop item = sItems[index];				
				item.labLastNum.value = buyNums[itemID]+"";				
			}			
		}else if(name == "btnLeft"){
			string pname = go.transform.parent.parent.name;
			if(pname.StartsWith("shopItem")){
				uint itemID = uint.Parse(pname.Replace("shopItem",string.Empty));
				int index = mItemSlot[itemID];
				if(buyNums[itemID]>1){
					buyNums[itemID]--;
					oneShop item = sItems[index];				
					item.labLastNum.value = buyNums[itemID]+"";
				}
			}			
		}else if(name == "btnRight"){
			string pname = go.transform.parent.parent.name;
			if(pname.StartsWith("shopItem")){
				uint itemID = uint.Parse(pname.Replace("shopItem",string.Empty));
				int index = mItemSlot[itemID];
				// Arrow increments stop at 99.
				if(buyNums[itemID]<99){
					buyNums[itemID]++;
					sItems[index].labLastNum.value = buyNums[itemID]+"";
				}
			}
		}
	}
	#endregion
}
