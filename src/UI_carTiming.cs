/*
 * Drives the tuning panel for CRCarManager.currCarInfo. For four stats it shows two sliders, base
 * and extra labels, configured caps, saved values and the pending change from the last tuning
 * roll. Show(true) reads the VIP free-tuning cap; SetBase then fills the caps and prices through
 * SetMoney, and SetInit fills saved values and pending changes before calling SetValue for the
 * sliders. The normal and senior buttons check caps and currency, send a tuning request and reveal
 * the save button, which sends the save request. CarAdjustChange and the "TimNumChange" message
 * redraw the panel when data changes.
 */
using UnityEngine;

public class UI_carTiming : CRBaseUI {

	//计时器系统
	public static UI_carTiming instance = null;

	//进度条
	private UISlider sldSudu;
	private UISlider sldJiasu;
	private UISlider sldZhuadili;
	private UISlider sldKongzhi;

	//进度条
	private UISlider sldSudu_;
	private UISlider sldJiasu_;
	private UISlider sldZhuadili_;
	private UISlider sldKongzhi_;

	//原始等级
	private UILabel labSuduBase;
	private UILabel labJiasuBase;
	private UILabel labZhuadiliBase;
	private UILabel labKongzhiBase;

	//额外等级
	private UILabel labSuduPlus;
	private UILabel labJiasuPlus;
	private UILabel labZhuadiliPlus;
	private UILabel labKongzhiPlus;

	//最大等级
	private UILabel labJisuMax;
	private UILabel labJiasuMax;
	private UILabel labZhuadiliMax;
	private UILabel labKongzhiMax;

	//当前
	private UILabel labJisu;
	private UILabel labJisu2;
	private UILabel labJiasu;
	private UILabel labJiasu2;
	private UILabel labZhuadili;
	private UILabel labZhuadili2;
	private UILabel labKongzhi;
	private UILabel labKongzhi2;

	//需要的钱
	private UILabel labMoney1;
	private UILabel labMoney2;

	//高级计时类型
	private int moneyType = 1;

	//高级计时选择
	private UIToggle toggle1;
	private UIToggle toggle2;

	//最大优化确认按钮
	private UIButton btnOk;

	//保存按钮
	private UIButton btnSave;

	//需要的价钱
	private int useMoney1;
	/// <summary>
	/// The senior tuning price in Gold; it is 0 while free senior tunings remain.
	/// </summary>
	private int useMoney2;

	//是否有优化
	private bool isHaveTim;

	//免费最大次数
	private uint maxFreeNum;

	//免费剩余次数
	private int freeNum;

	public override void OnStart()
	{
		instance = this;
		// Registered once here, so car-adjust changes reported by CRCarManager rerun SetInit.
		CRCarManager.instance.AddCarAdjustHandler (CarAdjustChange);

		//获取进度条
		sldSudu = transform.Find("barObj/bar1/fore").GetComponent<UISlider>();
		sldJiasu = transform.Find("barObj/bar2/fore").GetComponent<UISlider>();
		sldZhuadili = transform.Find("barObj/bar3/fore").GetComponent<UISlider>();
		sldKongzhi = transform.Find("barObj/bar4/fore").GetComponent<UISlider>();

		//获取进度条
		sldSudu_ = transform.Find("barObj/bar1/mild").GetComponent<UISlider>();
		sldJiasu_ = transform.Find("barObj/bar2/mild").GetComponent<UISlider>();
		sldZhuadili_ = transform.Find("barObj/bar3/mild").GetComponent<UISlider>();
		sldKongzhi_ = transform.Find("barObj/bar4/mild").GetComponent<UISlider>();

		//王器的等级
		labSuduBase = transform.Find("barObj/bar1/NumBase").GetComponent<UILabel>();
		labJiasuBase = transform.Find("barObj/bar2/NumBase").GetComponent<UILabel>();
		labZhuadiliBase = transform.Find("barObj/bar3/NumBase").GetComponent<UILabel>();
		labKongzhiBase = transform.Find("barObj/bar4/NumBase").GetComponent<UILabel>();

		//额外等级
		labSuduPlus = transform.Find("barObj/bar1/NumPlus").GetComponent<UILabel>();
		labJiasuPlus = transform.Find("barObj/bar2/NumPlus").GetComponent<UILabel>();
		labZhuadiliPlus = transform.Find("barObj/bar3/NumPlus").GetComponent<UILabel>();
		labKongzhiPlus = transform.Find("barObj/bar4/NumPlus").GetComponent<UILabel>();
	
		//获取优化前的数值
		labJisuMax = transform.Find("objBefore/Label101").GetComponent<UILabel>();
		labJiasuMax = transform.Find("objBefore/Label201").GetComponent<UILabel>();
		labZhuadiliMax = transform.Find("objBefore/Label301").GetComponent<UILabel>();
		labKongzhiMax = transform.Find("objBefore/Label401").GetComponent<UILabel>();

		//获取优化前的数值
		labJisu = transform.Find("objBefore/Label102").GetComponent<UILabel>();
		labJisu2 = transform.Find("objChange/Num1").GetComponent<UILabel>();
		labJiasu = transform.Find("objBefore/Label202").GetComponent<UILabel>();
		labJiasu2 = transform.Find("objChange/Num2").GetComponent<UILabel>();
		labZhuadili = transform.Find("objBefore/Label302").GetComponent<UILabel>();
		labZhuadili2 = transform.Find("objChange/Num3").GetComponent<UILabel>();
		labKongzhi = transform.Find("objBefore/Label402").GetComponent<UILabel>();
		labKongzhi2 = transform.Find("objChange/Num4").GetComponent<UILabel>();

		//需要的金钱
		labMoney1 = transform.Find("btnNormal/Label").GetComponent<UILabel>();
		labMoney2 = transform.Find("btnSenior/Label").GetComponent<UILabel>();


		//保存按钮
		btnSave = transform.Find("btnSave").GetComponent<UIButton>();
		// Stays hidden until a tuning roll has been requested.
		btnSave.gameObject.SetActive(false);
	}

	public override void Show(bool bshow)
	{
		base.Show (bshow);

		if (bshow) 
		{
			uint mLevel = CRPlayerManager.mPlayerData.Vip;
			// Must be set before SetBase, because SetBase calls SetMoney, which prints this value
			// in the free-count label.
			maxFreeNum = (uint)CRConfigManager.vipEffectDic[mLevel][7u];

			SetBase ();
			SetInit();

			// Both listeners are removed again on hide, so these refreshes only reach the open
			// panel.
			Messenger.AddListener ("mainReturn", OnReturn);
			Messenger.AddListener ("TimNumChange", SetMoney);
		} 
		else 
		{
			if(Messenger.eventTable.ContainsKey("mainReturn"))
			{
				Messenger.RemoveListener("mainReturn",OnReturn);
			}

			if(Messenger.eventTable.ContainsKey("TimNumChange"))
			{
				Messenger.RemoveListener("TimNumChange",SetMoney);
			}
		}
	}

	//返回
	private void OnReturn()
	{
		// Removes its own listener before Show(false); the ContainsKey guard in Show then skips
		// the second removal.
		if(Messenger.eventTable.ContainsKey("mainReturn"))
		{
			Messenger.RemoveListener("mainReturn",OnReturn);
		}

		// Hands control back to UI_carMake before hiding this panel.
		UI_carMake.instance.AddOnReturn ();
		UI_carMake.instance.CloseSub ();
		
		this.Show (false);
	}

	//设置基础值
	public void SetBase()
	{
		//当前车辆id
		uint carId = (uint)CRCarManager.currCarInfo.car_id;

		//设置为汽车最大的等级
		int speedMax = (int)CRConfigManager.mCarAdjust [carId].carSpeed;
		int accMax = (int) CRConfigManager.mCarAdjust [carId].carAcc;
		int gripMax = (int) CRConfigManager.mCarAdjust [carId].carGrip;
		int handMax = (int) CRConfigManager.mCarAdjust [carId].carHand;

		// The caps come from mCarAdjust keyed by car id; CheckTiming compares the extra values
		// against these same fields.
		labJisuMax.text = speedMax + ""; 
		labJiasuMax.text = accMax + "";
		labZhuadiliMax.text = gripMax + "";
		labKongzhiMax.text = handMax + ""; 

		SetMoney ();
	}

	public void SetMoney()
	{
		//当前车辆id
		uint carId = (uint)CRCarManager.currCarInfo.car_id;

		//获取优化价钱
		useMoney1 = (int)CRConfigManager.mCarAdjust [carId].carMoney;
		labMoney1.text = useMoney1 + "";

		//获取剩余免费优化次数 ，展示优化次数
		freeNum = (int)CRPlayerManager.mPlayerExtern.AdvancedTiming;
		Debuger.Log ("@@==============>freeNum=" + freeNum);
		// While free advanced tunings remain, useMoney2 is set to 0, so the diamond check in
		// btnSenior passes.
		if(freeNum > 0)
		{
			useMoney2 = 0;
			// Shows configured word 227 with the remaining count over the maximum, for example
			// "(2/5)" when 2 of 5 are left.
			labMoney2.text = CRConfigManager.mWords[227] + "(" + freeNum + "/" + maxFreeNum + ")";
		}
		else
		{
			// Once the free tunings are used up, the senior price is carGold from mCarAdjust.
			useMoney2 = (int)CRConfigManager.mCarAdjust [carId].carGold;
			labMoney2.text = useMoney2 + "";
		}
	}

	public void SetInit()
	{
		//获取当前是数值
		labJisu.text = CRCarManager.currCarInfo.carData.ExtendSave.Jisu + "";
		// The current column comes from ExtendSave, the stored values, and the change column below
		// comes from ExtendNew.
		labJiasu.text = CRCarManager.currCarInfo.carData.ExtendSave.Jiasu + "";
		labZhuadili.text = CRCarManager.currCarInfo.carData.ExtendSave.Zhuadili + "";
		labKongzhi.text = CRCarManager.currCarInfo.carData.ExtendSave.Kongzhi + "";

		// Each pending change is shown with its sign: positive in green with "+" (12 becomes
		// "+12"), negative in red as it is ("-5"), and zero as a black "--". The same pattern
		// repeats for the other three stats.
		int jisu = CRCarManager.currCarInfo.carData.ExtendNew.Jisu;
		if(jisu != 0)
		{
			if(jisu > 0)
			{
				labJisu2.color = Color.green;
				labJisu2.text = "+" + jisu;
			}
			else
			{
				labJisu2.color = Color.red;
				labJisu2.text = jisu + "";
			}
		}
		else
		{
			labJisu2.color = Color.black;
			labJisu2.text = "--";
		}

		int jiasu = CRCarManager.currCarInfo.carData.ExtendNew.Jiasu;
		if(jiasu != 0)
		{
			if(jiasu > 0)
			{
				labJiasu2.color = Color.green;
				labJiasu2.text = "+" + jiasu;
			}
			else
			{
				labJiasu2.color = Color.red;
				labJiasu2.text = jiasu + "";
			}
		}
		else
		{
			labJiasu2.color = Color.black;
			labJiasu2.text = "--";
		}

		int zhuadili = CRCarManager.currCarInfo.carData.ExtendNew.Zhuadili;
		if(zhuadili != 0)
		{
			if(zhuadili > 0)
			{
				labZhuadili2.color = Color.green;
				labZhuadili2.text = "+" + zhuadili;
			}
			else
			{
				labZhuadili2.color = Color.red;
				labZhuadili2.text = zhuadili + "";
			}
		}
		else
		{
			labZhuadili2.color = Color.black;
			labZhuadili2.text = "--";
		}

		int kongzhi = CRCarManager.currCarInfo.carData.ExtendNew.Kongzhi;
		if(kongzhi != 0)
		{
			if(kongzhi > 0)
			{
				labKongzhi2.color = Color.green;
				labKongzhi2.text = "+" + kongzhi;
			}
			else
			{
				labKongzhi2.color = Color.red;
				labKongzhi2.text = kongzhi + "";
			}
		}
		else
		{
			labKongzhi2.color = Color.black;
			labKongzhi2.text = "--";
		}

		// Called last, so both refresh paths through SetInit (Show and CarAdjustChange) also
		// redraw the sliders and base/plus labels.
		SetValue ();
	}

	public void CarAdjustChange()
	{
		// The callback registered in OnStart; it redraws everything except the prices.
		SetInit ();
	}

	//设置进度条
	public void SetValue()
	{
		//当前车辆id
		uint carId = (uint)CRCarManager.currCarInfo.car_id;

		//设置属性
		CRCarManager.CarAttribute carBvalue = CRCarManager.instance.CarAdjust(carId);

		//设置进度条
		sldSudu.value = (int)carBvalue.speed_base / 5000f;
		// Sliders are scaled against 5000, so a value of 2500 fills half the bar. The fore sliders
		// take the base values and the mild sliders take the totals, so the extra amount appears
		// as the span between them.
		sldJiasu.value = (int)carBvalue.accelerate_base / 5000f;
		sldZhuadili.value = (int)carBvalue.grip_base / 5000f;
		sldKongzhi.value = (int)carBvalue.handling_base / 5000f;

		sldSudu_.value = (int)carBvalue.speed / 5000f;
		sldJiasu_.value = (int)carBvalue.accelerate / 5000f;
		sldZhuadili_.value = (int)carBvalue.grip / 5000f;
		sldKongzhi_.value = (int)carBvalue.handling / 5000f;

		//设置等级
		labSuduBase.text = carBvalue.speed_base + "";

		// The extra amount is total minus base. It is printed with "+" only when positive, so 1200
		// over a base of 1000 gives "+200"; otherwise the label is blank.
		if((int)carBvalue.speed - (int)carBvalue.speed_base > 0)
		{
			labSuduPlus.text = "+" + ((int)carBvalue.speed - (int)carBvalue.speed_base);
		}
		else
		{
			labSuduPlus.text = string.Empty;
		}

		labJiasuBase.text = carBvalue.accelerate_base + "";
		if((int)carBvalue.accelerate - (int)carBvalue.accelerate_base > 0)
		{
			labJiasuPlus.text = "+" + ((int)carBvalue.accelerate - (int)carBvalue.accelerate_base);
		}
		else
		{
			labJiasuPlus.text = string.Empty;
		}

		labZhuadiliBase.text = carBvalue.grip_base + "";
		if((int)carBvalue.grip - (int)carBvalue.grip_base > 0)
		{
			labZhuadiliPlus.text = "+" + ((int)carBvalue.grip - (int)carBvalue.grip_base);
		}
		else
		{
			labZhuadiliPlus.text = string.Empty;
		}

		labKongzhiBase.text = carBvalue.handling_base + "";
		if((int)carBvalue.handling - (int)carBvalue.handling_base > 0)
		{
			labKongzhiPlus.text = "+" + ((int)carBvalue.handling - (int)carBvalue.handling_base);
		}
		else
		{
			labKongzhiPlus.text = string.Empty;
		}
	}

	//判断是否已经达到峰值
	public bool CheckTiming()
	{
		// Starts true and becomes false only when all four extra amounts exactly equal their caps.
		// If any stat is below its cap, another roll is allowed.
		bool isCanTim = true;
		
		//当前车辆id
		uint carId = (uint)CRCarManager.currCarInfo.car_id;
		
		//设置为汽车最大的等级
		int speedMax = (int)CRConfigManager.mCarAdjust [carId].carSpeed;
		int accMax = (int) CRConfigManager.mCarAdjust [carId].carAcc;
		int gripMax = (int) CRConfigManager.mCarAdjust [carId].carGrip;
		int handMax = (int) CRConfigManager.mCarAdjust [carId].carHand;
		
		//设置属性
		CRCarManager.CarAttribute carAllvalue = CRCarManager.instance.CarAdjust (carId);
		
		//基础属性
		int speed1 = (int)carAllvalue.speed - (int)carAllvalue.speed_base;
		int accelerate1 = (int)carAllvalue.accelerate - (int)carAllvalue.accelerate_base;
		int grip1 = (int)carAllvalue.grip - (int)carAllvalue.grip_base;
		int handling1 = (int)carAllvalue.handling - (int)carAllvalue.handling_base;

		// For example, caps 100/80/60/40 with extras 100/80/60/39 still allow tuning.
		if(speed1 == speedMax && accelerate1 == accMax && grip1 == gripMax && handling1 == handMax)
		{
			isCanTim = false;
		}
		
		return isCanTim;
	}

	// 点击事件回掉函数
	public void OnButtonClick (GameObject go)
	{
		string goName = go.name;
		
		// Normal tuning is refused when every stat is at its cap or Silver is below useMoney1;
		// otherwise it sends CAREXTEND with mode 1.
		if (goName == "btnNormal") 
		{
			if(!CheckTiming())
			{
				//当前车辆已经达到优化峰值
				UI_Notice.instance.ShowMsg(256);
				return ;
			}

			if(CRPlayerManager.mPlayerData.Silver < useMoney1)
			{
				//银币不足
				UI_Notice.instance.ShowMsg(40);
				return ;
			}

			//当前车辆id
			uint carId = (uint)CRCarManager.currCarInfo.car_id;
			// isHaveTim and the save button are set as soon as the request is sent, without
			// waiting for a reply.
			isHaveTim = true;
			NetworkMgr.m_pSend.SEND_CG_REQ_CAREXTEND(carId,1);

			btnSave.gameObject.SetActive(true);

		}
		else if (goName == "btnSenior") 
		{
			if(!CheckTiming())
			{
				//当前车辆已经达到优化峰值
				UI_Notice.instance.ShowMsg(256);
				return ;
			}
			
			if(CRPlayerManager.mPlayerData.Gold < useMoney2)
			{
				//钻石不足
				UI_Notice.instance.ShowMsg(41);
				return ;
			}

			//当前车辆id
			uint carId = (uint)CRCarManager.currCarInfo.car_id;

			isHaveTim = true;
			// Same flow as btnNormal, but checked against Gold and sent with mode 2.
			NetworkMgr.m_pSend.SEND_CG_REQ_CAREXTEND(carId,2);

			btnSave.gameObject.SetActive(true);
		}
		else if (goName == "btnSave") 
		{
			// SAVE_EXTEND is sent only after a tuning request, and the save button is then hidden
			// until the next roll.
			if(isHaveTim)
			{
				//保存数据
				NetworkMgr.m_pSend.SEND_CG_REQ_SAVE_EXTEND((uint)CRCarManager.currCarInfo.car_id);

				isHaveTim = false;

				btnSave.gameObject.SetActive(false);
			}
			else
			{
				//无数据可保存
				UI_Notice.instance.ShowMsg(212);
			}
		}
	}
}
