/*
 * Runs the oil-purchase panel. Each time it is shown it reads the per-VIP limit from column 7 of
 * the VIP effect table for the player's level. It then shows the player's BuyOil count and a gold
 * price that rises by 20 for each unit BuyOil is below that limit. While enabled it listens for
 * "mainReturn" and "OilNumChange". The buy button checks gold and BuyOil before sending ID_BuyOil.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_carOil : CRBaseUI {
	public static UI_carOil instance = null;

	private UILabel labNum;
	private UILabel labGold;

	private int maxOil;
	private int wantMoney;

	public override void OnStart ()
	{
		instance = this;
		groupID = 4;

		labNum = transform.Find ("CiShu").GetComponent<UILabel> ();
		labGold = transform.Find ("MoneyJinbi").GetComponent<UILabel> ();
	}

	void Init ()
	{
		uint vip = CRPlayerManager.mPlayerData.Vip;
		uint per = (uint)CRConfigManager.vipEffectDic [vip] [7];
		maxOil = (int)per;
	}

	public override void Show (bool bshow)
	{
		base.Show (bshow);
		
		if (bshow) {
			Init();
			SetValue();
		}
	}

	public void SetValue ()
	{
		int num = (int)CRPlayerManager.mPlayerExtern.BuyOil;
		labNum.text = num + "";

		// Price is 20 gold per unit of needNum. For example, a limit of 5 with BuyOil 3 gives 3 ×
		// 20 = 60, and BuyOil equal to the limit gives 20.
		int needNum = maxOil - num + 1;
		wantMoney = needNum * 20;

		labGold.text = wantMoney + "";
	}

	//=============================
	private void OnEnable()
	{
		Messenger.AddListener("mainReturn",OnReturn);
		Messenger.AddListener("OilNumChange",SetValue);
		// Enabling switches the main car view to type 2, and OnReturn switches it back to 1.
		UI_carMain.instance.ShowType(2);
	}
	private void OnDisable()
	{
		// Each removal is guarded by a key check in eventTable, so disabling does nothing for an
		// event whose entry is already gone.
		if(Messenger.eventTable.ContainsKey("mainReturn")){Messenger.RemoveListener("mainReturn", OnReturn);}
		if(Messenger.eventTable.ContainsKey("OilNumChange")){Messenger.RemoveListener("OilNumChange", SetValue);}
	}
	public void OnReturn()
	{
		UI_carMain.instance.ShowType(1);
		Show (false);
	}
	public void OnButtonClick (GameObject go)
	{
		string name = go.name;
		if (name == "btnBuy") {
			int gold = (int)CRPlayerManager.mPlayerData.Gold;
			// wantMoney holds the price computed by the last SetValue, so this compares against
			// the price on screen.
			if(gold < wantMoney)
			{
				UI_Notice.instance.ShowMsg(41);
				return;
			}
			int num = (int)CRPlayerManager.mPlayerExtern.BuyOil;
			// A request goes out only while BuyOil is above zero; otherwise message 226 is shown.
			if(num > 0)
			{
				NetworkMgr.m_pSend.Send(Msg.MsgId.ID_BuyOil);
			}else
			{
				UI_Notice.instance.ShowMsg(226);
			}
		}
	}
}
