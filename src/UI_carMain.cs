/*
 * Drives the garage's main HUD: a top bar with currency, oil, nitrogen, level and VIP, a
 * right-hand column of event buttons with red dots, and a bottom bar with car info plus chat and
 * mail badges. Money, oil, nitrogen and experience messages from CRPlayerManager reach the four
 * handlers registered in OnStart. Show(true) replays stored player data through those same
 * handlers via SetTopvalue. Each handler compares the new value with the last one displayed and
 * flashes a two-second delta label. For gold and silver, Update also counts the figure up over one
 * second. OnButtonClick routes clicks by object name.
 */
using UnityEngine;
using Msg;

public class UI_carMain : CRBaseUI {
	//车库二级场景主界面
	public static UI_carMain instance;

	//全局场景最上层
	private GameObject objTop;
	public UISprite vipIco;
	private UILabel labTypeName;
	private UILabel labGold;
	private UILabel labSilver;
	private UISlider sldOil;
	private UILabel labOil;
	private UILabel labN20;
	private UILabel labPlayerlv;
	private UISlider sldPlayerexp;
	private UILabel labExp;
	private GameObject objHead;
	private GameObject objReturn;

	private UILabel labName;
	private UISprite icoHead;

	/// <summary>
	/// Delta labels beside each top-bar figure. ChangeValue shows one for two seconds, and the
	/// matching Hide method, run through Invoke, turns it off again.
	/// </summary>
	private UILabel labGoldChange;
	private UILabel labSilverChange;
	private UILabel labExpChange;
	private UILabel labOilChange;
	private UILabel labNo2Change;
	private UISprite icoVipAnimation;

	private UISprite icoAchieve;



	//全局场景主界面
	//中间
	private GameObject objRight;
	/// <summary>
	/// Red dots on the task and activity buttons. CheckTask and CheckActivity toggle them, and
	/// SetTaskPoint and SetActPoint force them on.
	/// </summary>
	private UISprite icoTaskPoint;
	private UISprite icoActPoint;
	
	//底部
	private GameObject objBottom;
	private UILabel labCarName;
	private UILabel labTier;
	private UILabel labUseOil;

	//全局场景聊天主界面
	private GameObject objNum;
	private UILabel labMsgNum;

	//全局场景邮件窗口
	private UISprite mailRed;
	private UILabel mailNew;

	private GameObject objOilMsg;
	private GameObject objN2Msg;

	/// <summary>
	/// Clipping panel of the right-hand button scroll. checkUpdate reads its clipOffset.y to decide
	/// whether the highlight arrow lights.
	/// </summary>
	private UIPanel pnlMove;
	private UISprite ArrowT;
	private UISprite ArrowTLight;

	/// <summary>
	/// Whether a task or activity is currently in the red-dot state. checkUpdate only recomputes
	/// the matching arrow flag while its flag here is set.
	/// </summary>
	private bool ischeckTask;
	private bool ischeckActivity;

	public UI_carMain()
	{

	}

	/// <summary>
	/// Registers the player-data handlers, caches every widget by hierarchy path, hides the delta
	/// labels and hint boxes, then draws the avatar. The Find paths must match the prefab, because
	/// a missing child makes the chained GetComponent call throw.
	/// </summary>
	public override void OnStart()
	{
		// Published as a static instance because other windows, such as UI_carMake, call ShowType
		// through UI_carMain.instance.
		instance = this;

		// These four callbacks are the push path for live values. SetTopvalue calls the same
		// methods directly with messages it builds locally.
		CRPlayerManager.instance.AddMoneyChangeHandler(MoneyChange);
		CRPlayerManager.instance.AddOilChangeHandler(OilChange);
		CRPlayerManager.instance.AddNo2ChangeHandler(No2Change);
		CRPlayerManager.instance.AddExpChangeHandler(ExpChange);
		//这顶
		objTop = transform.Find("objTop").gameObject;
		labTypeName = objTop.transform.Find("labTypeName").GetComponent<UILabel>();
		labGold = objTop.transform.Find("objGold/labGold").GetComponent<UILabel>();
		labSilver = objTop.transform.Find("objSilver/labSilver").GetComponent<UILabel>();
		labOil = objTop.transform.Find("objOil/labOil").GetComponent<UILabel>();
		labN20 = objTop.transform.Find("objN2/labN2Num").GetComponent<UILabel>();
		labPlayerlv = objTop.transform.Find("objLv/labLv").GetComponent<UILabel>();
		sldPlayerexp = objTop.transform.Find("objLv/sldPlayerexp").GetComponent<UISlider>();
		labExp = objTop.transform.Find("objLv/ProgressNum").GetComponent<UILabel>();

		sldOil = objTop.transform.Find("objOil/sldPro").GetComponent<UISlider>();

		objHead = objTop.transform.Find("objHead").gameObject;
		objReturn = objTop.transform.Find("objReturn").gameObject;

		labName = objTop.transform.Find("objLv/playerName").GetComponent<UILabel>();
		icoHead = objHead.transform.Find("icoHead").GetComponent<UISprite>();
		//底部
		objBottom = transform.Find("objBottom").gameObject;
		labCarName = objBottom.transform.Find("objInfo/labCarName").GetComponent<UILabel>();
		labTier = objBottom.transform.Find("objInfo/labTier").GetComponent<UILabel>();
		labUseOil = objBottom.transform.Find("objInfo/labOil").GetComponent<UILabel>();

		objNum = transform.Find("objBottom/btnTalk/objNum").gameObject;
		labMsgNum = objNum.transform.Find("Label").GetComponent<UILabel>();

		mailRed = transform.FindChild("objBottom/btnMail/Sprite").GetComponent<UISprite>();
		mailNew = transform.FindChild("objBottom/btnMail/Label").GetComponent<UILabel>();

		//右侧
		objRight = transform.Find("objRight").gameObject;
		icoTaskPoint = objRight.transform.Find("ScrollView/objMove/btnEvent1/point").GetComponent<UISprite>();
		icoActPoint = objRight.transform.Find("ScrollView/objMove/btnEvent2/point").GetComponent<UISprite>();
		icoAchieve = objRight.transform.Find("ScrollView/objMove/btnEvent5/point").GetComponent<UISprite>();
		pnlMove = objRight.transform.Find("ScrollView").GetComponent<UIPanel>();
		ArrowT = objRight.transform.Find("ArrowT").GetComponent<UISprite>();
		ArrowTLight = objRight.transform.Find("ArrowTLight").GetComponent<UISprite>();
		// Starts with the plain arrow; checkUpdate switches to the lit one every frame when
		// needed.
		ArrowT.enabled = true;
		ArrowTLight.enabled = false;

		labGoldChange = objTop.transform.Find("objGold/labChange").GetComponent<UILabel>();
		labSilverChange = objTop.transform.Find("objSilver/labChange").GetComponent<UILabel>();
		labExpChange = objTop.transform.Find("objLv/labChange").GetComponent<UILabel>();
		labOilChange = objTop.transform.Find("objOil/labChange").GetComponent<UILabel>();
		labNo2Change = objTop.transform.Find("objN2/labChange").GetComponent<UILabel>();

		vipIco = transform.FindChild("objTop/objLv/VipIco").GetComponent<UISprite>();
		icoVipAnimation = vipIco.transform.Find("shine").GetComponent<UISprite>();
		// The VIP icon is wired to OnButtonClick here, and its object name "VipIco" selects the
		// VIP branch.
		UIEventListener.Get(vipIco.gameObject).onClick = OnButtonClick;

		objOilMsg = objTop.transform.Find("objOil/oilbjK").gameObject;
		objN2Msg = objTop.transform.Find("objN2/N2bjK").gameObject;
		// Both info boxes start hidden. Clicking icoOil or icoN2 toggles them, and clicking a box
		// closes it.
		objOilMsg.SetActive(false);
		objN2Msg.SetActive(false);

		InitChangeLabel();

		SetHead();
	}

	public void InitChangeLabel()
	{
		labGoldChange.enabled = false;
		labSilverChange.enabled = false;
		labExpChange.enabled = false;
		labOilChange.enabled = false;
		labNo2Change.enabled = false;
	}

	/// <summary>
	/// The VIP recharge and gift listeners follow the component's enabled state: they are attached
	/// on every enable and removed on every disable.
	/// </summary>
	void OnEnable()
	{
		AddListener();
	}

	void OnDisable()
	{
		RemoveListener();
	}

	/// <summary>
	/// On showing, this refreshes the top bar from stored player data, restores the full layout and
	/// updates the chat and mail badges. Hiding does nothing beyond the base class.
	/// </summary>
	public override void Show(bool bshow)
	{
		base.Show(bshow);
		if (bshow)
		{
			SetTopvalue();
			ShowType(1);
			SetMsgNum();
			SetMailState(CRMailManager.instance.mailUnread);
		}
	}

	public override void showGuide()
	{
		// The guide runs only while the main-task check for 100007 passes and car 1000028 is not
		// owned. guideCtrolName then limits OnButtonClick to "btnChoose".
		isGuide = CRTaskManager.instance.checkGuideByMainTask(100007) && !CRCarManager.instance.hasCar(1000028);
		if (isGuide)
		{
			isGuide = true;
			UI_Guide2.instance.setUIGuide(mTrans, new Vector3(208,-264, 0));
			guideCtrolName = "btnChoose";
		}
	}

	/// <summary>
	/// Recomputes all three red dots. ShowType(1) calls it, so returning to the full layout
	/// refreshes them.
	/// </summary>
	public void CheckMsg()
	{
		CheckTask();
		CheckActivity();
		CheckAchieve();
	}

	public void CheckAchieve()
	{
		bool isShow = false;
		// Lights the achievement dot if any reward stage equals 1. An empty dictionary leaves the
		// dot hidden.
		var dicAchi = CRAchiveManager.AchiveReward;
		foreach (var stage in dicAchi.Values)
		{
			if ((int)stage == 1)
			{
				isShow = true;
				break;
			}
		}
		if (isShow)
		{
			icoAchieve.gameObject.SetActive(true);
		}
		else
		{
			icoAchieve.gameObject.SetActive(false);
		}
	}

	public void CheckTask()
	{
		ischeckTask = false;
		// Scans every task without stopping early. Any single task with State 2 lights the dot,
		// and having no tasks leaves it off.
		foreach (uint key in CRTaskManager.allTask.Keys)
		{
			if (CRTaskManager.allTask[key].State == 2)
			{
				ischeckTask = true;
			}
		}
		if (ischeckTask)
		{
			icoTaskPoint.enabled = true;
		}
		else
		{
			icoTaskPoint.enabled = false;
		}
	}

	public void CheckActivity()
	{
		ischeckActivity = false;
		foreach (uint key in CRActivityManager.NowActStages.Keys)
		{
			if (CRActivityManager.NowActStages[key].State == 2)
			{
				ischeckActivity = true;
			}
		}

		if (ischeckActivity)
		{
			icoActPoint.enabled = true;
		}
		else
		{
			icoActPoint.enabled = false;
		}
	}

	/// <summary>
	/// For callers that already know a task is ready: sets the flag and the dot without scanning.
	/// </summary>
	public void SetTaskPoint()
	{
		ischeckTask = true;
		icoTaskPoint.enabled = true;
	}

	public void SetActPoint()
	{
		ischeckActivity = true;
		icoActPoint.enabled = true;
	}

	public void SetArrow(bool isL)
	{
		if (isL)
		{
			ArrowTLight.enabled = true;
			ArrowT.enabled = false;
		}
		else
		{
			ArrowTLight.enabled = false;
			ArrowT.enabled = true;
		}
	}

	bool isTaskArrow;
	bool isActArrow;
	/// <summary>
	/// Runs every frame from Update. The arrow lights when a ready task exists and the scroll
	/// offset y is below 160, or when a ready activity exists and y is below 60. For example, y =
	/// 100 lights it for a task but not for an activity alone. Each arrow flag keeps its last value
	/// while its check flag is false.
	/// </summary>
	void checkUpdate()
	{
		if (this.isShow() && ischeckTask)
		{
			float y = pnlMove.clipOffset.y;
			if (y < 160)
			{
				isTaskArrow = true;
			}
			else
			{
				isTaskArrow = false;
			}
		}
		if (this.isShow() && ischeckActivity)
		{
			float y = pnlMove.clipOffset.y;
			if (y < 60)
			{
				isActArrow = true;
			}
			else
			{
				isActArrow = false;
			}
		}

		if (isTaskArrow || isActArrow)
		{
			SetArrow(true);
		}
		else
		{
			SetArrow(false);
		}
	}

	/// <summary>
	/// Zero unread chat messages hides the badge; otherwise the count is written as text.
	/// </summary>
	public void SetMsgNum()
	{
		if (CRChatManager.mainMsgNum == 0)
		{
			objNum.SetActive(false);
		}
		else
		{
			objNum.SetActive(true);
			labMsgNum.text = CRChatManager.mainMsgNum + string.Empty;
		}
	}

	/// <summary>
	/// 隐藏钻石变化
	/// </summary>
	public void HideGoldChange()
	{
		labGoldChange.enabled = false;
	}

	/// <summary>
	/// 隐藏金币变化
	/// </summary>
	public void HideSilverChange()
	{
		labSilverChange.enabled = false;
	}

	/// <summary>
	/// 隐藏经验变化
	/// </summary>
	public void HideExpChange()
	{
		labExpChange.enabled = false;
	}

	/// <summary>
	/// 隐藏油量变化
	/// </summary>
	public void HideOilChange()
	{
		labOilChange.enabled = false;
	}

	/// <summary>
	/// 隐藏氮气变化
	/// </summary>
	public void HideNo2Change()
	{
		labNo2Change.enabled = false;
	}

	/// <summary>
	/// 显示金额变化
	/// </summary>
	/// <param name="type">1.钻石  2.金币  3.经验  4.油  5. Hitro</param>
	/// <param name="value">变化值</param>
	public void ChangeValue(int type, int value)
	{
		// Each type picks one delta label. Positive values show green with a "+" prefix (50
		// becomes "+50"). Negative values show red with their own minus sign (-30 becomes "-30").
		// Zero writes a red "0" but leaves the label hidden and schedules no hide.
		if (type == 1)  //钻石
		{
			if (value > 0)
			{
				labGoldChange.color = Color.green;
				labGoldChange.text = "+" + value;
			}
			else
			{
				labGoldChange.color = Color.red;
				labGoldChange.text = value + string.Empty;
			}
			if (value != 0)
			{
				labGoldChange.enabled = true;
				// Invoke finds the method by its name string, so renaming HideGoldChange without
				// updating this string stops the label from hiding.
				this.Invoke("HideGoldChange", 2);
			}
		}
		else if (type == 2) //金币
		{
			if (value > 0)
			{
				labSilverChange.color = Color.green;
				labSilverChange.text = "+" + value;
			}
			else
			{
				labSilverChange.color = Color.red;
				labSilverChange.text = value + string.Empty;
			}
			if (value != 0)
			{
				labSilverChange.enabled = true;
				this.Invoke("HideSilverChange", 2);
			}
		}
		else if (type == 3) //经验
		{
			if (value > 0)
			{
				labExpChange.color = Color.green;
				labExpChange.text = "+" + value;
			}
			else
			{
				labExpChange.color = Color.red;
				labExpChange.text = value + string.Empty;
			}
			if (value != 0)
			{
				labExpChange.enabled = true;
				this.Invoke("HideExpChange", 2);
			}
		}
		else if (type == 4) //油
		{
			if (value > 0)
			{
				labOilChange.color = Color.green;
				labOilChange.text = "+" + value;
			}
			else
			{
				labOilChange.color = Color.red;
				labOilChange.text = value + string.Empty;
			}
			if (value != 0)
			{
				labOilChange.enabled = true;
				this.Invoke("HideOilChange", 2);
			}
		}
		else if (type == 5) //Hitro
		{
			if (value > 0)
			{
				labNo2Change.color = Color.green;
				labNo2Change.text = "+" + value;
			}
			else
			{
				labNo2Change.color = Color.red;
				labNo2Change.text = value + string.Empty;
			}
			if (value != 0)
			{
				labNo2Change.enabled = true;
				this.Invoke("HideNo2Change", 2);
			}
		}
	}

	/// <summary>
	/// 按类型隐藏与显示主UI界面
	/// </summary>
	/// <param name="type">1.全显示 2.不显示右下角界面</param>
	public void ShowType(int type)
	{
		// Type 1 is the full garage layout: it shows every area, refreshes the bottom car info
		// from Curcar, sets the title to word 6 and re-checks the red dots. Type 2 keeps only the
		// top bar and swaps the avatar for the return button while a sub-window is open. Any other
		// value changes nothing.
		if (type == 1)
		{
			objTop.SetActive(true);
			objRight.SetActive(true);
			objBottom.SetActive(true);
			SetBottomvalue(CRPlayerManager.mPlayerData.Curcar);
			objHead.SetActive(true);
			objReturn.SetActive(false);
			ChangeTitle(6);

			CheckMsg();
		}
		else if (type == 2)
		{
			objTop.SetActive(true);
			objRight.SetActive(false);
			objBottom.SetActive(false);
			objHead.SetActive(false);
			objReturn.SetActive(true);
		}
	}

	public void SetHead()
	{
		// The VIP sprite name is built from the level, so Vip 3 gives "VIP_3". RefreshVip repeats
		// this when a recharge event arrives.
		vipIco.spriteName = "VIP_" + CRPlayerManager.mPlayerData.Vip;
		labName.text = CRPlayerManager.mPlayerData.Nickname;
		string headName = string.Empty;
		// Gender 1 selects the male head prefix and every other value the female one. Figureurl is
		// appended as the sprite suffix.
		if (CRPlayerManager.mPlayerData.Gender == 1)
		{
			headName = "man_tou_" + CRPlayerManager.mPlayerData.Figureurl;
		}
		else
		{
			headName = "woman_tou_" + CRPlayerManager.mPlayerData.Figureurl;
		}
		CRUIManager.instance.setSpriteIco(icoHead, "Atlas_Head", headName);
	}

	void Update()
	{
		checkUpdate();

		// Gold count-up: t1 adds up frame time, and while it is under one second the label shows
		// the baseline plus speed times elapsed time. Going from 200 to 500, the speed is 300, so
		// at t1 = 0.5 the label reads 350. Once t1 reaches 1, the exact target is written and
		// becomes the new baseline.
		if (isGoldChange)
		{
			t1 += Time.deltaTime;
			if (t1 < 1)
			{
				int showangle = (int)(nGoldValue + addGoldSpeed * t1);
				// The "###,###" format gives an empty string for zero, so zero is written
				// explicitly.
				if (showangle == 0)
				{
					labGold.text = "0";
				}
				else
				{
					labGold.text = showangle.ToString("###,###");
				}
			}
			else
			{
				isGoldChange = false;
				t1 = 0;     //时间归零
				if (cGoldValue == 0)
				{
					labGold.text = "0";
				}
				else
				{
					labGold.text = cGoldValue.ToString("###,###");
				}
				nGoldValue = cGoldValue;
			}
		}

		if (isSilverChange)
		{
			t2 += Time.deltaTime;
			if (t2 < 1)
			{
				int showangle = (int)(nSilverValue + addSilverSpeed * t2);
				if (showangle == 0)
				{
					labSilver.text = "0";
				}
				else
				{
					labSilver.text = showangle.ToString("###,###");
				}
			}
			else
			{
				isSilverChange = false;
				t2 = 0;     //时间归零
				if (cSilverValue == 0)
				{
					labSilver.text = "0";
				}
				else
				{
					labSilver.text = cSilverValue.ToString("###,###");
				}
				nSilverValue = cSilverValue;
			}
		}
	}

	/// <summary>
	/// Count-up state for each currency. n* is the value shown and used as the baseline, c* is the
	/// target, add*Speed is the difference per second, and t1/t2 hold the elapsed animation time.
	/// </summary>
	bool isGoldChange = false;
	uint nGoldValue = 0;
	uint cGoldValue = 0;
	float addGoldSpeed;

	bool isSilverChange = false;
	uint nSilverValue = 0;
	uint cSilverValue = 0;
	float addSilverSpeed;

	float t1;
	float t2;

	/// <summary>
	/// Last level and experience shown. ExpChange uses them to work out the amount gained,
	/// including across a level-up.
	/// </summary>
	uint nLv = 1;
	uint nExpValue = 0;

	uint nOilValue = 0;
	uint nNo2Value = 0;
	/// <summary>
	/// An unchanged amount is written directly. Otherwise the handler records the target, sets the
	/// per-second speed to the full difference, flashes the delta and starts Update's count-up.
	/// nGoldValue only moves to the target when that animation finishes.
	/// </summary>
	void MoneyChange(Msg.MsgMoneyChange playerData)
	{
		if (nGoldValue == playerData.Gold)
		{
			if (playerData.Gold == 0)
			{
				labGold.text = playerData.Gold + string.Empty;
			}
			else
			{
				labGold.text = playerData.Gold.ToString("###,###");
			}
			nGoldValue = playerData.Gold;
		}
		else
		{
			cGoldValue = playerData.Gold;
			// The uint difference is cast to int, so in unchecked arithmetic a drop wraps back to
			// a negative number. Going from 500 to 200 gives -300, and the count runs downward.
			addGoldSpeed = (int)(cGoldValue - nGoldValue) / 1;
			int addchange = (int)(cGoldValue - nGoldValue);
			ChangeValue(1, addchange);
			isGoldChange = true;
		}

		if (nSilverValue == playerData.Silver)
		{
			if (playerData.Silver == 0)
			{
				labSilver.text = playerData.Silver + string.Empty;
			}
			else
			{
				labSilver.text = playerData.Silver.ToString("###,###");
			}
			nSilverValue = playerData.Silver;
		}
		else
		{
			cSilverValue = playerData.Silver;
			addSilverSpeed = (int)(cSilverValue - nSilverValue) / 1;
			int addchange = (int)(cSilverValue - nSilverValue);
			ChangeValue(2, addchange);
			isSilverChange = true;
		}
	}

	/// <summary>
	/// Flashes the oil delta on a change, then sets the bar to value / MAX_OIL and the label to
	/// "value/max". With 30 out of a maximum of 60, the bar is half full and the label reads
	/// "30/60".
	/// </summary>
	void OilChange(ModifyOil playerData)
	{
		if (nOilValue != playerData.Value)
		{
			int addchange = (int)(playerData.Value - nOilValue);
			ChangeValue(4, addchange);
		}
		sldOil.value = (float)playerData.Value / CRPlayerManager.MAX_OIL;
		labOil.text = playerData.Value.ToString() + "/" + CRPlayerManager.MAX_OIL;
		nOilValue = playerData.Value;
	}

	void No2Change(MsgModifyNo2 playerData)
	{
		if (nNo2Value != playerData.Value)
		{
			int addchange = (int)(playerData.Value - nNo2Value);
			ChangeValue(5, addchange);
		}
		labN20.text = playerData.Value.ToString();
		nNo2Value = playerData.Value;
	}

	void ExpChange(MsgModifyExp playerData)
	{
		// Within one level, the gain is the experience difference. Across a level-up, the old
		// level's requirement from cfg_Exp is added. Example: level 5 with 80 exp and a
		// requirement of 100, then level 6 with 30 exp, gives 100 + 30 − 80 = 50. A level missing
		// from cfg_Exp counts as 0.
		if (nLv != playerData.Lv || nExpValue != playerData.Exp)
		{
			int addchange = 0;
			if (nLv == playerData.Lv)
			{
				addchange = (int)(playerData.Exp - nExpValue);
			}
			else
			{
				int nCircle = 0;
				if (CRConfigManager.cfg_Exp.ContainsKey(nLv))
				{
					nCircle = (int)CRConfigManager.cfg_Exp[nLv];
				}
				addchange = nCircle + (int)playerData.Exp - (int)nExpValue;
			}
			ChangeValue(3, addchange);
		}

		uint curlv = playerData.Lv;
		labPlayerlv.text = curlv + string.Empty;
		// This lookup has no ContainsKey check, unlike the one above, so the current level must
		// exist in cfg_Exp.
		int nUpexp = (int)CRConfigManager.cfg_Exp[curlv];
		sldPlayerexp.value = (float)playerData.Exp / nUpexp;
		labExp.text = playerData.Exp + "/" + nUpexp;
		nExpValue = playerData.Exp;
		nLv = playerData.Lv;
	}

	/// <summary>
	/// Shows the VIP shine when IsGet is 1 and hides it otherwise. The "VipGet" message also calls
	/// this.
	/// </summary>
	public void vipGiftGet()
	{
		if (CRPlayerManager.mPlayerExtern.IsGet == 1)
		{
			icoVipAnimation.enabled = true;
		}
		else
		{
			icoVipAnimation.enabled = false;
		}
	}

	/// <summary>
	/// Wraps stored player data in the same message types the live handlers receive, so the first
	/// refresh and later pushes share one display path. The baselines start at 0, so the first show
	/// counts gold and silver up from zero and flashes deltas measured from those starting values.
	/// </summary>
	public void SetTopvalue()
	{
		Msg.PlayerData playerData = CRPlayerManager.mPlayerData;
		vipGiftGet();
		MsgMoneyChange money = new MsgMoneyChange();
		money.Gold = playerData.Gold;
		money.Silver = playerData.Silver;
		MoneyChange(money);

		ModifyOil playeroil = new ModifyOil();
		playeroil.Value = playerData.Oil;
		OilChange(playeroil);

		MsgModifyNo2 playerno = new MsgModifyNo2();
		playerno.Value = playerData.Nitrogen;
		No2Change(playerno);

		MsgModifyExp playerexp = new MsgModifyExp();
		playerexp.Exp = playerData.Exp;
		playerexp.Lv = playerData.Lv;
		ExpChange(playerexp);
	}



	/// <summary>
	/// A carID of 0 means no current car and clears the three labels. Otherwise the name, "T" plus
	/// the tier, and word 193 followed by fuel use all come from cfg_Cars, which must contain the
	/// id.
	/// </summary>
	public void SetBottomvalue(uint carID)
	{
		if (carID != 0)
		{
			labCarName.text = CRConfigManager.cfg_Cars[carID].car_name;
			labTier.text = "T" + CRConfigManager.cfg_Cars[carID].car_tier;
			labUseOil.text = CRConfigManager.mWords[193] + CRConfigManager.cfg_Cars[carID].car_fuel;
		}
		else
		{
			labCarName.text = string.Empty;
			labTier.text = string.Empty;
			labUseOil.text = string.Empty;
		}
	}


	public void ChangeTitle(int wordNum)
	{
		string titName = CRConfigManager.mWords[wordNum];
		SetTitle(titName);
	}

	public void SetTitle(string titName)
	{
		labTypeName.text = titName;
	}

	/// <summary>
	/// Shared click handler that dispatches on the clicked object's name after the base click
	/// handling. While a guide is active, every name except guideCtrolName is ignored.
	/// </summary>
	public void OnButtonClick(GameObject go)
	{
		OnBtnClick(go);
		string objName = go.name;
		if (isGuide && guideCtrolName != objName)
		{
			return;
		}
		//此处请组员遵从最基础最底层的原则 保证不会复杂的调用关系耦合在一起
		if (objName == "objHead")
		{
			CRUIManager.instance.ShowMainUI();
		}
		else if (objName == "btnEvent1")                  //任务
		{
			CRUIManager.instance.Show2DUI("UI_carTask", true);
			ShowType(2);
		}
		else if (objName == "btnEvent2")                  //活动
		{
			// Activities open only once RaceMap exceeds 101053; otherwise notice 252 is shown.
			if (CRPlayerManager.mPlayerData.RaceMap > 101053)
			{
				CRUIManager.instance.Show2DUI("UI_carActivity", true);
				ShowType(2);
			}
			else
			{
				UI_Notice.instance.ShowMsg(252);
			}

		}
		else if (objName == "btnEvent3")                  //活跃
		{
			CRUIManager.instance.Show2DUI("UI_carLiveness", true);
			ShowType(2);
		}
		else if (objName == "btnEvent4")                  //礼物
		{
			CRUIManager.instance.Show2DUI("UI_ItemShop", true);
			ShowType(2);
		}
		else if (objName == "btnEvent5")                  //成就
		{
			CRUIManager.instance.Show2DUI("UI_carAchieve", true);
			ShowType(2);
		}
		else if (objName == "btnEvent6")                  //排行
		{
			CRUIManager.instance.Show2DUI("UI_MainRank", true);
			ShowType(2);
		}
		else if (objName == "btnEvent7")                  //朋友
		{
			// If the friend list has not been fetched yet, this click only sends the request and
			// does not open the window.
			if (!CRFriendManager.isGetFriend)
			{
				NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(MsgId.ID_MsgFriendList);
			}
			else
			{
				CRUIManager.instance.Show2DUI("UI_carFriends", true);
				ShowType(2);
			}
		}
		else if (objName == "btnEvent8")                  //技能
		{
			CRUIManager.instance.Show2DUI("UI_carSkill", true);
			ShowType(2);
		}
		else if (objName == "btnEvent9")                  //设置
		{
			CRUIManager.instance.Show2DUI("UI_carSetting", true);
			ShowType(2);
		}
		else if (objName == "btnChoose")                  //选车
		{
			CRUIManager.instance.Show2DUI("UI_carShop", true);
			CRSceneGarage.instance.changeState(SceneState.SS_ShowNewCar);
			ShowType(2);
		}
		else if (objName == "btnPark")                  //停车场
		{
			UI_Notice.instance.ShowMsg(192);
		}
		else if (objName == "btnBag")                  //背包
		{
			CRUIManager.instance.Show2DUI("UI_ItemBag", true);
			ShowType(2);
		}
		else if (objName == "btnGame")                    //比赛
		{
			// Racing needs at least one owned car. The map window opens without switching to
			// ShowType(2).
			if (CRCarManager.ownCars.Count == 0)
			{
				UI_Notice.instance.ShowMsg(222);
				return;
			}
			CRUIManager.instance.Show2DUI("UI_newCarMap", true);
			
			CRRaceManager.instance.LoadMapClears();
			
		}
		else if (objName == "btnRefit")                //改装
		{
			if (CRPlayerManager.mPlayerData.Curcar == 0)
			{
				UI_Notice.instance.ShowMsg(222);
				return;
			}
			CRUIManager.instance.Show2DUI("UI_carMake", true);
		}
		else if (objName == "btnTalk")                //聊天
		{
			CRUIManager.instance.Show2DUI("UI_carChat", true);
			ShowType(2);
		}
		else if (objName == "btnMail")                //邮件
		{
			CRUIManager.instance.Show2DUI("UI_carMail", true);
			CRMailManager.instance.ShowUI();
			ShowType(2);
		}
		else if (objName == "btnReturn")                  //返回(车)
		{
			// Broadcasts only when some listener has registered "mainReturn", such as UI_carMake
			// while it is enabled.
			if (Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.Broadcast("mainReturn");
			}
		}
		else if (objName == "btnPay")                      //充值
		{
			if (CRPlayerManager.mPlayerData.Curcar == 0)
			{
				return;
			}
			CRUIManager.instance.Show2DUI("UI_carRecharge", true);
		}
		else if (objName == "VipIco")
		{
			CRUIManager.instance.Show2DUI("UI_carVIP", true);
		}
		else if (objName == "btnAddOil")                  //加油
		{
			CRUIManager.instance.Show2DUI("UI_carOil", true);
			ShowType(2);
		}
		else if (objName == "icoOil")
		{
			// Clicking the icon toggles its info box.
			if (objOilMsg.activeInHierarchy)
			{
				objOilMsg.SetActive(false);
			}
			else
			{
				objOilMsg.SetActive(true);
			}
		}
		else if (objName == "icoN2")
		{
			if (objN2Msg.activeInHierarchy)
			{
				objN2Msg.SetActive(false);
			}
			else
			{
				objN2Msg.SetActive(true);
			}
		}
		else if (objName == "oilbjK")
		{
			objOilMsg.SetActive(false);
		}
		else if (objName == "N2bjK")
		{
			objN2Msg.SetActive(false);
		}
	}

	/// <summary>
	/// 设置邮件状态
	/// </summary>
	/// <param name="num"></param>
	public void SetMailState(int num)
	{
		// Zero unread mails hides both the red mark and the count; otherwise both are shown with
		// the number.
		if(num == 0)
		{
			mailNew.gameObject.SetActive(false);
			mailRed.gameObject.SetActive(false);
		}
		else
		{
			mailNew.gameObject.SetActive(true);
			mailRed.gameObject.SetActive(true);
			mailNew.text = num.ToString();
		}
	}

	private void AddListener()
	{
		Messenger.AddListener("VipRecharge", RefreshVip);
		Messenger.AddListener("VipGet", vipGiftGet);
	}

	/// <summary>
	/// Each removal is guarded by a key check on the event table.
	/// </summary>
	private void RemoveListener()
	{
		if (Messenger.eventTable.ContainsKey("VipRecharge"))
		{
			Messenger.RemoveListener("VipRecharge", RefreshVip);
		}
		if (Messenger.eventTable.ContainsKey("VipGet"))
		{
			Messenger.RemoveListener("VipGet", vipGiftGet);
		}
	}

	public void RefreshVip()
	{
		vipIco.spriteName = "VIP_" + CRPlayerManager.mPlayerData.Vip;
	}
}
