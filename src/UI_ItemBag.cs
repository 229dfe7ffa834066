/*
 * Shows the player's items in a scrolling grid of rows with five slots each, plus a detail panel
 * where a use count is chosen and a use request is sent. SetCount rebuilds AllItems from
 * CRPlayerManager.mItems and may grow temIndex, the row count. InitCreatModel then adds only the
 * rows not yet built. SetValue puts the nth item into slot n. clickIndex is a 1-based slot number,
 * with 0 meaning nothing is selected. Listeners for the return, item-change and item-move events
 * are added on show and removed on hide.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// View references for one grid slot: objShow holds the icon and count and is hidden for empty
/// slots, and icoKuang is enabled only on the selected slot.
/// </summary>
public class oneItem
{
	public GameObject objItem;
	public GameObject objShow;
	
	public UISprite icoItem;
	public UILabel labNum;
	
	public UISprite icoKuang;
}


public class UI_ItemBag : CRBaseUI {
	
	public static UI_ItemBag instance;
	private GameObject template;
	private UIGrid uiGrid;
	
	private GameObject objShowInfo;
	private UISprite icoItem;
	private UILabel labItemName;
	private UILabel labItemNum;
	private UILabel labItemInfo;
	private UIInput labUseNum;	
	
	//物品模型栏
	private List<oneItem> mItems = new List<oneItem>();
	//物品索引
	private Dictionary<uint,int> mItemSlot = new Dictionary<uint, int>();
	//1个容器 5个物品
	private List<uint> AllItems = new List<uint>();
	/// <summary>
	/// Number of rows to build: it starts at 4 (20 slots) and only grows, in SetCount.
	/// </summary>
	private int temIndex = 4;
	
	/// <summary>
	/// 1-based slot of the selected item; 0 makes SetOneInfo return at once.
	/// </summary>
	private int clickIndex = 0;
	private uint useItem = 0;
	private int useNum = 1;
	private uint maxNum = 0;
	
	public override void OnStart()
	{
		instance = this;
		groupID = 5;
		
		template = transform.Find("panelL/temple").gameObject;
		template.transform.localPosition = new Vector3(0,10000,0);
		uiGrid = transform.Find("panelL/UIScrollView/UIGrid").GetComponent<UIGrid>();
		
		objShowInfo = transform.Find("panelR").gameObject;
		icoItem = objShowInfo.transform.Find("ItemView/ItemSprite").GetComponent<UISprite>();
		labItemName = objShowInfo.transform.Find("ItemView/ItemName").GetComponent<UILabel>();
		labItemNum = objShowInfo.transform.Find("ItemView/ItemNum").GetComponent<UILabel>();
		labItemInfo = objShowInfo.transform.Find("ItemView/ItemInfo").GetComponent<UILabel>();
		labUseNum = objShowInfo.transform.Find("NumChoose/Input").GetComponent<UIInput>();
		
		InitCreatModel();
	}
	
	
	public void ItemChange()
	{
		SetValue();
		SetOneInfo();
	}
	
	void ItemMove(uint itemID)
	{
		// Clears the highlight on the slot that SetValue recorded for this item, then recounts;
		// mItemSlot must already hold the ID.
		mItems[mItemSlot[itemID]].icoKuang.enabled = false;
		SetCount();
		// If the moved item is the selected one, the selection is dropped and the detail panel
		// hidden.
		if(itemID == useItem)
		{
			clickIndex = 0;
			objShowInfo.SetActive(false);
		}
	}
	
	#region 物品格子
	public void SetCount()
	{
		AllItems.Clear();
		foreach(uint key in CRPlayerManager.mItems.Keys)
		{
			AllItems.Add(key);
		}
		
		//需要的容器数
		int needIndex = AllItems.Count/5;
		// Rounds up to whole rows: 11 items gives 11/5 = 2 with remainder 1, so 3 rows.
		if(AllItems.Count%5 != 0) needIndex++;
		
		if(needIndex>temIndex){
			temIndex = needIndex;
			// While mItems is still empty, InitCreatModel is the caller and builds the rows
			// itself; later growth calls it to add only the new rows.
			if(mItems.Count > 0) InitCreatModel();
		}
	}
	//初始化 4个容器 20个空格子
	public void InitCreatModel()
	{
		SetCount();
		
		//一个容器 五个物品
		for(int index=mItems.Count/5;index<temIndex;index++)
		{		
			// The loop starts at mItems.Count/5, so rows already built are skipped; each new row
			// is a copy of the template parked off-screen.
			GameObject child = NGUITools.AddChild(uiGrid.gameObject,template);
			child.name = "temple"+(index+1);
			//这里的位置只需要改行号就可以创建出下面的物体
			float px = - index * 100;
			// Rows are stacked 100 units apart going down, so row index 2 sits at y = -200.
			child.transform.localPosition = new Vector3(0,px,0);
			
			for(int n=0;n<5;n++)
			{
				oneItem itemView = new oneItem();

				itemView.objItem = child.transform.Find("ObjItem"+(n+1)).gameObject;
				// Slot names are numbered 1-based across the whole grid, so row index 1, slot 3
				// becomes ObjItem8; OnButtonClick parses this number back into clickIndex.
				int pindex = index*5+(n+1);
				itemView.objItem.name = "ObjItem"+pindex;
				itemView.objShow = itemView.objItem.transform.Find("objShow").gameObject;
				itemView.icoItem = itemView.objShow.transform.Find("Item").GetComponent<UISprite>();
				itemView.labNum = itemView.objShow.transform.Find("num/Label").GetComponent<UILabel>();
				
				itemView.icoKuang = itemView.objItem.transform.Find("kuang").GetComponent<UISprite>();
				itemView.icoKuang.enabled = false;
				
				mItems.Add(itemView);
			}
		}
		SetValue();
	}
	
	#endregion
	
	#region Show
	public override void Show(bool bshow){		
		base.Show(bshow);		
		if(bshow){
			UI_carMain.instance.ChangeTitle(247);
			objShowInfo.SetActive(false);
			Messenger.AddListener("mainReturn", OnReturn);
			Messenger.AddListener("ItemChange", ItemChange);
			Messenger.AddListener<uint>("ItemMove", ItemMove);
			SetValue();
		}else{			
			if(Messenger.eventTable.ContainsKey("mainReturn")){
				Messenger.RemoveListener("mainReturn", OnReturn);
			}
			if(Messenger.eventTable.ContainsKey("ItemChange")){
				Messenger.RemoveListener("ItemChange", ItemChange);
			}
			if(Messenger.eventTable.ContainsKey("ItemMove")){
				Messenger.RemoveListener<uint>("ItemMove", ItemMove);
			}
		}
	}
	#endregion
	
	#region Panel
	private void OnReturn()
	{
		Show(false);
		CRUIManager.instance.Show2DUI("UI_carMain");
	}
	#endregion
	
	#region 各种控件赋值交换使用
		
	//显示容器信息
	public void SetValue()
	{	
		SetCount();
		// Slots past the item count have objShow hidden; items are placed in the key order of
		// CRPlayerManager.mItems.
		for(int index=0;index<mItems.Count;index++)
		{
			if(index < AllItems.Count){
				mItems[index].objShow.SetActive(true);
				
				uint itemID = AllItems[index];
				Msg.MsgItem item = CRPlayerManager.mItems[itemID];
				
				CRUIManager.instance.setSpriteIco(mItems[index].icoItem,"Atlas_Items",CRConfigManager.cfg_item[itemID].ico.Trim()+"_zc");
				
				mItems[index].labNum.text = item.Number+"";
				
				// Records which slot shows each item so that ItemMove can find it later.
				mItemSlot[itemID] = index;
			}else{
				mItems[index].objShow.SetActive(false);
			}
		}
	}
	
	public void InitAllSlot()
	{
		for(int index=0;index<mItems.Count;index++)
		{
			mItems[index].icoKuang.enabled = false;
		}
	}
	
	public void SetOneInfo()
	{
		if(clickIndex == 0) return;
		
		InitAllSlot();
		// Because clickIndex is 1-based, slot clickIndex-1 and AllItems[clickIndex-1] refer to the
		// same item.
		mItems[(clickIndex-1)].icoKuang.enabled = true;
		
		objShowInfo.SetActive(true);		
		uint itemID = AllItems[(clickIndex-1)];
		CRUIManager.instance.setSpriteIco(icoItem,"Atlas_Items",CRConfigManager.cfg_item[itemID].ico.Trim()+"_zc");
		icoItem.MakePixelPerfect();
		labItemName.text = CRConfigManager.cfg_item[itemID].name;
		labItemInfo.text = CRConfigManager.cfg_item[itemID].text;
		
		// maxNum caps the count in OnInputChange and arrowR; each new selection resets the count
		// to 1.
		maxNum = CRPlayerManager.mItems[itemID].Number;
		labItemNum.text = maxNum+"";		
		useNum = 1;
		labUseNum.value = useNum+"";
	}
	#endregion
	
	#region 事件监听
	public void OnInputChange()
	{
		string text = labUseNum.value;
		System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("^[0-9]+$");
		System.Text.RegularExpressions.Match m = reg.Match(text);
		// For digits only, the value is parsed and capped at maxNum, so typing 50 while owning 12
		// shows 12.
		if(m.Success){
			useNum = int.Parse(text);
			if(useNum>maxNum){
				useNum = (int)maxNum;
				labUseNum.value = useNum+"";
			}
		}else{
			// Otherwise the last character is removed, and useNum changes only if what is left
			// parses as a number.
			string s = text.Length > 0 ? text.Substring(0,text.Length-1) : text;
			labUseNum.value = s;
			int parsed;
			if(int.TryParse(s, out parsed)){
				useNum = parsed;
			}
		}
	}
	
	
	public void OnButtonClick(GameObject go)
	{			
		OnBtnClick(go);
		string name = go.name;
		if(name.Contains("ObjItem"))
		{
			int index = int.Parse(name.Replace("ObjItem",string.Empty));
			// Clicks on empty slots, whose number is above the item count, are ignored.
			if(index>AllItems.Count){
				return;
			}
			clickIndex = index;			
			useItem = AllItems[(clickIndex-1)];
			SetOneInfo();
		}else if(name == "btnUse"){
			
			uint itemID = AllItems[(clickIndex-1)];
			// Items of config type 100008 are checked against the level in giftDic; a player below
			// that level gets notice 234 and no request is sent.
			if(CRConfigManager.cfg_item[itemID].type == 100008){
				uint orin = (uint)CRConfigManager.giftDic[itemID].lv;
				if(CRPlayerManager.mPlayerData.Lv < orin){
					UI_Notice.instance.ShowMsg(234);
					return;
				}
			}
			//item Msg
			NetworkMgr.m_pSend.SEND_CG_REQ_USE_ITEM(itemID,(uint)useNum);
			
			// The finish message is shown right after sending, not on a reply.
			UI_FinishMsg.instance.SetValue(237);
		}else if(name == "arrowL"){
			// The arrows step useNum within the range 1 to maxNum.
			if(useNum > 1){
				useNum--;
				labUseNum.value = useNum+"";
			}
		}else if(name == "arrowR"){
			if(useNum < maxNum){
				useNum++;
				labUseNum.value = useNum+"";
			}
		}
	}
	
	#endregion
}
