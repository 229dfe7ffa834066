/*
 * Hub window for car modification that swaps its bottom menu for one of five sub-panels cached in
 * OnStart. While enabled, it listens for the main HUD's "mainReturn" broadcast and puts UI_carMain
 * into its reduced layout. OnReturn restores the full layout, hides this window and sets the
 * garage scene back to SS_Garage. Opening a sub-panel drops that listener, so the return button no
 * longer closes the hub directly.
 */
using UnityEngine;

public class UI_carMake : CRBaseUI {
	//主改装界面 用于进入各个子界面
	public static UI_carMake instance;

	private UI_carDress carDress;
	private UI_carTiming carTiming;
	private UI_carGrade carGrade;
	private UI_carNum carNum;
	private UI_carStopwatch carWatch = null;

	private GameObject mainBottom;

	public UI_carMake()
	{

	}
	
	public override void OnStart()
	{
		instance = this;
		groupID = 1;
		carDress = base.transform.Find("UI_carDress").GetComponent<UI_carDress>();
		carTiming = base.transform.Find("UI_carTiming").GetComponent<UI_carTiming>();
		carGrade = base.transform.Find("UI_carGrade").GetComponent<UI_carGrade>();
		carNum = base.transform.Find("UI_carNum").GetComponent<UI_carNum>();
		carWatch = base.transform.Find("UI_carStopwatch").GetComponent<UI_carStopwatch>();

		mainBottom = base.transform.Find("mainBottom").gameObject;
	}

	public override void Show(bool bshow)
	{
		base.Show(bshow);
		if (bshow)
		{
			InitStart();
		}
	}

	void OnReturn()
	{
		UI_carMain.instance.ShowType(1);
	
		Show( false);

		CRSceneGarage.instance.changeState(SceneState.SS_Garage);
	}

	void OnEnable()
	{
		AddOnReturn();
	}

	void OnDisable()
	{
		RemoveOnReturn();
	}

	/// <summary>
	/// Resets to the menu, with the bottom bar on and every sub-panel off. It runs on each
	/// Show(true).
	/// </summary>
	public void InitStart()
	{
		mainBottom.SetActive(true);
		carDress.gameObject.SetActive(false);
		carTiming.gameObject.SetActive(false);
		carGrade.gameObject.SetActive(false);
		carNum.gameObject.SetActive(false);
		carWatch.gameObject.SetActive(false);
	}

	public void OnButtonClick(GameObject go)
	{
		OnBtnClick(go);
		string objName = go.name;
		//此处请组员遵从最基础最底层的原则 保证不会复杂的调用关系耦合在一起
		if (objName == "btnupgrade")                 //性能升级
		{
            // Upgrades are blocked with notice 231 when returnLock() returns 0.
            if (CRPlayerManager.instance.returnLock() == 0)
            {
                UI_Notice.instance.ShowMsg(231);
                return;
            }
			if (Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.RemoveListener("mainReturn", OnReturn);
			}
			OpenSub();
			UI_carGrade.instance.Show(true);
			RemoveOnReturn();
		}
		else if (objName == "btnDress")                //车辆涂装
		{
			if (Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.RemoveListener("mainReturn", OnReturn);
			}
			mainBottom.SetActive(false);
			carDress.gameObject.SetActive(true);
			UI_carDress.instance.Show(true);
		}
		else if (objName == "btnTiming")                //更改计时器
		{
			if (Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.RemoveListener("mainReturn", OnReturn);
			}
			mainBottom.SetActive(false);
			carTiming.gameObject.SetActive(true);
			UI_carTiming.instance.Show(true);
		}
		else if (objName == "btnNum") //更改车牌
		{
			if (Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.RemoveListener("mainReturn", OnReturn);
			}
			mainBottom.SetActive(false);
			carNum.gameObject.SetActive(true);
			UI_carNum.instance.Show(true);
		}
		else if (objName == "btnYibiao")
		{
			if (Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.RemoveListener("mainReturn", OnReturn);
			}
			mainBottom.SetActive(false);
			carWatch.gameObject.SetActive(true);
			UI_carStopwatch.instance.Show(true);
		}
	}

	/// <summary>
	/// Depends on UI_carMain.instance already being set by that class's OnStart.
	/// </summary>
	public void AddOnReturn()
	{
		Messenger.AddListener("mainReturn", OnReturn);
		UI_carMain.instance.ShowType(2);
	}

	public void RemoveOnReturn()
	{
		if (Messenger.eventTable.ContainsKey("mainReturn"))
		{
			Messenger.RemoveListener("mainReturn", OnReturn);
		}
	}

	/// <summary>
	/// OpenSub and CloseSub toggle only the grade panel against the bottom menu.
	/// </summary>
	public void OpenSub()
	{
		mainBottom.SetActive(false);
		carGrade.gameObject.SetActive(true);
	}

	public void CloseSub()
	{
		mainBottom.SetActive(true);
		carGrade.gameObject.SetActive(false);
	}
}
