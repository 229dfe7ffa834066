/*
 * Moves this marker onto a small-map button chosen by index, taking that button's parent and local
 * position. SetInit puts the marker back under root2DUI and hides it.
 */
using UnityEngine;

public class UI_Guide4 : CRBaseUI {

	public static UI_Guide4 instance;

	public override void OnStart ()
	{
		instance = this;
	}

	public override void Show(bool bshow){
		base.Show(bshow);
	}


	public void SetMapPos(int smallIndex){
		GameObject objButton = UI_SmallMap.instance.returnObj(smallIndex);
		if(mCamerra!=null && transform!=null)
			transform.parent = mCamerra.transform;
		transform.parent = objButton.transform.parent;
		transform.localPosition = objButton.transform.localPosition;

		Show(true);
	}

	public void SetInit(){
		transform.parent = CRUIManager.root2DUI;
		Show(false);
	}
}
