/*
 * Shows an item's icon, picked by adding "_hg" to its configured icon name in the Atlas_Items
 * atlas, and its count; SetItem runs Awake first if the widgets are not yet found.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class objItem : MonoBehaviour {
	UISprite icoItem;
	UILabel labNum;
	
	void Awake(){
		icoItem = transform.Find("icoItem").GetComponent<UISprite>();
		labNum = transform.Find("labNum").GetComponent<UILabel>();
	}
	
	public void SetItem(uint iid, int num){
		if(icoItem == null){
			Awake();
		}
		string icoName = CRConfigManager.cfg_item[iid].ico + "_hg";
		CRUIManager.instance.setSpriteIco(icoItem, "Atlas_Items", icoName, false);
		labNum.text = num + "";
	}
}
