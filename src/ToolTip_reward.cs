/*
 * Builds a ranked reward tooltip for a ladder or tier race once and keeps it in mText. The index
 * comes from the GameObject name with "btnReward" removed. The race config at that index gives a
 * list of LP values. Each value is matched against rValue in the reward list for rewardType, and
 * each match adds a line with its rank label and comma-separated items.
 */
using UnityEngine;
using System.Collections.Generic;
public class ToolTip_reward : MonoBehaviour
{
	public int raceType=0;	
	public int raceValue=0;
	public string mText = null;

	void start()
	{
		raceValue = int.Parse(gameObject.name.Replace("btnReward",string.Empty));
	}
	private void OnTooltip(bool val)
	{
		// A name such as btnReward3 gives index 3; uint.Parse throws if anything other than digits
		// remains.
		uint index = uint.Parse(gameObject.name.Replace("btnReward", string.Empty));
		if(string.IsNullOrEmpty(mText))
		{
			if(index>0)
			{
				List<CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt> rewardLPs = null;
				// Ladder races use reward list 7, and tier races use 100 plus the index, so index
				// 2 gives list 102.
				int rewardType = 7;
				
				if(raceType==(int)UI_RewardList.RaceType.LadderRace)
				{
					
					if(CRConfigManager.mLadderRace.ContainsKey(index))
					{
						rewardType = 0+7;
						rewardLPs=CRConfigManager.mLadderRace[index].LPs;
					}
					
				}else if(raceType==(int)UI_RewardList.RaceType.TierRace)
				{
					if(CRConfigManager.mTierRace.ContainsKey(index))
					{
						rewardType = 100+(int)index;
						rewardLPs=CRConfigManager.mTierRace[index].LPs;
						// Tier races first add a header line with %s replaced by the tier index.
						mText+= CRConfigManager.mWords[118].Replace("%s",index.ToString())+"\n";
					}	
				}
				
				
				if(rewardLPs!=null)
				{
					List<CRConfigManager.Reward> list = CRConfigManager.mRewards[(uint)rewardType];
					for(int i=0;i<rewardLPs.Count;i++)
					{
						CRConfigManager.Reward myReward = null ;
						for(int j=0;j<list.Count;j++)
						{
							if((uint)list[j].rValue==(uint)rewardLPs[i])
							{
								myReward = list[j];
								break;
							}
						}
						if(myReward!=null)
						{
							string str = string.Empty;
							// Positions 0–9 are labelled as single ranks i+1. Positions 10, 11 and
							// 12 cover ranks 11–50, 51–100 and 101–500, and any later position
							// gets 0–0.
							if(i<10)
							{
								str+=CRConfigManager.mWords[116].Replace("%s",(i+1).ToString());
							}else
							{
								int nStart = 0;
								int nEnd = 0;
								if(i==10)
								{
									nStart = 11;
									nEnd = 50;
								}
								if(i==11)
								{
									nStart = 51;
									nEnd = 100;
								}
								if(i==12)
								{
									nStart = 101;
									nEnd = 500;
								}
								str+=CRConfigManager.mWords[117].Replace("%s",nStart.ToString()).Replace("%t",nEnd.ToString());
							}
							
							
							if(myReward.rItem1!=0)
							{
								str+=(CRConfigManager.cfg_item[myReward.rItem1].name)+"x"+myReward.rNum1+",";
							}
							
							if(myReward.rItem2!=0)
							{
								str+=(CRConfigManager.cfg_item[myReward.rItem2].name)+"x"+myReward.rNum2+",";
							}
							if(myReward.rItem3!=0)
							{
								str+=(CRConfigManager.cfg_item[myReward.rItem3].name)+"x"+myReward.rNum3+",";
							}
							if(myReward.rItem4!=0)
							{
								str+=(CRConfigManager.cfg_item[myReward.rItem4].name)+"x"+myReward.rNum4;
							}
							mText +="\n"+ str;
						}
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
