/*
 * Loading overlay. SetPro and SetCarPro show a percentage with different info text. SetBuy shows
 * only a message and hides the overlay after three seconds through Invoke.
 */
using UnityEngine;

public class UI_carUILoading : CRBaseUI {
	public static UI_carUILoading instance;
	
	public UILabel labPro;
	UILabel labInfo;
	
	public override void OnStart(){
		instance = this;
		labPro = transform.Find("labPro").GetComponent<UILabel>();
		labInfo = transform.Find("labInfo").GetComponent<UILabel>();
	}
	
	public void SetPro(float nPro){
		NGUITools.SetActive(labPro.gameObject,true);
		// The fraction is scaled and then truncated, so 0.456 shows as 45%.
		nPro *= 100f;
		labPro.text = (int)nPro + "%";
		labInfo.text = CRConfigManager.mWords[101];
	}
	
	public void SetCarPro(float nPro){
		NGUITools.SetActive(labPro.gameObject,true);
		nPro *= 100f;
		labPro.text = (int)nPro + "%";
		labInfo.text = CRConfigManager.mWords[132];
	}
	
	public void SetBuy(){
		Show(true);
		NGUITools.SetActive(labPro.gameObject,false);
		labInfo.text = CRConfigManager.mWords[102];
		Invoke("Hide",3);
	}
		
	public void Hide(){
		Show(false);
	}
}
