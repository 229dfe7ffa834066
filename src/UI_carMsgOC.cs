/*
 * OK/cancel confirmation with an optional quantity stepper. ShowMsg stores the text and handler
 * and, for items whose config type is 100003 or 100004, shows the stepper set to the count the
 * player owns. Pressing Prev or Next steps by one. Holding keeps stepping in Update by two,
 * clamped to the range 1 to maxNum. OK calls the handler with 1 and the current quantity, while
 * close and cancel only hide.
 */
using UnityEngine;

public class UI_carMsgOC : CRBaseUI
{
	public delegate void OkCancleResultHandler(uint result, int num);

	public static UI_carMsgOC instance;

	private UILabel labMsg;

	private UI_carMsgOC.OkCancleResultHandler mHandler;

	private GameObject objNum;

	private UILabel labNum;

	private int nowNum;

	private bool isPrev;

	private bool isNext;

	private float pressTime;

	/// <summary>
	/// Upper bound for the stepper, which SetNum replaces with the owned count.
	/// </summary>
	private int maxNum = 100;

	public override void OnStart()
	{
		this.labMsg = base.transform.Find("Msg/labMsg").GetComponent<UILabel>();
		this.objNum = base.transform.Find("objNum").gameObject;
		this.labNum = base.transform.Find("objNum/labNum").GetComponent<UILabel>();
		UI_carMsgOC.instance = this;
		this.Show(false);
	}

	public void ShowMsg(UI_carMsgOC.OkCancleResultHandler handler, string msg, uint itemID)
	{
		this.labMsg.text = msg;
		this.mHandler = handler;
		if (CRConfigManager.cfg_item[itemID].type == 100003u || CRConfigManager.cfg_item[itemID].type == 100004u)
		{
			NGUITools.SetActive(this.objNum, true);
			this.SetNum(itemID);
		}
		else
		{
			NGUITools.SetActive(this.objNum, false);
			// Without the stepper, OK reports a quantity of 1.
			this.nowNum = 1;
		}
		this.Show(true);
	}

	public void SetNum(uint itemID)
	{
		this.maxNum = (int)CRPlayerManager.mItems[itemID].Number;
		// The stepper starts at the maximum, so owning 7 shows 7.
		this.nowNum = this.maxNum;
		this.labNum.text = this.nowNum + string.Empty;
	}

	public void OnMouseDown(GameObject go)
	{
		string name = go.name;
		if (name == "btnPrev")
		{
			if (this.nowNum > 1)
			{
				this.nowNum--;
				this.labNum.text = this.nowNum + string.Empty;
				this.isPrev = true;
				// Arms hold-repeat: Update waits 0.5 s before it starts stepping.
				this.pressTime = 0.5f;
			}
		}
		else if (name == "btnNext")
		{
			if (this.nowNum < this.maxNum)
			{
				this.nowNum++;
				this.labNum.text = this.nowNum + string.Empty;
				this.isNext = true;
				this.pressTime = 0.5f;
			}
		}
	}

	public void OnMouseUp(GameObject go)
	{
		string name = go.name;
		if (name == "btnPrev")
		{
			this.pressTime = 0.5f;
			this.isPrev = false;
		}
		else if (name == "btnNext")
		{
			this.pressTime = 0.5f;
			this.isNext = false;
		}
	}

	public void OnButtonClick(GameObject go)
	{
		if (go.name == "btnOk")
		{
			// Result 1 marks OK, and no other button calls the handler.
			this.mHandler(1u, this.nowNum);
			this.Show(false);
		}
		else if (go.name == "btnClose")
		{
			this.Show(false);
		}
		else if (go.name == "btnCancel")
		{
			this.Show(false);
		}
		else if (go.name == "btnPrev")
		{
			this.isPrev = false;
		}
		else if (go.name == "btnNext")
		{
			this.isNext = false;
		}
	}

	private void Update()
	{
		if (base.isShow())
		{
			if (this.isPrev)
			{
				// Releasing the mouse button anywhere stops the repeat.
				if (!Input.GetMouseButton(0))
				{
					this.isPrev = false;
					return;
				}
				this.pressTime -= Time.deltaTime;
				if (this.pressTime < 0f)
				{
					if (this.nowNum > 1)
					{
						// The repeat steps by two and then clamps, so 2 goes to 0 and then to 1.
						this.nowNum -= 2;
						this.nowNum = ((this.nowNum <= 1) ? 1 : this.nowNum);
						this.labNum.text = this.nowNum + string.Empty;
						// After the first repeat, further steps come every 0.1 s.
						this.pressTime = 0.1f;
					}
					else
					{
						this.isPrev = false;
					}
				}
			}
			if (this.isNext)
			{
				if (!Input.GetMouseButton(0))
				{
					this.isNext = false;
					return;
				}
				this.pressTime -= Time.deltaTime;
				if (this.pressTime < 0f)
				{
					if (this.nowNum < this.maxNum)
					{
						this.nowNum += 2;
						// With a maximum of 10, a value of 9 goes to 11 and is clamped to 10.
						this.nowNum = ((this.nowNum >= this.maxNum) ? this.maxNum : this.nowNum);
						this.labNum.text = this.nowNum + string.Empty;
						this.pressTime = 0.1f;
					}
					else
					{
						this.isNext = false;
					}
				}
			}
		}
	}
}
