/*
 * Sets up a practice race. The player picks a difficulty nowRec of 1–3 and a tier nowTier between
 * 1 and the highest open tier. The panel shows the money for that pair and how many owned cars are
 * in that tier. btnPlay hands a GameInfo to UI_carChoose, and guide steps advance on difficulty 1
 * and on play.
 */
using UnityEngine;
using System;

public class UI_carPractice : CRBaseUI {
	public static UI_carPractice instance = null;
	
	private UILabel labMoney;
	private UILabel labCarName;
	private UILabel labCarNum;
	
	private UISprite icoNTier;
	private UISprite icoMTier;
	
	private int nCarNum;
	
	private UIButton[] btnRecs = new UIButton[3];
	private int initM = 300;
	private int initD = 150;
	private int maxTier = 9;
	private int nowTier = 1;
	/// <summary>
	/// Static, so the chosen difficulty survives closing and reopening the panel.
	/// </summary>
	public static int nowRec = 1;
	public override void OnStart ()
	{
		instance = this;
		groupID = 4;
		
		for (int i=0;i<3;i++) {
			btnRecs[i] = transform.Find("btnnandu"+(i+1)).GetComponent<UIButton>();	
		}
		
		icoNTier = transform.Find ("icoNTier").GetComponent<UISprite> ();
		icoMTier = transform.Find ("icoMTier").GetComponent<UISprite> ();
		labMoney = transform.Find ("Panel/labMoney").GetComponent<UILabel>();
		labCarNum = transform.Find ("labCarNum").GetComponent<UILabel>();
	}
	
	public override void Show (bool bshow)
	{
		base.Show (bshow);
		
		if (bshow) {
			CheckChoose();
		}
	}
	
	public void CheckChoose ()
	{
		for (int i = 0; i < 3; i++) {
			btnRecs[i].normalSprite = "anniu_zc2";
			btnRecs[i].transform.Find("Background").GetComponent<UISprite>().spriteName = "anniu_zc2";
		}

		// After all three buttons are reset, only the selected one gets the highlight sprite.
		btnRecs[nowRec-1].normalSprite = "anniu2-hg";
		btnRecs[nowRec-1].transform.Find ("Background").GetComponent<UISprite> ().spriteName = "anniu2-hg";
		btnRecs[nowRec-1].transform.Find ("Background").GetComponent<UISprite> ().MakePixelPerfect();
		CheckReward ();
	}
	
	public void CheckReward ()
	{
		maxTier = CRPlayerManager.NowOpenTier;
		icoMTier.spriteName = "t" + maxTier;
		icoNTier.spriteName = "t"+nowTier;
		
		SetCarNum ();

		int num = 0;
		if (nowRec == 1) {
			// With initM 300 and initD 150 at tier 2: difficulty 1 gives 300 + 3 × 150 = 750,
			// difficulty 2 gives 300 + 5 × 150 = 1050, and difficulty 3 gives 300 + 8 × 150 =
			// 1500.
			num = initM + (nowTier*nowTier-1)*initD;
		} else if (nowRec == 2) {
			num = initM + (nowTier*nowTier+nowTier-1)*initD;
		}else if(nowRec == 3)
		{
			num = initM + (nowTier*nowTier+nowTier*2)*initD;
		}
		
		labMoney.text = num + "";
	}
	
	public void SetCarNum ()
	{
		nCarNum = 0;
		foreach (uint i in CRCarManager.ownCars.Keys) {
			// Counts owned cars whose configured tier equals the selected tier.
			if ((int)CRConfigManager.cfg_Cars [i].car_tier == nowTier) {
				nCarNum++;	
			}
		}
		labCarNum.text = nCarNum + "";
	}
	
	public void OnButtonClick (GameObject go)
	{
		string name = go.name;
		if (name == "btnClose") {
			Show (false);
		} else if (name.Contains("btnnandu")){
			int i = int.Parse(name.Replace("btnnandu",""));
			// 引导跳转
			if(i == 1)
			{
				CRGuideManger.instance.NextGuide();
			}
			if(i != nowRec)
			{
				nowRec = i;
				CheckChoose();
			}
		} else if (name == "btnPlay") {
			// Play is refused with word 131 when no owned car matches the tier.
			if(nCarNum == 0)
			{
				UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[131]);
				return;
			}
			GameInfo itemInfo = new GameInfo ();
			itemInfo.type = CarRaceType.CRT_Practice;
			// Difficulties 1, 2 and 3 map to rID 1, 3 and 5, and the tier travels in carID.
			itemInfo.rID = (uint)(2*nowRec-1);
			itemInfo.Value = string.Empty;
			itemInfo.carID = (uint)nowTier;

			UI_carChoose.instance.SetWith(itemInfo);

			Show(false);
			// 引导跳转
			CRGuideManger.instance.NextGuide();
		} else if (name == "btnLeft") {
			if(nowTier > 1)
			{
				nowTier--;
				CheckReward();
			}
		} else if (name == "btnRight") {
			// maxTier is refreshed from NowOpenTier on every CheckReward.
			if(nowTier < maxTier)
			{
				nowTier++;
				CheckReward();
			}
		}
	}
	
}
