/*
 * Sets mText to the item's name and description when itemid is found, then shows or hides the
 * tooltip.
 */
using UnityEngine;
public class ToolTip_item : MonoBehaviour
{
	public uint itemid=0;
	public string mText = null;
	private void OnTooltip(bool val)
	{
		if(itemid>0 &&CRConfigManager.cfg_item.ContainsKey(itemid))
			mText = CRConfigManager.cfg_item[itemid].name+"\n"+CRConfigManager.cfg_item[itemid].text;
		if(val)
		{
			UI_ToolTip.ShowText(mText);
		}
		else
		{
			UI_ToolTip.Hide();
		}
	}
}
