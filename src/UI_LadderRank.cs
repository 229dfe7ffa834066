/*
 * Lists ladder ranking entries from CRLadderManager in a grid and shows the player's own rank.
 * Showing the panel schedules SetModel 0.1 s later, which clones a template row for each entry.
 * Hiding the panel destroys all rows. The grid orders rows with CompareRank, which reads the rank
 * back from whichever rank label the row has active.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_LadderRank : CRBaseUI {

    public static UI_LadderRank instance;
    private UIGrid mPanel;
    private GameObject template;
    private UILabel myRank;

    public override void OnStart()
    {
        instance = this;
        groupID = 3;
        Init();
    }

    private void Init()
    {
        mPanel = transform.FindChild("ScrollView/UIGrid").GetComponent<UIGrid>();
        template = transform.FindChild("template").gameObject;
        myRank = transform.FindChild("MyRankNum").GetComponent<UILabel>();
        // The grid compares row transforms with CompareRank instead of its built-in orderings.
        mPanel.onCustomSort = CompareRank;
    }

    /// <summary>
    /// UIGrid排序
    /// </summary>
    public int CompareRank(Transform left, Transform right)
    {
        uint RankLeft;
        uint RankRight;

        // SetModel writes ranks below 4 into RankNum1 and the rest into RankNum2, so the active
        // label always holds the rank.
        if (left.FindChild("RankNum1").gameObject.activeInHierarchy)
        {
            RankLeft = uint.Parse(left.FindChild("RankNum1").GetComponent<UILabel>().text);
        }
        else
        {
            RankLeft = uint.Parse(left.FindChild("RankNum2").GetComponent<UILabel>().text);
        }

        if (right.FindChild("RankNum1").gameObject.activeInHierarchy)
        {
            RankRight = uint.Parse(right.FindChild("RankNum1").GetComponent<UILabel>().text);
        }
        else
        {
            RankRight = uint.Parse(right.FindChild("RankNum2").GetComponent<UILabel>().text);
        }

        // Returns 1 when left has the larger rank number and -1 otherwise, which puts rank 1
        // first.
        if (RankLeft > RankRight)
        {
            return 1;
        }
        
        return -1;
    }

    public override void Show(bool bshow)
    {
        if (bshow)
        {
            // SetModel runs after a short delay and builds the rows.
            Invoke("SetModel", 0.1f);
        }
        else
        {
            // Rows are destroyed on hide, so the next show rebuilds them from the current
            // rankList.
            ClearModel();
        }
        base.Show(bshow);
    }

	public void OnButtonClick(GameObject go)
	{		
        string name = go.name;
        if (name == "btnBack")
        {
            Show(false);
        }
    }

    public void ClearModel()
    {
       BetterList<Transform> list = mPanel.GetChildList();
        foreach (Transform item in list)
        {
            Destroy(item.gameObject);
        }
    }

    public void SetModel()
    {
        List<Msg.LadderRankMsg> rankList = CRLadderManager.instance.rankList; ;
        myRank.text = CRLadderManager.instance.playerInfo.Rank.ToString();
        int length = rankList.Count;
        for (int i = 0; i < length; i++)
        {
            Msg.LadderRankMsg rankInfo = rankList[i];
            GameObject go = NGUITools.AddChild(mPanel.gameObject, template);

            // Ranks 1 to 3 use RankNum1 and a rank-numbered RankIco sprite; all other ranks use
            // RankNum2 and hide the icon.
            if (rankInfo.Id < 4)
            {
                go.transform.FindChild("RankNum1").gameObject.SetActive(true);
                go.transform.FindChild("RankNum2").gameObject.SetActive(false);
                go.transform.FindChild("RankNum1").GetComponent<UILabel>().text = rankInfo.Id.ToString();                
                go.transform.FindChild("RankIco").GetComponent<UISprite>().spriteName = "lj_phb_2014.8.5." + rankInfo.Id;
            }
            else
            {
                go.transform.FindChild("RankNum1").gameObject.SetActive(false);
                go.transform.FindChild("RankNum2").gameObject.SetActive(true);
                go.transform.FindChild("RankNum2").GetComponent<UILabel>().text = rankInfo.Id.ToString();
                go.transform.FindChild("RankIco").gameObject.SetActive(false);
            }
            go.transform.FindChild("LableVIP").GetComponent<UILabel>().text = "Vip " + CRPlayerManager.mPlayerData.Vip;
            go.transform.FindChild("PlayerName").GetComponent<UILabel>().text = rankInfo.Name;
            go.transform.FindChild("LvNum").GetComponent<UILabel>().text = "Lv " + rankInfo.Lv;
            // The sprite name is t followed by Racemap/1000 - 100, so Racemap 102000 gives t2.
            go.transform.FindChild("TIco").GetComponent<UISprite>().spriteName = "t" + ((rankInfo.Racemap/1000) - 100);
            go.transform.FindChild("carIco").GetComponent<UISprite>().spriteName = rankInfo.Carid.ToString();
            // Time is in hundredths of a second, shown as mm:ss:hh: 12345 gives 123 s, which
            // displays as 02:03:45.
            go.transform.FindChild("BestGrade").GetComponent<UILabel>().text = (rankInfo.Time / 100 / 60).ToString("D2") + ":" + (rankInfo.Time / 100 % 60).ToString("D2") + ":" + (rankInfo.Time % 100).ToString("D2");
        }
        // Lays out the new rows, then resets the scroll view to its start.
        mPanel.Reposition();
        mPanel.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
