/*
 * Shows the main level-ranking panel. Showing the panel subscribes to the "mainLvRank" and
 * "mainReturn" messages, asks CRMainRankManager for the ranking list, and picks the RankObj or
 * NoRank view from the player's level. When "mainLvRank" is broadcast, RefreshMainRank copies
 * CRMainRankManager.rankDataList and myRank into a fixed pool of row objects cloned once from the
 * "template" child. Hiding the panel removes both listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using Msg;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_MainRank : CRBaseUI
{
    /// <summary>
    /// Set to the running panel in OnStart so other code can reach it without a lookup.
    /// </summary>
    public static UI_MainRank instance;
    private UIGrid mPanel;
    private List<GameObject> rankObjList;
    private GameObject template;

    private UILabel lblMyRank;

    /// <summary>
    /// The four colors used by ShowCarNum for car-count bands 0–3, 4–10, 11–20 and 21–30.
    /// </summary>
    private Color firstC = new Color(94f/255f, 228f/255f, 68f/255f);//绿色
    private Color secondC = new Color(60f/255f, 253f/255f, 255f/255f);//蓝色
    private Color thdC = new Color(255f/255f, 235f/255f, 60f/255f);//金色
    private Color fourC = new Color(253f / 255f, 47f / 255f, 6f / 255f);//红色

    public override void OnStart()
    {
        instance = this;
        groupID = 3;
        Init();
    }

    void Init()
    {
        // Init must run before Show(true), since RefreshMainRank walks rankObjList and writes to
        // lblMyRank.
        rankObjList = new List<GameObject>();
        mPanel = transform.FindChild("ScrollView/UIGrid").GetComponent<UIGrid>();
        template = transform.FindChild("template").gameObject;
        lblMyRank = transform.FindChild("RankObj/MyRankNum").GetComponent<UILabel>();
        InitModels();
    }

    void InitModels()
    {
        // Pre-creates 50 hidden rows under the grid. A ranking longer than 50 shows only its first
        // 50 entries, and unused rows stay inactive.
        for (int i = 0; i < 50; i++)
        {
            GameObject go = NGUITools.AddChild(mPanel.gameObject, template);
            rankObjList.Add(go);
            go.SetActive(false);
        }
    }

    public override void Show(bool bshow)
    {
        // The base class shows or hides the panel before listeners are added or removed.
        base.Show(bshow);
        if (bshow)
        {

            UI_carMain.instance.ChangeTitle(244);
            // Listeners are added on each show and removed on each hide, so they stay paired as
            // long as Show alternates.
            Messenger.AddListener("mainLvRank", RefreshMainRank);
            Messenger.AddListener("mainReturn", OnReturn);
            // The reply is not applied here; the rows fill in later when "mainLvRank" is broadcast
            // and RefreshMainRank runs.
            CRMainRankManager.instance.SendMainRankListRequest();
            CheckLv();
        }
        else
        {
            // Removal is guarded by eventTable.ContainsKey, so hiding with no registered entry for
            // the message skips the remove call.
            if (Messenger.eventTable.ContainsKey("mainLvRank"))
            {
                Messenger.RemoveListener("mainLvRank", RefreshMainRank);
            }

            if (Messenger.eventTable.ContainsKey("mainReturn"))
            {
                Messenger.RemoveListener("mainReturn", OnReturn);
            }
        }
    }

    void CheckLv()
    {
        // Players below level 10 see the NoRank view instead of the RankObj block; level 10 and
        // above see RankObj.
        if (CRPlayerManager.mPlayerData.Lv < 10)
        {
            transform.FindChild("RankObj").gameObject.SetActive(false);
            transform.FindChild("NoRank").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("RankObj").gameObject.SetActive(true);
            transform.FindChild("NoRank").gameObject.SetActive(false);
        }
    }

    public void RefreshMainRank()
    {
        Debuger.Log("Broadcast to Refresh");
        List<LvRankMsg> arr = CRMainRankManager.instance.rankDataList;

        // The player's own rank is written first, even when the list is empty.
        lblMyRank.text = CRMainRankManager.instance.myRank.ToString();

        int count = arr.Count;
        // Loops over the pool rather than the data, so each pooled row is either filled and
        // activated or deactivated.
        for (int index = 0; index < rankObjList.Count; index++)
        {
            GameObject go = rankObjList[index];
            if (index < count)
            {

                LvRankMsg data = arr[index];
                Debuger.Log(arr[index].Name);
                // The top three rows show RankNum plus a rank icon whose sprite name ends in 1, 2
                // or 3. Later rows use RankNum2 and hide the icon.
                if (index < 3)
                {
                    go.transform.FindChild("RankNum").gameObject.SetActive(true);
                    go.transform.FindChild("RankNum2").gameObject.SetActive(false);
                    go.transform.FindChild("RankNum").GetComponent<UILabel>().text = (index + 1).ToString();
                    go.transform.FindChild("RankIco").gameObject.SetActive(true);
                    go.transform.FindChild("RankIco").GetComponent<UISprite>().spriteName = "lj_phb_2014.8.5."+(index+1).ToString();
                }
                else
                {
                    go.transform.FindChild("RankNum").gameObject.SetActive(false);
                    go.transform.FindChild("RankNum2").gameObject.SetActive(true);
                    go.transform.FindChild("RankNum2").GetComponent<UILabel>().text = (index + 1).ToString();
                    go.transform.FindChild("RankIco").gameObject.SetActive(false);
                }
                go.transform.FindChild("LableVIP").GetComponent<UILabel>().text = "VIP " + data.Vip;
                go.transform.FindChild("LvNum").GetComponent<UILabel>().text = "Lv " + data.Lv;
                go.transform.FindChild("PlayerName").GetComponent<UILabel>().text = data.Name;
                // Track sprite comes from Racemap / 1000 - 100, e.g. Racemap 101005 gives 101 -
                // 100 = 1 and sprite "t1".
                go.transform.FindChild("TIco").GetComponent<UISprite>().spriteName = "t" + (data.Racemap / 1000 - 100);
                go.transform.FindChild("carIco").GetComponent<UISprite>().spriteName = data.Curcar.ToString();
                // Img must be exactly two characters. A first character of "1" selects the
                // "man_tou_" prefix and anything else "woman_tou_", followed by the second
                // character, e.g. "13" → "man_tou_3". Any other length clears the head sprite.
                if (data.Img.Length == 2)
                {
                    if (data.Img.Substring(0, 1) == "1")
                    {
                        go.transform.FindChild("head").GetComponent<UISprite>().spriteName = "man_tou_" + data.Img.Substring(1, 1);
                    }
                    else
                    {
                        go.transform.FindChild("head").GetComponent<UISprite>().spriteName = "woman_tou_" + data.Img.Substring(1, 1);
                    }
                }
                else
                {
                    go.transform.FindChild("head").GetComponent<UISprite>().spriteName = string.Empty;
                }
                ShowCarNum(go.transform.FindChild("carNum").GetComponent<UILabel>(), data.Number);

                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }
        // Re-lays out the grid after rows were switched on or off.
        mPanel.Reposition();
    }

    void ShowCarNum(UILabel lbl, uint carNum)
    {
        // Picks the label color by band: 0–3 firstC, 4–10 secondC, 11–20 thdC, 21–30 fourC. Above
        // 30 no branch matches and the label keeps its previous color.
        if (carNum < 4)
        {
            lbl.color = firstC;
        }
        else if (carNum > 3 && carNum < 11)
        {
            lbl.color = secondC;
        }else if (carNum > 10 && carNum < 21)
        {
            lbl.color = thdC;
        }
        else if (carNum > 20 && carNum < 31)
        {
            lbl.color = fourC;
        }

        lbl.text = carNum.ToString();
    }

    public void OnButtonClick(GameObject go)
    {
        string name = go.name;
    }

    public void OnReturn()
    {
        // Hides this panel, which removes its listeners, then brings back the main car UI.
        Show(false);
        CRUIManager.instance.Show2DUI("UI_carMain", true);
    }
}
