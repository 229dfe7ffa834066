/*
 * Dialog whose YES button hides the stacked panels, opens the main panel, then closes itself.
 */
using UnityEngine;

public class UI_Focus : CRBaseUI {

	// Use this for initialization
	public override void OnStart () {
	}
	
	public void onButtonClick(GameObject go) {
		if (go.name == "btnYES1") {
			CRUIManager.instance.ShowMainUI ();
			Show (false);
		}
	}
}
