/*
 * Shows the hero ranking from CRRaceManager.heroList ten entries per page, reusing ten prebuilt
 * row objects. Show(true) calls SetCount, which works out the page count and resets to page one.
 * SetValue then fills the rows for the current page. The left and right buttons move nowPage
 * within 1..count and refill the rows. Clicking a name label parses its row number from the object
 * name and requests the park view of that entry's car. OnStart must run first because it caches
 * the row widgets that every other method writes to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Msg;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_carHeroRank : CRBaseUI
{
	public static UI_carHeroRank instance;
	/// <summary>
	/// Ten reusable row views, one per slot on a page; slot k shows list entry (nowPage-1)*10+k.
	/// </summary>
	private oneRank[] ownListObj = new oneRank[10];
	/// <summary>
	/// Current page, 1-based; the page buttons keep it between 1 and count.
	/// </summary>
	private int nowPage=1;
	private UILabel labTime;
	private int numCount;
	private UILabel labPage;
	/// <summary>
	/// Total page count, never below 1 even when the list is empty.
	/// </summary>
	private int count=1;
	//==========
	public override void OnStart ()
	{
		instance = this;
		groupID = 4;
		for (int kk=0; kk<10; kk++) {
			oneRank one = new oneRank();
			one.objRank= transform.Find("objRank/objRank"+(kk+1)).gameObject;
			one.labRank=one.objRank.transform.Find("labRank").GetComponent<UILabel>();
			one.headTexture=one.objRank.transform.Find("headTexture").GetComponent<Texture_Head>();
			// Name labels carry their row number in the object name (labName1 to labName10), which
			// OnButtonClick parses back into a slot.
			one.labName=one.objRank.transform.Find("labName"+(kk+1)).GetComponent<UILabel>();
			one.labNum=one.objRank.transform.Find("labNum").GetComponent<UILabel>();
			one.labTime=one.objRank.transform.Find("labTime").GetComponent<UILabel>();
			one.icoItem=one.objRank.transform.Find("icoItem").GetComponent<ToolTip_gift>();
			one.icoCar=one.objRank.transform.Find("icoCar").GetComponent<UISprite>();
			one.tipCar=one.objRank.transform.Find("icoCar").GetComponent<ToolTip>();
			ownListObj[kk]=one;
			NGUITools.SetActive(one.objRank,false);
		}
		labTime = transform.Find ("objCar/labTime").GetComponent<UILabel> ();
		labPage = transform.Find ("objRank/labPage").GetComponent<UILabel> ();
	}
	public override void Show (bool bshow)
	{
		base.Show (bshow);
		if (bshow) {
			//setCount
			SetCount();
		}
	}

	public void SetCount()
	{
		numCount = CRRaceManager.heroList.Count;
		// Ceiling division: 23 entries give 2 full pages plus a remainder, so count becomes 3,
		// while an empty list gives 0 and is raised to 1 below.
		count = numCount / 10;
		if ( numCount%10!=0) {
			count++;		
		}
		if (count == 0) {
			count = 1;		
		}
		nowPage = 1;
		SetValue ();
	}
	
	//刷新英雄榜
	public void SetValue()
	{
		Clear ();
		labPage.text=nowPage+"/"+count;
		// Walks the ten list indices of the current page, 10..19 on page 2; k = i%10 maps them to
		// slots 0..9, and indices past the end of the list hide their slot.
		for(int i=(nowPage-1)*10;i<(nowPage)*10;i++)
		{
			int k=i%10;
			if(i>numCount-1)
			{
				NGUITools.SetActive(ownListObj[k].objRank,false);
			}else{
				NGUITools.SetActive(ownListObj[k].objRank,true);
				LadderDB one=CRRaceManager.heroList[i];
				ownListObj[k].labRank.text=one.Id+"";
				ownListObj[k].headTexture.index=Texture_Head.typeIndex.rankIndex;
				ownListObj[k].headTexture.headUrl=one.Img;
				ownListObj[k].labName.text=one.Name;
				ownListObj[k].labNum.text=one.Carnum;
				ownListObj[k].labTime.text=Util.mTimeToStr((int)one.Racetime);
				uint uidCar=one.Carid;
				CRUIManager.instance.setSpriteIco(ownListObj[k].icoCar,"Atlas_Cars",uidCar+"");
				ownListObj[k].tipCar.mText=CRConfigManager.cfg_Cars[uidCar].car_name;
				ownListObj[k].icoItem.activityType=7;
				//gift
				if(i<10)
				{
					// Reward tier by overall position: the top ten get tiers 1 to 10 in order,
					// positions 11 to 50 share tier 11, and every later position gets tier 12.
					ownListObj[k].icoItem.activityValue=i+1;
				}else if(i>=10&&i<50)
				{
					ownListObj[k].icoItem.activityValue=11;
				}else if(i>=50)
				{
					ownListObj[k].icoItem.activityValue=12;
				}
			}
		}
		StopAllCoroutines ();
	
	}

	private IEnumerator UpTime(int time)
	{
		int i = time;
		while(i>0)
		{
			labTime.text=Util.TimeToStr(i);
			yield return new WaitForSeconds(1f);
			i--;
		}
	}
	public void Clear()
	{
		for(int i=0;i<10;i++)
		{
			NGUITools.SetActive(ownListObj[i].objRank,false);
		}
	}
	public void OnButtonClick(GameObject go)
	{
		string goName = go.name;

		if(goName == "btnClose")
		{
			Show (false);
		} else if ( goName == "btnLadder") {
			NetworkMgr.m_pSend.SEND_CG_REQ_LADDERRANK(1);
		}else if(go.name=="btnRight")
		{
			if(nowPage<count)
			{
				nowPage++;
				SetValue();
			}
		}else if(go.name=="btnLeft")
		{
			if(nowPage>1)
			{
				nowPage--;
				SetValue();
			}
		}else if(go.name.Contains("labName"))
		{
			// The label number 1..10 selects the slot on the current page, so labName3 on page 2
			// refers to heroList[12].
			int index=int.Parse(goName.Replace("labName",""));
			if(index>CRRaceManager.heroList.Count){
				return ;
			}
			uint uid=CRRaceManager.heroList[(nowPage-1)*10+index-1].Carid;
			NetworkMgr.m_pSend.SEND_CG_REQ_CAR_PARK(uid);
		}
	}
}
