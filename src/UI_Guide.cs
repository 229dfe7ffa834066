/*
 * Shows the text of the current guide step, looked up in CRConfigManager.mGuides by
 * CRGuideManger.nowGuideID, and lets the player skip the guide or move on to the next step.
 */
using UnityEngine;

public class UI_Guide : CRBaseUI {

	public static UI_Guide instance;
	private UILabel labInfo;
	private UIImageButton btnNext;
	private GameObject objShow1;

	public override void OnStart ()
	{
		instance = this;
		labInfo = transform.Find("labInfo").GetComponent<UILabel>();
		btnNext = transform.Find("btnNext").GetComponent<UIImageButton>();
		NGUITools.SetActive(objShow1,false);
	}

	public override void Show(bool bshow){
		base.Show(bshow);
		if(bshow){
			SetGuide();
		}
	}

	/// <summary>
	/// 设置引导界面
	/// </summary>
	public void SetGuide(){
		NGUITools.SetActive(objShow1,false);
		Debuger.Log("＝＝＝＝＝＝Now Guide Id:　"+CRGuideManger.nowGuideID);
		CRConfigManager.guideInfo gInfo = CRConfigManager.mGuides[CRGuideManger.nowGuideID];
		labInfo.text = gInfo.gInfo;
	}

	public void OnButtonClick(GameObject go){
		string objName = go.name;
		if(objName == "btnPass"){
			Show(false);
			CRGuideManger.instance.PassGuide();
		}

		if(objName == "btnNext"){
			Show(false);
			// Guide 1031 ends the sequence through PassGuide instead of NextGuide.
			if(CRGuideManger.nowGuideID == 1031){
				CRGuideManger.instance.PassGuide();
			}else{
				CRGuideManger.instance.NextGuide();
			}
		}
	}

}
