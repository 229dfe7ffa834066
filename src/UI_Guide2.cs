/*
 * Places a pointer over a control inside another UI panel for the current guide step. SetGuide
 * looks up the step, and SetPos finds the named control under the target panel and shows the
 * pointer. Show then reparents this panel next to that control. setUIGuide lets callers point at a
 * given position, and it counts its requests so that matching Show(false) calls hide the pointer
 * only after the last one.
 */
using UnityEngine;

public class UI_Guide2 : CRBaseUI {

	public static UI_Guide2 instance;
	private UILabel labInfo;
	private UISprite iSprite;
	private CRConfigManager.guideInfo oneGinfo = new CRConfigManager.guideInfo();

	private Transform newTransform;
	private Vector3 newPos = new Vector3();
	private int posType = 0;
	private int showCount = 0;

	public override void OnStart ()
	{
		instance = this;
		iSprite = transform.Find("Sprite").GetComponent<UISprite>();
	}

	public override void Show(bool bshow){
		if(bshow){
			if(mCamerra!=null && transform!=null)
				transform.parent = mCamerra.transform;
			NGUITools.SetActive(gameObject, true);
			transform.parent = newTransform.parent;
			if(posType == 0	){
				Vector3 newP = new Vector3();
				// nType 1 puts the arrow sprite unrotated at (-50, 25). Other types mirror it
				// about Y and shift it to (60, 10).
				if(oneGinfo.nType == 1){
					iSprite.transform.localEulerAngles = new Vector3(0f,0f,0f);
					iSprite.transform.localPosition = new Vector3(-50f,25f,0f);
					newP.x = newTransform.localPosition.x;
				}else{
					iSprite.transform.localEulerAngles = new Vector3(0f,180f,0f);
					iSprite.transform.localPosition = new Vector3(60f,10f,0f);
					newP.x = newTransform.localPosition.x;
				}
				newP.y = newTransform.localPosition.y;
				newP.z = transform.localPosition.z;
				transform.localPosition = newP;
				if(CRGuideManger.nowGuideID == 2023){
					Debuger.Log("@@==>CRGuideManger.nowGuideID=>>");
					mTrans.localPosition = new Vector3(50,-50,0);
				}
			}else if(posType == 1){
				// posType 1 is a one-shot value set by setUIGuide. Resetting it to 0 makes the
				// next Show use the target's local position again.
				mTrans.localPosition = newPos;
				posType = 0;
			}
		}else{
			if(showCount>0)
				showCount--;
			// Example: two setUIGuide calls give showCount 2. The first Show(false) leaves the
			// pointer up, and the second drops the count to 0 and parks the pointer under
			// root2DUI. Without setUIGuide the count is 0, so any Show(false) hides it at once.
			if(showCount<=0){
				transform.parent = CRUIManager.root2DUI;
				NGUITools.SetActive(gameObject, false);
			}
		}
	}

	/// <summary>
	/// 设置引导界面
	/// </summary>
	public void SetGuide(){
		oneGinfo = CRConfigManager.mGuides[CRGuideManger.nowGuideID];
		// If the target panel is not registered yet, SetPos is retried once, after half a second.
		if(CRUIManager.mUIScript.ContainsKey(oneGinfo.uiName)){
			SetPos();
		}else{
			Invoke("SetPos",0.5f);
		}
	}

	public void SetPos(){
		Transform tranNow = null;
		if(oneGinfo.uiName == "UI_carGrade"){
			tranNow = UI_carGrade.instance.mTrans;
		}else{
			tranNow = CRUIManager.mUIScript[oneGinfo.uiName].gameObject.transform;
		}
		Vector3 newP = tranNow.Find(oneGinfo.controlName).position;
		newPos = newP;
		newTransform = tranNow.Find(oneGinfo.controlName).transform;
		if(oneGinfo.uiName == "UI_carGrade"){
			UI_carGrade.instance.MoveStart();
			Show(true);
		}else if(CRUIManager.mUIScript[oneGinfo.uiName].isShow()){
			Show(true);
		}
	}

	public void setUIGuide(Transform newTran, Vector3 newP){
		newTransform = newTran;
		newPos = newP;
		posType = 1;
		showCount++;
		Show(true);
	}
}
