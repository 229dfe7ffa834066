/*
 * Drops a notice from y = 400 to y = 0 over two seconds and fills it from CRPlayerManager.mMsgTip.
 * It hides two seconds after landing, or when btnOk is pressed.
 */
using UnityEngine;

public class UI_GainMoney : CRBaseUI {

	public static UI_GainMoney instance;
	private UISprite icoTit;
	private UILabel labInfo;
	private UILabel labMoney;

	private float poseY;
	private bool isMove;
	private float mSpeed;
	private float mTime = 2f;
	private float possY = 400f;

	public override void OnStart ()
	{
		instance = this;

		icoTit = transform.Find("icoTit").GetComponent<UISprite>();
		labInfo = transform.Find("labInfo").GetComponent<UILabel>();
		labMoney = transform.Find("labMoney").GetComponent<UILabel>();
	}

	/// <summary>
	/// Calling Show(false) through this override does nothing, so hiding goes through base.Show
	/// directly, as WaitTime and OnButtonClick do.
	/// </summary>
	public override void Show(bool bshow){
		if(bshow){
			base.Show(bshow);
			InitPos();
			SetValue();
		}
	}

	public void InitPos(){
		possY = 400f;
		transform.localPosition = new Vector3(transform.localPosition.x,possY,1.5f);
		mTime = 2f;
		// Speed is 200 units per second. Update recomputes y as remaining time times speed, so 0.5
		// s in gives 1.5 × 200 = 300.
		mSpeed = possY/mTime;
		isMove = true;
	}

	void Update(){
		if(isMove){
			mTime -= Time.deltaTime;
			possY = mTime * mSpeed;
			transform.localPosition = new Vector3(transform.localPosition.x,possY,1.5f);
			// y can end slightly below zero, because the last frame's deltaTime may overshoot the
			// remaining time.
			if(possY<=0){
				isMove = false;
				if(isShow()){
					Invoke("WaitTime",2f);
				}
			}
		}
	}

	public void WaitTime(){
		base.Show(false);
	}

	public void SetValue(){
		// Tip values other than 1 and 2 leave the icon and labels as they were at the previous
		// showing.
		if(CRPlayerManager.mMsgTip.Tip == 1){
			icoTit.spriteName = "gainMoney1";
			labInfo.text = CRConfigManager.mWords[95];
			labMoney.text = CRPlayerManager.mMsgTip.Value;
		}else if(CRPlayerManager.mMsgTip.Tip == 2){
			icoTit.spriteName = "gainMoney2";
			labInfo.text = CRConfigManager.mWords[96];
			labMoney.text = CRPlayerManager.mMsgTip.Value;
		}
	}


	public void OnButtonClick(GameObject go){
		string objName = go.name;
		if(objName == "btnOk"){
			base.Show(false);
		}
	}
}
