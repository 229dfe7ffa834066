/*
 * Panel that hides itself two seconds after onPlayfinish is called, by invoking close, which calls
 * Show(false).
 */
using UnityEngine;

public class UI_CarFocus : CRBaseUI {

	// Use this for initialization
	public override void OnStart () {
	}
	
	public override void Show(bool bshow) {
		base.Show (bshow);
	}

	public void close(){
		Show (false);
	}
	
	public void onPlayfinish(){
		Invoke ("close", 2);
	}
}
