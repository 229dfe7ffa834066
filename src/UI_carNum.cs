/*
 * Number-plate picker that switches between a start view and a grid of up to ten offered numbers.
 * SetNums fills the slots from CRCarMakeManager.nowGetNums and keeps each number's view key in
 * slot order. Clicking a slot asks for confirmation through notice 229, and Install then sends a
 * buy request with that key and the shown car's ID. While shown, the panel listens for mainReturn,
 * UpNumList and UpNumCD, which refresh the list or the cooldown countdown. The buttons request a
 * normal or special list after checking silver or gold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TableConfigSorter;
using UnityEngine;

public class UI_carNum : CRBaseUI
{
	public struct NumBase
	{
		public GameObject objNum;

		public UISprite icoBj;

		public UILabel labNum;
	}

	public static UI_carNum instance;

	private GameObject objStart;

	private GameObject objNums;

	/// <summary>
	/// Slot i is bound to objNum(i+1), and SetNums activates only as many slots as numbers were
	/// received.
	/// </summary>
	private UI_carNum.NumBase[] allNumBase = new UI_carNum.NumBase[10];

	private UILabel labTime;

	private UILabel labNormal;

	private UILabel labSpecial;

	private int cdTime;

	private int clickIndex;

	/// <summary>
	/// Entry i holds the view key for slot i+1 and is rebuilt on every SetNums.
	/// </summary>
	private List<byte[]> Viewkeys = new List<byte[]>();

	public override void OnStart()
	{
		UI_carNum.instance = this;
		for (int i = 0; i < 10; i++)
		{
			UI_carNum.NumBase numBase = default(UI_carNum.NumBase);
			numBase.objNum = base.transform.Find("objNums/objNum" + (i + 1)).gameObject;
			numBase.icoBj = numBase.objNum.transform.Find("Sprite").GetComponent<UISprite>();
			numBase.labNum = numBase.objNum.transform.Find("labNum").GetComponent<UILabel>();
			this.allNumBase[i] = numBase;
			// Slot clicks are wired here in code rather than through OnButtonClick.
			UIEventListener.Get(numBase.objNum).onClick = new UIEventListener.VoidDelegate(this.OnNumClick);
		}
		this.labNormal = base.transform.Find("objMsg1/labMoney").GetComponent<UILabel>();
		this.labSpecial = base.transform.Find("objMsg2/labMoney").GetComponent<UILabel>();
		this.objStart = base.transform.Find("objStart").gameObject;
		this.objNums = base.transform.Find("objNums").gameObject;
		this.labTime = base.transform.Find("objTime/Label").GetComponent<UILabel>();
		this.objStart.SetActive(true);
		this.objNums.SetActive(false);
	}

	private void OnNumClick(GameObject go)
	{
		Debuger.Log("---------->" + go.name);
		if (go.name.StartsWith("objNum"))
		{
			// The slot number is 1-based and comes from the name, so "objNum4" gives 4. It is kept
			// until the confirmation answers.
			this.clickIndex = int.Parse(go.name.Replace("objNum", string.Empty));
			UI_Notice.instance.ShowMsgAB(229, new UI_Notice.ResultHandle(this.Install));
		}
	}

	public void Install(int type)
	{
		// Only a confirmed choice (type 1) with a pending slot goes ahead, and clickIndex 0 means
		// no slot is pending.
		if (type == 1 && this.clickIndex > 0)
		{
			// The slot number minus one indexes the view-key list.
			byte[] viewkey = this.Viewkeys[this.clickIndex - 1];
			uint playercarid = (uint)CRCarManager.showCar.carID;
			NetworkMgr.m_pSend.SEND_CG_REQ_BUYNUM(CRCarMakeManager.nowNumType, viewkey, playercarid);
			// clickIndex is reset so a repeated confirmation sends nothing.
			this.clickIndex = 0;
			this.objNums.SetActive(false);
			this.objStart.SetActive(true);
		}
	}

	public override void Show(bool bshow)
	{
		base.Show(bshow);
		if (bshow)
		{
			this.CheckStart();
			Messenger.AddListener("mainReturn", new Callback(this.OnReturn));
			Messenger.AddListener("UpNumList", new Callback(this.UpNumList));
			Messenger.AddListener("UpNumCD", new Callback(this.UpNumCD));
		}
		else
		{
			// Each removal is guarded by a key check in Messenger.eventTable.
			if (Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.RemoveListener("mainReturn", new Callback(this.OnReturn));
			}
			if (Messenger.eventTable.ContainsKey("UpNumList"))
			{
				Messenger.RemoveListener("UpNumList", new Callback(this.UpNumList));
			}
			if (Messenger.eventTable.ContainsKey("UpNumCD"))
			{
				Messenger.RemoveListener("UpNumCD", new Callback(this.UpNumCD));
			}
		}
	}

	public void CheckStart()
	{
		// A non-zero nowNumType shows the number grid and sets the price label to "0".
		if (CRCarMakeManager.nowNumType != 0u)
		{
			this.SetNums();
			this.labNormal.text = "0";
		}
		// An active cooldown changes the price label to "2000" and starts the countdown.
		if (CRCarMakeManager.numCD != 0u)
		{
			this.SetNumcd();
			this.labNormal.text = "2000";
		}
	}

	private void OnReturn()
	{
		if (Messenger.eventTable.ContainsKey("mainReturn"))
		{
			Messenger.RemoveListener("mainReturn", new Callback(this.OnReturn));
		}
		if (Messenger.eventTable.ContainsKey("UpNumList"))
		{
			Messenger.RemoveListener("UpNumList", new Callback(this.UpNumList));
		}
		if (Messenger.eventTable.ContainsKey("UpNumCD"))
		{
			Messenger.RemoveListener("UpNumCD", new Callback(this.UpNumCD));
		}
		// OnReturn unsubscribes first, then hands control back to UI_carMake and hides. Hiding
		// repeats the guarded removals.
		UI_carMake.instance.AddOnReturn();
		UI_carMake.instance.CloseSub();
		this.Show(false);
	}

	private void UpNumList()
	{
		this.SetNums();
	}

	private void UpNumCD()
	{
		this.SetNumcd();
	}

	public void SetNums()
	{
		this.objNums.SetActive(true);
		this.objStart.SetActive(false);
		List<Msg.CarNumber> nowGetNums = CRCarMakeManager.nowGetNums;
		this.Viewkeys.Clear();
		Debuger.Log("@@-------------->Nums=" + nowGetNums.Count);
		for (int i = 0; i < this.allNumBase.Length; i++)
		{
			// Slots beyond the count are hidden, so 6 numbers leave slots 7 to 10 inactive.
			this.allNumBase[i].objNum.SetActive(i < nowGetNums.Count);
		}
		for (int i = 0; i < nowGetNums.Count; i++)
		{
			// Number types 1 and 2 choose the slot background, and any other type keeps the
			// previous sprite.
			if (CRCarMakeManager.nowNumType == 1u)
			{
				this.allNumBase[i].icoBj.spriteName = "sy_chepaidi01";
			}
			else if (CRCarMakeManager.nowNumType == 2u)
			{
				this.allNumBase[i].icoBj.spriteName = "sy_chepaidi02";
			}
			this.allNumBase[i].labNum.text = nowGetNums[i].Number;
			this.Viewkeys.Add(nowGetNums[i].Viewkey);
		}
	}

	public void OnButtonClick(GameObject go)
	{
		string name = go.name;
		if (name == "btnNormal")
		{
			// Remaining cooldown is numCD minus the current time, with each value cast to int.
			this.cdTime = (int)CRCarMakeManager.numCD - (int)CRTimeManager.getNowTime();
			// During the cooldown a normal list needs at least 2000 silver. After it ends, list
			// kind 0 is requested without a check.
			if (this.cdTime > 0)
			{
				if (CRPlayerManager.mPlayerData.Silver >= 2000u)
				{
					NetworkMgr.m_pSend.SEND_CG_REQ_NUMLIST(0u);
				}
				else
				{
					UI_Notice.instance.ShowMsg(40);
				}
			}
			else
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_NUMLIST(0u);
			}
		}
		else if (name == "btnSpecial")
		{
			// A special list, kind 1, needs at least 5 gold.
			if (CRPlayerManager.mPlayerData.Gold >= 5u)
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_NUMLIST(1u);
			}
			else
			{
				UI_Notice.instance.ShowMsg(41);
			}
		}
	}

	public void SetNumcd()
	{
		uint numCD = CRCarMakeManager.numCD;
		this.cdTime = (int)numCD - (int)CRTimeManager.getNowTime();
		if (this.cdTime > 0)
		{
			this.labTime.text = Util.TimeToStr(this.cdTime);
			// The coroutine is started by method name, with the remaining seconds as its argument.
			base.StartCoroutine("UpTime", this.cdTime);
		}
		else
		{
			this.labTime.text = string.Empty;
		}
	}

	private IEnumerator UpTime(int time)
	{
		int i = time;
		// Ticks once per second, so starting at 3 shows 3, 2 and 1. At zero it clears the timer,
		// sets the price label to "0" and ends.
		while (i >= 0)
		{
			if (i == 0)
			{
				this.labTime.text = string.Empty;
				this.labNormal.text = "0";
			}
			else
			{
				this.labTime.text = Util.TimeToStr(i);
			}
			yield return new WaitForSeconds(1f);
			i--;
		}
		yield break;
	}
}
