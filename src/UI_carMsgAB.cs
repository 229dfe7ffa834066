/*
 * Payment dialog that lets the player pick one or two currencies for a price and then passes the
 * choice to a handler. ShowPayMsg stores the PayInfo and handler, shows the panel and calls
 * updatePanel. updatePanel sets the sprites for the PayType, renames the checkboxes to currency
 * codes and selects row one. On OK, checkMoney checks the balance for the chosen code, and only on
 * success is the handler called with that code. The default handler, HandlerResult, turns the code
 * and PayInfo into the server request for the item kind.
 */
using TableConfigSorter;
using UnityEngine;

public class UI_carMsgAB : CRBaseUI
{
	/// <summary>
	/// result receives the chosen currency code, one of the PT_ values, and data is the PayInfo
	/// given to ShowPayMsg.
	/// </summary>
	public delegate void ResultHandler(uint result, PayInfo data);

	/// <summary>
	/// Currency codes: updatePanel writes them into the checkbox object names, and changeBuyType
	/// parses the name back into buyType.
	/// </summary>
	private const int PT_Silver = 2;

	private const int PT_Glod = 1;

	private const int PT_Money = 3;

	private const int PT_Paster = 4;

	private const int PT_Wheel = 5;

	public static UI_carMsgAB instance;

	private UILabel labMsg;

	private GameObject objMoney1;

	private GameObject objMoney2;

	private UILabel labmoney1;

	private UILabel labmoney2;

	private UISprite Spr_money1;

	private UISprite Spr_money2;

	private UIToggle Checkbox1;

	private UIToggle Checkbox2;

	private PayInfo mData;

	private UI_carMsgAB.ResultHandler mHandler;

	/// <summary>
	/// This value only applies before any panel is shown, because updatePanel replaces it.
	/// </summary>
	private uint buyType = 100001u;

	private int buyMoney;

	public override void OnStart()
	{
		UI_carMsgAB.instance = this;
		this.labMsg = base.transform.Find("Msg/labMsg").GetComponent<UILabel>();
		this.objMoney1 = base.transform.Find("Money1").gameObject;
		this.objMoney2 = base.transform.Find("Money2").gameObject;
		this.labmoney1 = base.transform.Find("Money1/labmoney1").GetComponent<UILabel>();
		this.labmoney2 = base.transform.Find("Money2/labmoney2").GetComponent<UILabel>();
		this.Spr_money1 = base.transform.Find("Money1/Spr_money1").GetComponent<UISprite>();
		this.Spr_money2 = base.transform.Find("Money2/Spr_money2").GetComponent<UISprite>();
		this.Checkbox1 = base.transform.Find("Money1/cb1").GetComponent<UIToggle>();
		this.Checkbox2 = base.transform.Find("Money2/cb2").GetComponent<UIToggle>();
		// Row one starts selected.
		this.Checkbox1.value = true;
		this.Checkbox2.value = false;
		this.Show(false);
	}

	public void ShowPayMsg(PayInfo info)
	{
		// This overload uses HandlerResult, which sends a server request for the chosen currency.
		this.ShowPayMsg(new UI_carMsgAB.ResultHandler(this.HandlerResult), info);
	}

	public void ShowPayMsg(UI_carMsgAB.ResultHandler handler, PayInfo info)
	{
		this.labMsg.text = info.msg;
		this.mHandler = handler;
		this.mData = info;
		this.Show(true);
		// updatePanel must come after mData is stored, because both it and changeBuyType read
		// mData.
		this.updatePanel(info);
	}

	private void updatePanel(PayInfo info)
	{
		this.labmoney1.text = info.money1.ToString();
		this.labmoney2.text = info.money2.ToString();
		// The cost defaults to row one's price, and changeBuyType sets it again at the end.
		this.buyMoney = this.mData.money1;
		this.Spr_money1.MakePixelPerfect();
		switch (info.type)
		{
		case PayType.PT_GoldOnly:
			this.Spr_money1.spriteName = "jinbi_01";
			this.Spr_money1.MakePixelPerfect();
			// Renaming the checkbox to "1" is what later makes buyType parse as 1, meaning gold.
			this.Checkbox1.name = 1.ToString();
			NGUITools.SetActive(this.objMoney2, false);
			break;
		case PayType.PT_MoneyOnly:
			this.Spr_money1.spriteName = "money_zc";
			this.Checkbox1.name = 3.ToString();
			NGUITools.SetActive(this.objMoney2, false);
			break;
		case PayType.PT_SilverOnly:
			this.Spr_money1.spriteName = "yinbi";
			this.Spr_money1.MakePixelPerfect();
			this.Checkbox1.name = 2.ToString();
			NGUITools.SetActive(this.objMoney2, false);
			break;
		case PayType.PT_SilverAndMoney:
			this.Spr_money1.spriteName = "yinbi";
			this.Spr_money1.MakePixelPerfect();
			this.Spr_money2.spriteName = "money_zc";
			this.Checkbox1.name = 2.ToString();
			this.Checkbox2.name = 3.ToString();
			NGUITools.SetActive(this.objMoney2, true);
			break;
		// Only the gold row is shown, as with PT_GoldOnly. money2 is written to its label, but
		// that row stays hidden.
		case PayType.PT_GoldAndMoney:
			this.Spr_money1.spriteName = "jinbi_01";
			this.Spr_money1.MakePixelPerfect();
			this.Checkbox1.name = 1.ToString();
			NGUITools.SetActive(this.objMoney2, false);
			break;
		// Silver is the first row and gold the second, so choosing row two sets buyType 1 and the
		// cost to money2.
		case PayType.PT_SilverAndGold:
			this.Spr_money1.spriteName = "yinbi";
			this.Spr_money2.spriteName = "jinbi_01";
			this.Spr_money1.MakePixelPerfect();
			this.Checkbox1.name = 2.ToString();
			this.Checkbox2.name = 1.ToString();
			NGUITools.SetActive(this.objMoney2, true);
			break;
		case PayType.PT_PasterCard:
			this.Spr_money1.spriteName = "Car Stickers32_zc";
			this.Spr_money1.MakePixelPerfect();
			this.Checkbox1.name = 4.ToString();
			NGUITools.SetActive(this.objMoney2, false);
			break;
		case PayType.PT_WheelCard:
			this.Spr_money1.spriteName = "automotive Rim32_zc";
			this.Spr_money1.MakePixelPerfect();
			this.Checkbox1.name = 5.ToString();
			NGUITools.SetActive(this.objMoney2, false);
			break;
		}
		// Selects row one. A PayType not listed above keeps the checkbox names from the previous
		// showing.
		this.changeBuyType(this.Checkbox1.name);
	}

	public void OnButtonClick(GameObject go)
	{
		if (go.name == "btnClose")
		{
			this.Show(false);
		}
		if (go.name == "btnOk")
		{
			CRVoiceManager.instance.PlayAudio("money");
			// If the balance is too short, checkMoney has already shown a message. The dialog
			// still closes and the guide still advances.
			if (this.checkMoney(this.buyType, this.buyMoney))
			{
				this.mHandler(this.buyType, this.mData);
			}
			this.Show(false);
			CRGuideManger.instance.NextGuide();
		}
	}

	public void OnChoose(GameObject go)
	{
		// The clicked object's name must be a currency-code string, because uint.Parse throws on
		// anything else.
		this.changeBuyType(go.name);
	}

	private void changeBuyType(string n)
	{
		this.buyType = uint.Parse(n);
		// A name equal to row one's checkbox selects row one. Any other code selects row two and
		// money2.
		if (n == this.Checkbox1.gameObject.name)
		{
			this.buyMoney = this.mData.money1;
			this.Checkbox1.value = true;
			this.Checkbox2.value = false;
		}
		else
		{
			this.buyMoney = this.mData.money2;
			this.Checkbox1.value = false;
			this.Checkbox2.value = true;
		}
	}

	private bool checkMoney(uint type, int money)
	{
		// Codes 1 and 2 compare the gold and silver balances, and codes 4 and 5 compare the counts
		// of items 8002 and 8003. Code 3 and any other value pass without a check.
		uint num = type;
		if (num != 1u)
		{
			if (num != 2u)
			{
				if (num != 3u)
				{
					if (num != 4u)
					{
						if (num == 5u)
						{
							// Both sides are widened to long so a uint count and an int price
							// compare by value.
							if ((long)CRPlayerManager.countItemNum(8003u) < (long)money)
							{
								UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[125]);
								return false;
							}
						}
					}
					else if ((long)CRPlayerManager.countItemNum(8002u) < (long)money)
					{
						UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[124]);
						return false;
					}
				}
			}
			else if ((long)CRPlayerManager.mPlayerData.Silver < (long)money)
			{
				UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[40]);
				return false;
			}
		}
		else if ((long)CRPlayerManager.mPlayerData.Gold < (long)money)
		{
			UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[41]);
			return false;
		}

		return true;
	}

	private void HandlerResult(uint result, PayInfo data)
	{
		// A result of 0 sends nothing.
		if (result == 0u)
		{
			return;
		}
		Debuger.Log("%%%result=" + result + ",value1=" + data.value1 + ",value2=" + data.value2 + ",value3=" + data.value3 + ",value4=" + data.value4);
		Debuger.Log("item : " + data.item);
		switch (data.item)
		{
		case PayTypeItem.PTI_CarMake:
			NetworkMgr.m_pSend.SEND_CG_REQ_CAR_REMAKE(data.value1, data.value2, data.value3, data.value4);
			break;
		case PayTypeItem.PTI_Oil:
			// Oil and NO2 pass the currency code as a request argument, in different positions.
			NetworkMgr.m_pSend.SEND_CG_REQ_OIL_CHANGE(2u, result);
			break;
		case PayTypeItem.PTI_NO2:
			NetworkMgr.m_pSend.SEND_CG_REQ_NO2_CHANGE(result, 1u);
			break;
		case PayTypeItem.PTI_CarRepair:
			NetworkMgr.m_pSend.SEND_CG_REQ_CAR_REPAIR(data.value1);
			break;
		case PayTypeItem.PTI_CarUpgrade:
			NetworkMgr.m_pSend.SEND_CG_REQ_UP_CD_CLEAR(result);
			break;
		case PayTypeItem.PTI_NewCar:
			Debuger.Log("@@==========>result=" + result);
			// For a new car, code 3 goes to the RMB item request with kind 1, and any other code
			// buys the car with that currency.
			if (result != 3u)
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_BUY_CAR(data.value1, result);
			}
			else
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_BUY_RMBITEM(data.value1, 1u);
			}
			break;
		case PayTypeItem.PTI_SkillUp:
			Debuger.Log("data.value1 : " + data.value1);
			Debuger.Log("data.value2 : " + data.value2);
			Debuger.Log("result : " + result);
			NetworkMgr.m_pSend.SEND_CG_REQ_SKILL_MODIFY(data.value1, data.value2, result);
			break;
		case PayTypeItem.PTI_Upnum:
			NetworkMgr.m_pSend.SEND_CG_REQ_NUMLIST(data.value1);
			break;
		case PayTypeItem.PTI_Buynum:
			// Number purchase forwards value2, the value5 bytes and value3.
			NetworkMgr.m_pSend.SEND_CG_REQ_BUYNUM(data.value2, data.value5, data.value3);
			break;
		case PayTypeItem.PTI_BuyItem:
			// Items follow the same split as new cars, but the RMB request uses kind 2.
			if (result != 3u)
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_BUY_ITEM(data.value1, 1u);
			}
			else
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_BUY_RMBITEM(data.value1, 2u);
			}
			break;
		}
	}
}
