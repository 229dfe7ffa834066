/*
 * Fills a popup with up to 13 reward lines for one race, chosen by CRUIManager.RewardType and
 * RewardValue. OnStart caches the title and the labels lbl_1 to lbl_13. Show blanks everything,
 * then, when showing, takes the race's LPs list from mLadderRace or mTierRace. It matches each LP
 * to a Reward in the mRewards group for that race kind and writes a rank prefix plus item names
 * and counts. LPs with no matching reward leave their line blank.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class UI_RewardList : CRBaseUI
{
    public static UI_RewardList instance;

    /// <summary>
    /// Cast from CRUIManager.RewardType, so by declaration order TierRace is 0 and LadderRace is 1.
    /// </summary>
    public enum RaceType
    {
        TierRace,
        LadderRace
    }

    private UILabel title;
    private List<UILabel> lines = new List<UILabel>();
    
    public UI_RewardList()
    {
    }

    public override void OnStart()
    {
        instance = this;
        title = transform.Find("lbl_title").GetComponent<UILabel>();
        // Labels lbl_1 to lbl_13 land at list positions 0 to 12, the same positions used as j in
        // Show.
        for (int i = 1; i < 14; i++)
        {
            UILabel lbl = transform.Find("lbl_" + i).GetComponent<UILabel>();
            lines.Add(lbl);
        }
    }

    public void clear()
    {
        for (int i = 0; i < lines.Count; i++)
        {
            lines[i].text = string.Empty;
        }
        title.text = string.Empty;
    }

    public override void Show(bool bshow)
    {
        // Runs before both showing and hiding, so text from a previously viewed race never carries
        // over.
        clear();
        base.Show(bshow);
        if (bshow)
        {
            List<ObscuredUInt> LPs = null;
            RaceType type = ((RaceType)CRUIManager.RewardType);
            uint ID = CRUIManager.RewardValue;
            // Key into mRewards: 7 for ladder races and 100 for tier races. If the race ID is
            // missing, LPs stays null and only the blanked panel shows.
            int c = 7;

            if (type == RaceType.LadderRace)//凌云赛
            {
                if (CRConfigManager.mLadderRace.ContainsKey(ID))
                {
                    c = 7;
                    LPs = CRConfigManager.mLadderRace[ID].LPs;
                    title.text = CRConfigManager.mWords[118].Replace("%s", ID.ToString());
                }
            }
            else if (type == RaceType.TierRace)//史诗赛
            {
                if (CRConfigManager.mTierRace.ContainsKey(ID))
                {
                    c = 100;
                    LPs = CRConfigManager.mTierRace[ID].LPs;
                    // For tier races the same ID is also looked up as a car ID, and the title is
                    // set only when that car exists.
                    if (CRConfigManager.cfg_Cars.ContainsKey(ID))
                        title.text = CRConfigManager.mWords[119].Replace("%s", CRConfigManager.cfg_Cars[ID].car_name);
                }
            }

            if (LPs != null)
            {
                List<CRConfigManager.Reward> rwds = CRConfigManager.mRewards[(uint)c];
                // j indexes both LPs and lines, so LPs must hold at most 13 entries.
                for (int j = 0; j < LPs.Count; j++)
                {
                    CRConfigManager.Reward rw = null;
                    // Takes the first reward whose rValue equals this LP.
                    for (int k = 0; k < rwds.Count; k++)
                    {
                        if (rwds[k].rValue == LPs[j])
                        {
                            rw = rwds[k];
                            break;
                        }
                    }

                    if (rw != null)
                    {
                        string line = string.Empty;
                        // Positions 0 to 9 show ranks 1 to 10. Positions 10, 11 and 12 show rank
                        // ranges through mWords[117], e.g. j = 11 fills %s with 51 and %t with
                        // 100.
                        if (j < 10)
                        {
                            line += CRConfigManager.mWords[116].Replace("%s", (j + 1) + "");
                        }
                        else
                        {
                            uint pmin = 0, pmax = 0;
                            if (j == 10)
                            {
                                pmin = 11;
                                pmax = 50;
                            }
                            else if (j == 11)
                            {
                                pmin = 51;
                                pmax = 100;
                            }
                            else if (j == 12)
                            {
                                pmin = 101;
                                pmax = 500;
                            }
                            line += CRConfigManager.mWords[117].Replace("%s", pmin + "").Replace("%t", pmax + "");
                        }
                        // Only non-zero item slots are appended, each as "name x count".
                        if (rw.rItem1 != 0) line += CRConfigManager.cfg_item[rw.rItem1].name + " x " + rw.rNum1 + ", ";
                        if (rw.rItem2 != 0) line += CRConfigManager.cfg_item[rw.rItem2].name + " x " + rw.rNum2 + ", ";
                        if (rw.rItem3 != 0) line += CRConfigManager.cfg_item[rw.rItem3].name + " x " + rw.rNum3 + ", ";
                        if (rw.rItem4 != 0) line += CRConfigManager.cfg_item[rw.rItem4].name + " x " + rw.rNum4 + " ";

                        lines[j].text = line;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Only btnClose is handled; other names are ignored.
    /// </summary>
    public void OnButtonClick(GameObject go)
    {
        string goName = go.name;
        if(goName == "btnClose")
        {
            Show(false);
        }
    }
}
