/*
 * Builds tooltip text for a gift slot, then shows or hides it. A negative activityType means
 * activityValue is an item id, giving that item's name and description; otherwise the reward list
 * for activityType is searched for the entry whose rValue equals activityValue, and each nonzero
 * item slot adds a "name X count" line.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolTip_gift : MonoBehaviour
{
	public int activityType=0;	
	public int activityValue=0;
	public string mText = null;

	private void OnTooltip(bool val)
	{
		// Clearing mText on every call makes the IsNullOrEmpty checks below always pass, so the
		// text is rebuilt each time.
		mText = string.Empty;
		if(activityType<0)
		{
			if(string.IsNullOrEmpty(mText))
			{
				if(activityValue>0&&CRConfigManager.cfg_item.ContainsKey((uint)activityValue))
					mText= CRConfigManager.cfg_item[(uint)activityValue].name+"\n"+CRConfigManager.cfg_item[(uint)activityValue].text;
			}
		}
		else
		{
			if(string.IsNullOrEmpty(mText))
			{
				if(CRConfigManager.mRewards.ContainsKey((uint)activityType))
				{
					List<CRConfigManager.Reward> list = CRConfigManager.mRewards[(uint)activityType];
					CRConfigManager.Reward myReward = null ;
					// The first match wins; if none matches, mText stays empty.
					for(int i=0;i<list.Count;i++)
					{
						if((uint)list[i].rValue==activityValue)
						{
							myReward = list[i];
							break;
						}
					}
					if(myReward!=null)
					{
						string str = string.Empty;
						
						if(myReward.rItem1!=0)
						{
							str+=(CRConfigManager.cfg_item[myReward.rItem1].name)+" X "+myReward.rNum1+"\n";
						}
						
						if(myReward.rItem2!=0)
						{
							str+=(CRConfigManager.cfg_item[myReward.rItem2].name)+" X "+myReward.rNum2+"\n";
						}
						if(myReward.rItem3!=0)
						{
							str+=(CRConfigManager.cfg_item[myReward.rItem3].name)+" X "+myReward.rNum3+"\n";
						}
						if(myReward.rItem4!=0)
						{
							str+=(CRConfigManager.cfg_item[myReward.rItem4].name)+" X "+myReward.rNum4+"\n";
						}
						mText =str;
					}
				}
				
			}
		}
		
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
