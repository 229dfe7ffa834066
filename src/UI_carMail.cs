/*
 * Shows the mail list with a detail pane and an attachment pane, using data from
 * CRMailManager.mailDic. Refresh clears the selection and the rows, then schedules SetModel.
 * SetModel builds one row per mail in sorted order and opens the first mail. Each row is named
 * with its mail id, and click handling, selection and reading all parse the id back from that
 * name. Mail content is fetched from the server on first read and arrives through SetReadMailData.
 * Delete and clear requests send the ids in selectList.
 */
using Msg;
using UnityEngine;
using System.Collections.Generic;

public class UI_carMail : CRBaseUI {

	#region 成员变量
	public static UI_carMail instance;

	public uint readMailID;
	
	private GameObject template;
	private Dictionary<uint,Msg.Mail> mailDic;
	private UIGrid mPanel;
	private List<UISprite> mailBackList;

	private UILabel lblTitle;
	private UILabel lblContent;
	private UILabel lblSender;

	private List<UISprite> itemList;
	private List<UILabel> lblNumList;

	private UIToggle selectAll;
	private UIButton btnGet;
	private UIToggle toggle;

	private GameObject currentMail;
	/// <summary>
	/// Mail ids of rows whose btnSelect toggle is on, parsed from the row names.
	/// </summary>
	private List<uint> selectList;
	
	#endregion
	#region 生命周期
	override public void OnStart(){
		instance = this;
		groupID = GroupId.UI_CARMAIL;
		Init();
	}

	void Init()
	{
		mailBackList = new List<UISprite>();
		itemList = new List<UISprite>();
		lblNumList = new List<UILabel>();
		selectList = new List<uint>();
		selectAll = transform.FindChild("mailList/top/Toggle").GetComponent<UIToggle>();
		mPanel = transform.FindChild("mailList/objList/UIGrid").GetComponent<UIGrid>();
		template = transform.FindChild("mailList/template").gameObject;
		
		lblTitle = transform.FindChild("mailInfo/item/Label").GetComponent<UILabel>();
		lblContent = transform.FindChild("mailInfo/mailText/showText").GetComponent<UILabel>();
		lblSender = transform.FindChild("mailInfo/from/Label").GetComponent<UILabel>();
		
		btnGet = transform.FindChild("mailAttach/btnGet").GetComponent<UIButton>();
		
		toggle = transform.FindChild("mailList/top/Toggle").GetComponent<UIToggle>();
		for(int i = 1;i < 5;i++)
		{
			itemList.Add(transform.FindChild("mailAttach/attachments/Attach00"+i+"/wupin").GetComponent<UISprite>());
			lblNumList.Add(transform.FindChild("mailAttach/attachments/Attach00"+i+"/lblNum").GetComponent<UILabel>());
		}
	}

	/// <summary>
	/// Rebuilds the list each time the panel is enabled and subscribes to return and refresh
	/// messages. OnDisable removes both subscriptions.
	/// </summary>
	void OnEnable(){
		Refresh();
		Messenger.AddListener("mainReturn",OnReturn);
		Messenger.AddListener("UI_carMail_Refresh", Refresh);
		UI_carMain.instance.ShowType(2);
	}
	void OnDisable(){
		if(Messenger.eventTable.ContainsKey("mainReturn"))Messenger.RemoveListener("mainReturn",OnReturn);
		if(Messenger.eventTable.ContainsKey("UI_carMail_Refresh")) Messenger.RemoveListener("UI_carMail_Refresh",Refresh);
	}
	
	#endregion
	#region 方法
	/// <summary>
	/// Resets the select-all toggle whenever the panel is shown.
	/// </summary>
	public override void Show (bool bshow)
	{
		base.Show(bshow);
		if(bshow)
		{
			toggle.value = false;
		}
	}
	public void Refresh()
	{
		Debuger.Log("Refresh Mail UI");
		selectList.Clear();
		ClearModel();
		SetMailList();
	}
	/// <summary>
	/// CancelInvoke first collapses repeated refreshes into a single build. The 0.1 s delay runs
	/// SetModel after the Destroy calls made by ClearModel, which Unity finishes at the end of the
	/// frame. This way the name lookup in RefreshOneMail finds the new row and not an old row with
	/// the same id.
	/// </summary>
	public void SetMailList() 
	{
		mailDic = CRMailManager.instance.mailDic;
		CancelInvoke("SetModel");
		Invoke("SetModel",0.1f);
	}

	public void SetModel()
	{
		mailBackList.Clear();
		Debuger.Log("Mails count is "+mailDic.Values.Count);
		List<Msg.Mail> list =Sort();
		for(int i=0; i<list.Count; i++)
		{
			Msg.Mail mail = list[i];
			GameObject go = NGUITools.AddChild(mPanel.gameObject, template);
			go.transform.name = mail.Id.ToString(); 
			RefreshOneMail(mail);
			mailBackList.Add(go.transform.FindChild("readBack").GetComponent<UISprite>());
		}
		
		mPanel.Reposition();
		ClearValues();
		UIScrollView scrollView = mPanel.transform.parent.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
		// Highlights and opens the first mail in sorted order, if there is any mail.
		if(mailBackList.Count > 0){
			mailBackList[0].spriteName = "lj_dikuang1_3";
			ReadMail(mailBackList[0].transform.parent.gameObject);
		}
	}

	/// <summary>
	/// Bubble passes, so ties keep their order. The first pass moves mails with attachments ahead
	/// of those without. The second pass orders the mails without attachments by State, unread (1)
	/// before read (2). Example: [A no goods state 2, B goods, C no goods state 1] becomes B,A,C
	/// and then B,C,A.
	/// </summary>
	List<Msg.Mail> Sort()
	{
		List<Msg.Mail> sortList = new List<Msg.Mail>();
		foreach(Msg.Mail mail in mailDic.Values)
		{
			sortList.Add(mail);
		}
		Msg.Mail tm;
		for (int i = 0; i < sortList.Count - 1; i++)
		{
			for (int j = 0; j < sortList.Count - 1 - i; j++)
			{
				if(!sortList[j].IsGoodsExist && sortList[j+1].IsGoodsExist)
				{
					tm = sortList[j];
					sortList[j] = sortList[j+1];
					sortList[j+1] = tm;
				}
			}
		}
		for (int i = 0; i < sortList.Count - 1; i++)
		{
			for (int j = 0; j < sortList.Count - 1 - i; j++)
			{
				if(!sortList[j].IsGoodsExist && !sortList[j+1].IsGoodsExist)
				{
					if(sortList[j].State > sortList[j+1].State)
					{
						tm = sortList[j];
						sortList[j] = sortList[j+1];
						sortList[j+1] = tm;
					}
				}
			}
		}
		return sortList;
	}

	//当一个数据来到时，替换
	public void RefreshOneMail(Msg.Mail mail)
	{
		// The row is found by its mail-id name, so SetModel must name the row before calling this
		// method.
		GameObject go = mPanel.transform.FindChild(mail.Id.ToString().Trim()).gameObject;
		go.transform.FindChild("lblTitle").GetComponent<UILabel>().text = mail.Title;
		go.transform.FindChild("lblTime").GetComponent<UILabel>().text = Util.mTimeToYear((int)mail.Timestamp);
		
		UISprite ico = go.transform.FindChild("mailSprite").GetComponent<UISprite>();
		bool f = mail.IsGoodsExist;
		// A single grid child means this is the first row built, so it becomes currentMail, which
		// SetMailData uses for the icon.
		if(mPanel.transform.childCount == 1){
			currentMail = go;
		}
		if(f)
		{
			CRUIManager.instance.setSpriteIco(ico, "Atlas_carMail","fujian");
			btnGet.gameObject.SetActive(true);
		}
		else
		{
			if(mail.State == 1)//1未读2已读
			{
				CRUIManager.instance.setSpriteIco(ico, "Atlas_carMail","lj_xinfeng_weidu");
			}else{
				CRUIManager.instance.setSpriteIco(ico, "Atlas_carMail","lj_xinfeng_yidu");
			}
			btnGet.gameObject.SetActive(false);
		}
	}

	#endregion
	#region Button

	public void OnButtonClick(GameObject go) 
	{
		string btnCode = go.name;
		// Row clicks are recognised by their parent being the grid. The row becomes currentMail
		// before it is read.
		if(go.transform.parent.name == "UIGrid"){
			currentMail = go;
			ReadMail(go);
		}
		if(btnCode.Equals("btnGet"))
		{
			CRMailManager.instance.SendGetMailItems(readMailID);
		}
		else if(btnCode.Equals("Toggle"))
		{
			// Select-all sets every row toggle to its own value and fills selectList with all row
			// ids only when it is on.
			selectList.Clear();
			foreach(UISprite sp in mailBackList)
			{
				sp.transform.parent.transform.FindChild("btnSelect").GetComponent<UIToggle>().value = selectAll.value;
				if(selectAll.value)selectList.Add(uint.Parse(sp.transform.parent.name)); 
			}
		}
		else if(btnCode.Equals("btnDelete"))
		{
			// Sends the selected ids and then unticks every toggle and empties the selection. The
			// clear branch below does the same.
			CRMailManager.instance.SendDeleteRequest(selectList);
			selectAll.value = false;
			foreach(UISprite sp in mailBackList)
			{
				sp.transform.parent.transform.FindChild("btnSelect").GetComponent<UIToggle>().value = selectAll.value;
				selectList.Clear();
			}
		}
		else if(btnCode.Equals("btnSelect"))
		{
			// A row's toggle adds or removes that row's id, parsed from its parent's name.
			bool f = go.GetComponent<UIToggle>().value;
			if(f)
			{
				selectList.Add(uint.Parse(go.transform.parent.name));
			}else{
				selectList.Remove(uint.Parse(go.transform.parent.name));
			}
		}
		else if(btnCode.Equals("btnClear"))
		{
			CRMailManager.instance.SendClearReadedReqeust(selectList);
			selectAll.value = false;
			foreach(UISprite sp in mailBackList)
			{
				sp.transform.parent.transform.FindChild("btnSelect").GetComponent<UIToggle>().value = selectAll.value;
				selectList.Clear();
			}
		}
	}
	//读取mailID
	private void ReadMail(GameObject go)
	{
		// The mail id comes from the row name. The previous highlight is replaced and the panes
		// are cleared before new data is shown.
		readMailID = uint.Parse(go.name);
		Debuger.Log("readMailID : "+readMailID);
		foreach (UISprite item in mailBackList)
		{
			if(item.spriteName == "lj_dikuang1_3")
				item.spriteName = "lj_dikuang1_2";
		}
		go.transform.FindChild("readBack").GetComponent<UISprite>().spriteName = "lj_dikuang1_3";
		ClearValues();
		Msg.Mail mail = mailDic[readMailID];
		Debuger.Log("local content is : "+mail.Content);
		// Content already held locally is shown at once. Otherwise the server is asked for it, and
		// it is shown when SetReadMailData is called.
		if(!string.IsNullOrEmpty(mail.Content))
		{
			SetMailData(mail);
		}
		else
		{
			//去拿数据
			CRMailManager.instance.SendReadMail(readMailID);
		}
		Debuger.Log("state : "+mail.State);
		CRMailManager.instance.RefreshMainState();
	}

	public void SetReadMailData(Msg.Mail mail)
	{
		SetMailData(mail);
	}
	/// <summary>
	/// Fills the detail pane and up to four attachment slots. A slot is filled only when both its
	/// id and its count are non-zero, and its sprite is the item's configured ico plus "_zc". The
	/// list icon updated is that of currentMail, so currentMail must already point at this mail's
	/// row.
	/// </summary>
	public void SetMailData(Msg.Mail mail) 
	{
		lblTitle.text = mail.Theme;
		lblContent.text = mail.Content;
		lblSender.text = mail.Sname;
		//附件显示
		if(mail.Goods1Id != 0 && mail.Goods1Num != 0)
		{
			lblNumList[0].text = mail.Goods1Num.ToString();
			itemList[0].spriteName = CRConfigManager.cfg_item[mail.Goods1Id].ico+"_zc";
		}
		if(mail.Goods2Id != 0 && mail.Goods2Num != 0)
		{
			lblNumList[1].text = mail.Goods2Num.ToString();
			itemList[1].spriteName = CRConfigManager.cfg_item[mail.Goods2Id].ico+"_zc";
		}
		if(mail.Goods3Id != 0 && mail.Goods3Num != 0)
		{
			lblNumList[2].text = mail.Goods3Num.ToString();
			itemList[2].spriteName = CRConfigManager.cfg_item[mail.Goods3Id].ico+"_zc";
		}
		if(mail.Goods4Id != 0 && mail.Goods4Num != 0)
		{
			lblNumList[3].text = mail.Goods4Num.ToString();
			itemList[3].spriteName = CRConfigManager.cfg_item[mail.Goods4Id].ico+"_zc";
		}
		
		UISprite ico = currentMail.transform.FindChild("mailSprite").GetComponent<UISprite>();
		if(mail.IsGoodsExist)
		{
			btnGet.gameObject.SetActive(true);
			ico.spriteName = "fujian";
		}
		else
		{
			btnGet.gameObject.SetActive(false);
			foreach(UILabel lbl in lblNumList)
			{
				lbl.text = string.Empty;
			}
			foreach(UISprite sp in itemList)
			{
				sp.spriteName = string.Empty;
			}
			// Here state 2 shows the read envelope and any other state shows the unread one.
			if(mail.State == 2)//1未读2已读
			{
				ico.spriteName = "lj_xinfeng_yidu";
			}else{
				ico.spriteName = "lj_xinfeng_weidu";
			}
		}
		Debuger.Log("Local Mail isExit is "+mail.IsGoodsExist);
	}

	void ClearValues() 
	{
		lblTitle.text = string.Empty;
		lblContent.text = string.Empty;
		lblSender.text = string.Empty;
		foreach(UISprite sp in itemList)
		{
			sp.spriteName = string.Empty;
		}
		foreach(UILabel lbl in lblNumList)
		{
			lbl.text = string.Empty;
		}
	}
	/// <summary>
	/// Returns false when all four ids are 0 or all four counts are 0. Otherwise it returns true,
	/// even when the non-zero id and count are in different slots, such as Goods1Id 5 with
	/// Goods2Num 3.
	/// </summary>
	private bool CheckGift(Msg.Mail mail)
	{
		if((mail.Goods1Id == 0 && mail.Goods2Id == 0 && mail.Goods3Id == 0 && mail.Goods4Id == 0))
		{
			return false;
		}
		if((mail.Goods1Num == 0 && mail.Goods2Num == 0 && mail.Goods3Num == 0 && mail.Goods4Num == 0))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Removes each row from the grid's list and then destroys it. The destruction completes at the
	/// end of the frame.
	/// </summary>
	public void ClearModel()
	{
		BetterList<Transform> allChilds = mPanel.GetChildList();
		for(int i = 0;i < allChilds.size;i++)
		{
			mPanel.RemoveChild(allChilds[i]);
		}
		foreach(Transform t in allChilds)
		{
			Destroy(t.gameObject);
		}
		mPanel.Reposition();
	}

	//返回按钮事件
	public void OnReturn()
	{
		// Runs on the "mainReturn" message. It empties the list and panes, tells the main UI to
		// show type 1 and hides this panel.
		ClearModel();
		ClearValues();
		UI_carMain.instance.ShowType(1);
		Show(false);
	}
	#endregion
	
}
