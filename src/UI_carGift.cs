/*
 * Runs a paged panel of activity news, four entries per page, next to a row of four configured
 * gifts that the player can select and claim. News from the event manager is split by type into
 * two tabs: types 7, 8 and above 100 go under tab 1, and all others go under tab 2. SetCount
 * filters the news for the active tab and works out the page count. SetValue lays out the current
 * page and records which slot shows which news ID, and SetNew fills one slot from its news entry
 * and the config tables. OnButtonClick handles paging, tab switching, gift selection, claiming and
 * a news refresh request.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_carGift : CRBaseUI
{
    public static UI_carGift instance;


    /// <summary>
    /// Widgets of one news slot. The head texture shows a friend's picture, while icoHead shows a
    /// fixed sprite for the other kind of news.
    /// </summary>
    struct friendGift
    {
        public GameObject objFriend;
        public Texture_Head imgHead;
        public UISprite icoHead;
        public UILabel labName;
        public UILabel labTxt;
        public UISprite icoItem;
		public ToolTip_gift tip;
        public UILabel labOperate;
    }

    friendGift[] friendGifts = new friendGift[4];

    UILabel labPage;
    UIButton[] btnGifts = new UIButton[4];
    UILabel[] labNums = new UILabel[4];
    ToolTip_item[] tipGifts = new ToolTip_item[4];
    UISprite icoChoose;

	/// <summary>
	/// Gift IDs in the order their buttons were filled, so giftIndex maps the highlighted button
	/// back to a gift when claiming.
	/// </summary>
	uint[] giftIDs=new uint[4];
    /// <summary>
    /// Page numbers start at 1, and countPage is at least 1 even when there is no news.
    /// </summary>
    int countPage = 1;
    int nowPage = 1;
    /// <summary>
    /// Zero-based index of the selected gift button. It is kept across shows, so the highlight
    /// returns to the last choice.
    /// </summary>
    int giftIndex = 0;
    /// <summary>
    /// News IDs that pass the current tab's filter, in the order mActionNews enumerates its keys.
    /// </summary>
    List<uint> nActionNews = new List<uint>();
    /// <summary>
    /// Maps each news ID on the current page to its slot, 0 to 3. It is cleared on every layout and
    /// used by SetNew and to resolve operate-button clicks.
    /// </summary>
    Dictionary<uint, int> NewsShow = new Dictionary<uint, int>();
    UIButton[] btnShows = new UIButton[2];
    /// <summary>
    /// Active tab, 1 or 2; btnShows is indexed with ShowType minus 1.
    /// </summary>
    int ShowType = 1;

    public override void OnStart()
    {
        instance = this;
        groupID = 1;
        for (int i = 0; i < 4; i++)
        {
            friendGift frd = new friendGift();
            frd.objFriend = transform.Find("objFriend" + (i + 1)).gameObject;
            frd.imgHead = frd.objFriend.transform.Find("headTexture").GetComponent<Texture_Head>();
            frd.icoHead = frd.objFriend.transform.Find("icoHead").GetComponent<UISprite>();
            frd.labName = frd.objFriend.transform.Find("labName").GetComponent<UILabel>();
            frd.icoItem = frd.objFriend.transform.Find("icoItem").GetComponent<UISprite>();
            // The operate button is named btnOperate1 to btnOperate4 after its slot, and
            // OnButtonClick turns that number back into a slot index.
            frd.labOperate = frd.objFriend.transform.Find("btnOperate" + (i + 1) + "/Label").GetComponent<UILabel>();
            frd.tip = frd.objFriend.transform.Find("icoItem").GetComponent<ToolTip_gift>();
            frd.labTxt = frd.objFriend.transform.Find("labText").GetComponent<UILabel>();
            friendGifts[i] = frd;

            btnGifts[i] = transform.Find("btnGift" + (i + 1)).GetComponent<UIButton>();
            labNums[i] = btnGifts[i].transform.Find("labNum").GetComponent<UILabel>();
            tipGifts[i] = transform.Find("btnGift" + (i + 1)).GetComponent<ToolTip_item>();
        }
        btnShows[0] = transform.Find("btnShow1").GetComponent<UIButton>();
        btnShows[1] = transform.Find("btnShow2").GetComponent<UIButton>();

        labPage = transform.Find("labPage").GetComponent<UILabel>();
        icoChoose = transform.Find("icoChoose").GetComponent<UISprite>();

    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (bshow == true)
        {
            // SetCount filters the news and lays out the page; then the gift row is filled and the
            // highlight is placed on the remembered gift.
            SetCount();
            SetItems();
            SetChoosePos();
        }
    }

    public void SetChoosePos()
    {
        // Moves the highlight sprite onto the selected gift button by copying the button's local
        // position.
        icoChoose.transform.localPosition = btnGifts[giftIndex].transform.localPosition;
    }

    public void SetItems()//设置物品
    {
		// A fresh array is made on each call so IDs from an earlier fill do not remain. Slots
		// follow the dictionary's enumeration order.
		giftIDs = new uint[4];
		int i=0;
        foreach (uint giftId in CRConfigManager.mGifts.Keys)
        {
			CRUIManager.instance.setImageButtonIco(btnGifts[i],"Atlas_Items",CRConfigManager.cfg_item[giftId].ico);
            labNums[i].text = CRConfigManager.mGifts[giftId].num + string.Empty;
			tipGifts[i].itemid=giftId;
			giftIDs[i]=giftId;
			i++;
        }
    }

    public void SetShowButton()
    {
        // Every tab is reset to the normal frame at depth 6. The active tab is then redrawn with
        // the highlighted frame at depth 8, so it draws above the other tab.
        for (int i = 0; i < 2; i++)//按钮状态
        {

            btnShows[i].normalSprite = "kuang_zc";
            btnShows[i].transform.Find("Background").GetComponent<UISprite>().spriteName = "kuang_zc";
            btnShows[i].transform.Find("Background").GetComponent<UISprite>().depth = 6;
        }
        btnShows[ShowType - 1].normalSprite = "kuang_hg";
        btnShows[ShowType - 1].transform.Find("Background").GetComponent<UISprite>().spriteName = "kuang_hg";
        btnShows[ShowType - 1].transform.Find("Background").GetComponent<UISprite>().depth = 8;


    }

    public void SetCount()
    {
        SetShowButton();

        nActionNews.Clear();
		foreach (uint activeId in CREventManager.mActionNews.Keys)
        {
            Msg.ActionNews ani = CREventManager.mActionNews[activeId];
            // Each news entry lands in exactly one tab, so the two tabs split the list without
            // overlap.
            if (ani.Actiontype == 7 || ani.Actiontype == 8 || ani.Actiontype>100)
            {
                if (ShowType == 1)
                {
                    nActionNews.Add(activeId);
                }
            }
            else
            {
                if (ShowType == 2)
                {
                    nActionNews.Add(activeId);
                }
            }
        }
        int actionNum = nActionNews.Count;
        // Rounds up. For example, 9 entries give 9 / 4 = 2, plus one page for the remainder, so 3
        // pages. With 0 entries the count is raised to 1 page.
        countPage = actionNum / 4;
        if (actionNum % 4 != 0)
        {
            countPage = countPage + 1;
        }
        if (countPage == 0)
        {
            countPage = 1;
        }
        // Clamping keeps the page valid when a refresh or tab switch shrinks the list, for example
        // from page 3 to page 2.
        if (nowPage > countPage)
        {
            nowPage = countPage;
        }
        SetValue();
    }
	
	public void SetValue()
	{
		labPage.text=nowPage+"/"+countPage;
		NewsShow.Clear();
		// Walks the four list positions of the current page. On page 2, i runs from 4 to 7 and i %
		// 4 gives slots 0 to 3. Positions past the end, such as 6 and 7 when there are six
		// entries, hide their slot.
		for (int i=(nowPage-1)*4 ; i<nowPage*4; i++){
			int ii=i%4;
			if (i>nActionNews.Count-1)
			{
				NGUITools.SetActive(friendGifts[ii].objFriend, false);
				continue;
			}
			NGUITools.SetActive(friendGifts[ii].objFriend, true);
			// The slot must be recorded before SetNew runs, because SetNew looks it up and does
			// nothing for an ID without a slot.
			NewsShow[nActionNews[i]]=ii;
			SetNew(nActionNews[i]);
		}
	}
	
	public void SetNew(uint nID)
	{
		if (!NewsShow.ContainsKey(nID)) return;
		
		Msg.ActionNews ani=CREventManager.mActionNews[nID];
        int frdIndex = NewsShow[nID];
		
		string imgurl = string.Empty;
        string name = string.Empty;
		string text=string.Empty;
		if (ani.Actiontype == 7 || ani.Actiontype == 8 || ani.Actiontype>100)
		{
            uint time = ani.Para2;
			
			string temName=string.Empty;
			string temTxt=string.Empty;
			string icoName=string.Empty;
			
			// Timestamp is seconds since 1970, converted to local time; only the month and day
			// reach the text.
			System.DateTime st = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1).AddSeconds(ani.Timestamp));
			string mtime=st.Month+"-"+st.Day;
			if (ani.Actiontype == 7)
			{
				// Placeholders are filled by plain string replacement: %m and %d take the date,
				// and %s takes a value from the news entry.
				temName=CRConfigManager.mWords[90].Replace("%m",st.Month.ToString()).Replace("%d",st.Day.ToString());
				temTxt=CRConfigManager.mWords[89].Replace("%s",ani.Para1.ToString());
				icoName="tiantisai50";
			}
			else
			{
				// For types above 100, the tier ID is the type minus 100, so type 103 refers to
				// tier 3.
				uint tId=ani.Actiontype-100;
				temName=CRConfigManager.mWords[92].Replace("%m",st.Month.ToString()).Replace("%d",st.Day.ToString()).Replace("%s",tId.ToString());
                string tt = CRConfigManager.mWords[91].Replace("%s", tId.ToString());
				temTxt=tt.Replace("%t",ani.Para1.ToString());
				icoName="zhiding50";


            }
            friendGifts[frdIndex].icoHead.enabled = true;
            friendGifts[frdIndex].icoHead.spriteName = icoName;
            friendGifts[frdIndex].imgHead.headUrl = string.Empty;
            friendGifts[frdIndex].labName.text = temName;
            friendGifts[frdIndex].labTxt.text = temTxt;

            int activityType = (int)ani.Actiontype;
            friendGifts[frdIndex].tip.activityType = activityType;
			int actiondbid=(int)ani.Para1;
			if (ani.Actiontype == 7)
			{
				// The tooltip value is set only when the race config exists. Para1 is mapped to a
				// reward index: 0 gives 0, 1 to 10 give 0 to 9, 11 to 50 give 10, 51 to 100 give
				// 11, and 101 to 500 give 12. For example, 30 gives 10, and LPs[10] becomes the
				// tooltip value.
				if (CRConfigManager.mLadderRace.ContainsKey(ani.Para2))
				{
					int tierIndex=0;
					if (ani.Para1==0) tierIndex=0;
					else if (ani.Para1<=10) tierIndex=(int)ani.Para1-1;
					else if (ani.Para1<=50) tierIndex=10;
					else if (ani.Para1<=100) tierIndex=11;
					else if (ani.Para1<=500) tierIndex=12;
					uint lpId=(uint)CRConfigManager.mLadderRace[ani.Para2].LPs[tierIndex];
                    actiondbid = (int)lpId;
                    friendGifts[frdIndex].tip.activityValue = actiondbid;
                    friendGifts[frdIndex].tip.mText = string.Empty;
				}                
			}
			else
			{
				uint tId=ani.Actiontype-100;
				if (CRConfigManager.mTierRace.ContainsKey(tId))
				{
                    // Same rank-to-index mapping as above, but read from the tier race table.
                    int tierIndex = 0;
                    if (ani.Para1 == 0) tierIndex = 0;
                    else if (ani.Para1 <= 10) tierIndex = (int)ani.Para1 - 1;
                    else if (ani.Para1 <= 50) tierIndex = 10;
                    else if (ani.Para1 <= 100) tierIndex = 11;
                    else if (ani.Para1 <= 500) tierIndex = 12;
                    uint lpId = (uint)CRConfigManager.mTierRace[tId].LPs[tierIndex];
                    actiondbid = (int)lpId;
                    friendGifts[frdIndex].tip.activityValue = actiondbid;
                    friendGifts[frdIndex].tip.mText = string.Empty;
				}
                
			}

            // Every entry of this kind shows the same reward-box icon.
            CRUIManager.instance.setSpriteIco(friendGifts[frdIndex].icoItem, "Atlas_Icos", "2jixiangzi");
		}
		else
		{
            // For this news kind, the sender's picture and name come from the friend list. An
            // unknown sender gets an empty picture URL and an empty name.
            if (CRFriendManager.FriendList.ContainsKey(ani.Otherid))
			{
                imgurl = CRFriendManager.FriendList[ani.Otherid].Img;
                name = CRFriendManager.FriendList[ani.Otherid].Name;
				
			}
			else
			{
				imgurl=string.Empty;
			}
			
			string temTxt=string.Empty;
			// Only types 2 and 4 produce text: %n takes Para2 and %s takes the name of item Para1.
			// Other types leave the text empty.
			if (ani.Actiontype==2)
			{
				string temStr=CRConfigManager.mWords[93].Replace("%n",ani.Para2.ToString());
				temTxt=temStr.Replace("%s",CRConfigManager.cfg_item[ani.Para1].name);
			}
			else if (ani.Actiontype==4)
			{
				string temStr=CRConfigManager.mWords[94].Replace("%n",ani.Para2.ToString());
				temTxt=temStr.Replace("%s",CRConfigManager.cfg_item[ani.Para1].name);
			}
			friendGifts[frdIndex].labTxt.text=temTxt;


            friendGifts[frdIndex].icoHead.enabled = false;
            friendGifts[frdIndex].imgHead.headUrl = imgurl;
            friendGifts[frdIndex].labName.text = name;
            // The item icon is set only when Para1 is a configured item; otherwise the slot keeps
            // whatever icon it showed before.
            if (CRConfigManager.cfg_item.ContainsKey(ani.Para1))
                CRUIManager.instance.setSpriteIco(friendGifts[frdIndex].icoItem, "Atlas_Items", CRConfigManager.cfg_item[ani.Para1].ico + "_zc");
		}

        // The operate label is chosen by type after both branches, and a type that matches none of
        // the cases gets an empty label.
        string operateStr = string.Empty;
        if (ani.Actiontype == 2)//拜师
        {
            operateStr = CRConfigManager.mWords[58];
        }
        else if (ani.Actiontype == 4)//有人求默契训练
        {
            operateStr = CRConfigManager.mWords[59];
        }
        else if (ani.Actiontype == 5)//默契训练
        {
            operateStr = CRConfigManager.mWords[60];
        }
        else if (ani.Actiontype == 10)//好用翻倍
        {
            operateStr = CRConfigManager.mWords[75];
        }
        else if (ani.Actiontype == 7 || ani.Actiontype == 8 || ani.Actiontype > 100)
        {
            operateStr = CRConfigManager.mWords[64];
        }
        friendGifts[frdIndex].labOperate.text = operateStr;
	}


    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
        if (name == "btnClose")
        {
            Show(false);
        }
        // Paging stays within 1 to countPage and redraws without filtering again.
        if (name == "btnLeft" && nowPage > 1)
        {
            nowPage--;
            SetValue();
        }
        if (name == "btnRight" && nowPage < countPage)
        {
            nowPage++;
            SetValue();
        }

        if (name.Contains("btnShow"))
        {
            // Switching tab filters again from scratch through SetCount. nowPage is kept, and it
            // is clamped if the new tab has fewer pages.
            int showType = int.Parse(name.Replace("btnShow", string.Empty));
            ShowType = showType;
            SetCount();
        }
        if (name.Contains("btnOperate"))
        {
            // btnOperate3 gives index 3. The loop then scans the current page for the news ID
            // whose NewsShow slot is 2.
            int operateIndex = int.Parse(name.Replace("btnOperate", string.Empty));
            uint actionID = 0;
            foreach (uint id in NewsShow.Keys)
            {
                if (NewsShow[id] == operateIndex - 1)
                    actionID = id;
            }
            List<uint> aidList = new List<uint>();
            aidList.Add(CREventManager.mActionNews[actionID].Id);
            uint otherID=CREventManager.mActionNews[actionID].Para1;
            uint actTpye = 0;
            if (CREventManager.mActionNews[actionID].Actiontype == 2)//拜师
            {
                actTpye = 5;
            }
            else if (CREventManager.mActionNews[actionID].Actiontype == 4)//有人求默契训练
            {
                actTpye = 3;
            }
            else if (CREventManager.mActionNews[actionID].Actiontype == 5)//默契训练
            {
                actTpye = 4;
            }
            else if (CREventManager.mActionNews[actionID].Actiontype == 7)//天梯赛
            {
                actTpye = 7;
            } 
            else if (CREventManager.mActionNews[actionID].Actiontype == 8)//指定的比赛
            {
                actTpye = 8;
            }
            else if (CREventManager.mActionNews[actionID].Actiontype > 100)//部族赛
            {
                actTpye = CREventManager.mActionNews[actionID].Actiontype;
            }
        }
        if (name.Contains("btnGift")) {
            // btnGift1 to btnGift4 map to indexes 0 to 3.
            giftIndex=int.Parse(name.Replace("btnGift", string.Empty))-1;
            SetChoosePos();
        }
        if (name == "btnGet")
        {
            // Claims the highlighted gift through the web manager, using the amount configured for
            // it.
            uint giftId = giftIDs[giftIndex];
			int num=(int)CRConfigManager.mGifts[giftId].num;
			WebManager.Web_Gift(giftId,num);
        }
        if (name == "btnReload")
        {
            // Only sends the refresh request; nothing here redraws the list.
            NetworkMgr.m_pSend.SEND_CG_REQ_REFRESHNEWS();
        }
    }
}
