/*
 * Shows a map of nine section buttons and turns clicks on it into server requests or screen
 * changes. OnStart must run first: it caches each button's icons and label, the assign button and
 * the random-play counter, then hides the panel. Show(true) sets main title 25 and calls
 * CheckPlay. CheckPlay hides tiers above CRPlayerManager.NowOpenTier, shows cleared tiers as small
 * boss icons and shows the open tier at full size. OnButtonClick sends section, ladder, tier-list
 * or daily-random requests, opens practice, or goes back to the garage.
 */
using System;
using UnityEngine;

public class UI_carMap : CRBaseUI
{
	public class btnSection
	{
		public UIButton btnSec;

		public UISprite icoStage;

		public UISprite icoHead;

		public UILabel labName;
	}

	public static UI_carMap instance;

	private GameObject animation;

	/// <summary>
	/// Slot i holds the button named btnSection(i+1), and CheckPlay and the click parser both rely
	/// on that mapping.
	/// </summary>
	private UI_carMap.btnSection[] btnSections = new UI_carMap.btnSection[9];

	private UIButton btnAssign;

	private UISprite icoBrand;

	private UILabel labNum;

	public override void OnStart()
	{
		UI_carMap.instance = this;
		base.groupID = 3;
		this.animation = base.transform.Find("animation").gameObject;
		for (int i = 0; i < 9; i++)
		{
			UI_carMap.btnSection btnSection = new UI_carMap.btnSection();
			btnSection.btnSec = this.animation.transform.Find("btnSection" + (i + 1)).GetComponent<UIButton>();
			btnSection.icoStage = btnSection.btnSec.transform.Find("icoStage").GetComponent<UISprite>();
			btnSection.icoHead = btnSection.btnSec.transform.Find("icoHead").GetComponent<UISprite>();
			btnSection.labName = btnSection.btnSec.transform.Find("labName").GetComponent<UILabel>();
			this.btnSections[i] = btnSection;
		}
		this.btnAssign = this.animation.transform.Find("btnAssign").GetComponent<UIButton>();
		this.icoBrand = this.btnAssign.transform.Find("icoBrand").GetComponent<UISprite>();
		this.labNum = this.animation.transform.Find("btnRandom/labNum").GetComponent<UILabel>();
		// The panel starts hidden, and the map is first filled when Show(true) calls CheckPlay.
		this.Show(false);
	}

	public override void Show(bool bshow)
	{
		base.Show(bshow);
		if (bshow)
		{
			UI_carMain.instance.ChangeTitle(25);
			this.CheckPlay();
		}
	}

	public void CheckPlay()
	{
		// The label reads three minus DailyTime over three, so a DailyTime of 1 shows "2/3".
		this.labNum.text = 3u - CRPlayerManager.mPlayerData.DailyTime + "/3";
		// Tier numbers run from 1 to 9, so button index is i - 1.
		for (int i = 1; i < 10; i++)
		{
			this.btnSections[i - 1].icoStage.enabled = false;
			// Tiers above the open tier are hidden entirely.
			if (i > CRPlayerManager.NowOpenTier)
			{
				NGUITools.SetActive(this.btnSections[i - 1].btnSec.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(this.btnSections[i - 1].btnSec.gameObject, true);
				// A cleared tier takes its boss ID from column 4 of row i in cfg_RaceIDList, and
				// is shown at 0.6 scale with the stage icon on.
				if (i < CRPlayerManager.NowOpenTier)
				{
					uint bossID = (uint)CRConfigManager.cfg_RaceIDList[(uint)i][4];
					string ico = CRConfigManager.mBossInfo[bossID].ico;
					CRUIManager.instance.setSpriteIco(this.btnSections[i - 1].icoHead, "Atlas_Boss", ico);
					this.btnSections[i - 1].icoHead.transform.localPosition = new Vector3(0f, 5f, -0.5f);
					this.btnSections[i - 1].icoStage.enabled = true;
					this.btnSections[i - 1].btnSec.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
					this.btnSections[i - 1].labName.text = CRConfigManager.mBossInfo[bossID].name;
				}
				else
				{
					// The open tier shows the boss keyed by the player's RaceMap at full scale
					// without the stage icon. Scale and icon are set on both branches because the
					// buttons are reused on every refresh.
					uint raceMap = CRPlayerManager.mPlayerData.RaceMap;
					string ico2 = CRConfigManager.mBossInfo[raceMap].ico;
					CRUIManager.instance.setSpriteIco(this.btnSections[i - 1].icoHead, "Atlas_Boss", ico2);
					this.btnSections[i - 1].icoHead.transform.localPosition = new Vector3(0f, 5f, -0.5f);
					this.btnSections[i - 1].icoStage.enabled = false;
					this.btnSections[i - 1].btnSec.transform.localScale = new Vector3(1f, 1f, 1f);
					this.btnSections[i - 1].labName.text = CRConfigManager.mBossInfo[raceMap].name;
				}
			}
		}
	}

	public void Animation()
	{
		// The map starts at nearly zero scale and iTween grows it to full size over one second.
		this.animation.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		iTween.ScaleTo(this.animation, new Vector3(1f, 1f, 1f), 1f);
	}

	public void OnButtonClick(GameObject go)
	{
		if (!(go.name == "btnBack"))
		{
			if (go.name.Contains("btnSection"))
			{
				// The section number comes from the button name suffix, so "btnSection3" sends a
				// request for section 3.
				int num = int.Parse(go.name.Replace("btnSection", string.Empty));
				// Section 1 also advances the guide.
				if (num == 1)
				{
					CRGuideManger.instance.NextGuide();
				}
				NetworkMgr.m_pSend.SEND_CG_REQ_GAME_SECTION((uint)num);
			}
			else if (go.name == "btnLadder")
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_LADDERRANK(2u);
			}
			else if (go.name == "btnAssign")
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_TierDataList);
			}
			else if (go.name == "btnRandom")
			{
				// When DailyTime is zero, word 87 is shown and nothing is sent.
				if (CRPlayerManager.mPlayerData.DailyTime == 0u)
				{
					UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[87]);
				}
				else
				{
					NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_DailyRandom);
				}
			}
			else if (go.name == "btnPractice")
			{
				CRGuideManger.instance.NextGuide();
				CRUIManager.instance.Show2DUI("UI_carPractice");
			}
		}
		else
		{
			// Back reopens the main UI, hides this map and switches the scene to the garage.
			CRUIManager.instance.Show2DUI("UI_carMain", true);
			this.Show(false);
			CRSceneManager.instance.ChangeScene(CRSceneType.CST_Garage);
		}
	}
}
