/*
 * Chapter map screen for the chapter held in CRRaceManager.bigmap_chooseIndex, with ten stage
 * buttons and three chests. OnStart caches widgets and builds the chest panel and the prize popup
 * from prefabs. Each OnEnable subscribes to mainReturn and MapGiftState and repaints through
 * InitUI, and OnDisable removes those listeners. InitUI styles the stages from the progress packed
 * in RaceMap, sets stars from mapClears and chest states from bits of GiftStatus. Clicking a stage
 * requests a fight if unlocked; clicking a chest claims or previews it. A halo on the current
 * stage pulses through two iTween callbacks that call each other.
 */
using UnityEngine;
using System.Collections;
using Msg;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UI_SmallMap : CRBaseUI
{

    public static UI_SmallMap instance;

    /// <summary>
    /// Buttons btnSmall1 to btnSmall10; position i is stage i + 1.
    /// </summary>
    protected List<UIButton> smallList;

    /// <summary>
    /// Parallel to smallList. Each panel has "true", "false" and "now" children, and InitUI shows
    /// one of them per stage.
    /// </summary>
    protected List<GameObject> smallShowPanel;

    protected UISprite leftSmall;

    protected UISprite rightSmall;

    protected UISprite haloSprite;

    protected GameObject prizePanel;

    protected GameObject popPanel;

    /// <summary>
    /// The five item slots of the prize popup, filled by ShowPrizeInfo.
    /// </summary>
    GameObject[] prizeIcoArr = new GameObject[5];

    /// <summary>
    /// The three GiftStatus characters for the current chapter, rebuilt by SetPrizePanel.
    /// </summary>
    string giftState = string.Empty;

    public override void OnStart()
    {
        instance = this;
        groupID = 4;
        Init();
    }

    void Init()
    {
        smallList = new List<UIButton>();
        smallShowPanel = new List<GameObject>();
        leftSmall = transform.FindChild("UIPanel/left").GetComponent<UISprite>();
        rightSmall = transform.FindChild("UIPanel/right").GetComponent<UISprite>();
        haloSprite = transform.FindChild("UIPanel/HaloSprite").GetComponent<UISprite>();
        // Fixed at ten stages; InitUI and SetStars loop over smallList.Count, so they follow this
        // count.
        for (int i = 0; i < 10; i++)
        {
            smallList.Add(transform.FindChild("UIPanel/btnSmall" + (i + 1)).GetComponent<UIButton>());
            smallShowPanel.Add(transform.FindChild("UIPanel/showPanel" + (i + 1)).gameObject);

        }
        InitPrizePanel();
    }
    /// <summary>
    /// index is 1-based: returnObj(1) gives the first stage button.
    /// </summary>
    public GameObject returnObj(int index)
    {
        return smallList[index - 1].gameObject;
    }

    void InitPrizePanel()
    {
        GameObject g = Instantiate(Resources.Load("Prefab/UI_smallMapPrize")) as GameObject;
        // The name and parent are set before the loop, because the loop finds the buttons by a
        // path from this transform that starts with that name.
        g.name = "UI_smallMapPrize";
        g.transform.parent = transform;
        for (int i = 1; i < 4; i++)
        {
            UIButton btn = transform.FindChild("UI_smallMapPrize/parent/prize" + i + "/btnPrize" + i).GetComponent<UIButton>();
            UIEventListener.Get(btn.gameObject).onClick = OnButtonClick;
        }
        prizePanel = g;

        GameObject pop = Instantiate(Resources.Load("Prefab/UI_SmallPrizeTip")) as GameObject;
        // The slots are found on the popup itself, before it is parented here.
        for (int i = 0; i < 5; i++)
        {
            prizeIcoArr[i] = pop.transform.FindChild("ItemBG/Item" + (i + 1)).gameObject;
        }
        pop.transform.parent = transform;
        pop.name = "UI_SmallPrizeTip";
        popPanel = pop;
        // Clicking anywhere on the popup reaches OnButtonClick under the name UI_SmallPrizeTip,
        // which closes it.
        UIEventListener.Get(popPanel).onClick = OnButtonClick;
        popPanel.SetActive(false);
    }


    void OnEnable()
    {
        // Subscribes on every enable, paired with the removals in OnDisable, so listeners don't
        // pile up across visits.
        AddOnReturn();
        Messenger.AddListener("MapGiftState", SetPrizePanel);
        InitUI();
        UI_carMain.instance.ShowType(2);
    }

    void OnDisable()
    {
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", OnReturn);
        }
        if (Messenger.eventTable.ContainsKey("MapGiftState"))
        {
            Messenger.RemoveListener("MapGiftState", SetPrizePanel);
        }
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);
        if (!bshow)
        {
            // Hiding the map also resets UI_Guide4.
            UI_Guide4.instance.SetInit();
        }
    }

    public void InitUI()
    {
        uint index = CRRaceManager.bigmap_chooseIndex;
        // Chapter 0 paints nothing: buttons, stars and chests keep their previous state.
        if(index == 0)
        {
            return;
        }
        // RaceMap packs the progress, e.g. 103052 gives chapter 103052 / 1000 - 100 = 3, and below
        // it stage 5.
        uint gateMapID = CRPlayerManager.mPlayerData.RaceMap / 1000 - 100;
        // A chapter before the current one shows all ten stages as cleared and clickable, with no
        // halo.
        if (index < gateMapID)
        {
            haloSprite.gameObject.SetActive(false);
            for (int i = 0; i < smallList.Count; i++)
            {
                // Each stage has three entries in cfg_RaceIDList, and the first one, at i * 3,
                // supplies the boss icon level.
                uint raceID = CRConfigManager.cfg_RaceIDList[index][i * 3];
                smallList[i].normalSprite = "ui_ditu_quan02";
                smallList[i].hoverSprite = "ui_ditu_quan02";
                smallList[i].pressedSprite = "ui_ditu_quan021";
                smallList[i].disabledSprite = "ui_ditu_quan02";
                smallList[i].collider.enabled = true;
                smallList[i].SetState(UIButtonColor.State.Normal, true);
                smallShowPanel[i].transform.FindChild("true").gameObject.SetActive(true);
                smallShowPanel[i].transform.FindChild("false").gameObject.SetActive(false);
                smallShowPanel[i].transform.FindChild("now").gameObject.SetActive(false);
                int level = (int)CRConfigManager.cfg_Races[raceID].level;
                smallShowPanel[i].transform.FindChild("true/headIco").GetComponent<UISprite>().spriteName = "boss" + level;
            }
        }
        else
        {
            // 103052 % 1000 = 52, and 52 / 10 = 5, so stage 5 is the current one.
            uint showRaceID = CRPlayerManager.mPlayerData.RaceMap % 1000 / 10;
            for(int i=0;i<smallList.Count;i++)
            {
                uint raceID = CRConfigManager.cfg_RaceIDList[index][i * 3];
                // The current stage gets the halo at its position and starts the pulse loop.
                if (i == showRaceID - 1)
                {
                    smallList[i].normalSprite = "ui_ditu_quan01";
                    smallList[i].hoverSprite = "ui_ditu_quan01";
                    smallList[i].pressedSprite = "ui_ditu_quan011";
                    smallList[i].disabledSprite = "ui_ditu_quan01";
                    smallShowPanel[i].transform.FindChild("now").gameObject.SetActive(true);
                    smallShowPanel[i].transform.FindChild("false").gameObject.SetActive(false);
                    smallShowPanel[i].transform.FindChild("true").gameObject.SetActive(false);
                    smallList[i].collider.enabled = true;
                    smallList[i].SetState(UIButtonColor.State.Normal, true);

                    haloSprite.gameObject.SetActive(true);
                    haloSprite.gameObject.transform.position = new Vector3(smallList[i].transform.position.x, smallList[i].transform.position.y, smallList[i].transform.position.z);
                    StartScaleBig();
                    int level = (int)CRConfigManager.cfg_Races[raceID].level;
                    smallShowPanel[i].transform.FindChild("now/headIco").GetComponent<UISprite>().spriteName = "boss" + level;
                }
                else if (i < showRaceID - 1)
                {
                    smallList[i].normalSprite = "ui_ditu_quan02";
                    smallList[i].hoverSprite = "ui_ditu_quan02";
                    smallList[i].pressedSprite = "ui_ditu_quan021";
                    smallList[i].disabledSprite = "ui_ditu_quan02";
                    smallShowPanel[i].transform.FindChild("now").gameObject.SetActive(false);
                    smallShowPanel[i].transform.FindChild("false").gameObject.SetActive(false);
                    smallShowPanel[i].transform.FindChild("true").gameObject.SetActive(true);
                    smallList[i].collider.enabled = true;
                    smallList[i].SetState(UIButtonColor.State.Normal, true);
                    int level = (int)CRConfigManager.cfg_Races[raceID].level;
                    smallShowPanel[i].transform.FindChild("true/headIco").GetComponent<UISprite>().spriteName = "boss" + level;
                }
                else
                {
                    // Later stages show the "false" panel and lose their collider, so they can't
                    // be clicked.
                    smallList[i].normalSprite = "ui_ditu_quan01";
                    smallList[i].hoverSprite = "ui_ditu_quan01";
                    smallList[i].pressedSprite = "ui_ditu_quan011";
                    smallList[i].disabledSprite = "ui_ditu_quan01";
                    smallShowPanel[i].transform.FindChild("now").gameObject.SetActive(false);
                    smallShowPanel[i].transform.FindChild("false").gameObject.SetActive(true);
                    smallShowPanel[i].transform.FindChild("true").gameObject.SetActive(false);
                    smallList[i].collider.enabled = false;
                    smallList[i].SetState(UIButtonColor.State.Normal, true);
                }
            }

        }
        // Stars and chests are painted after the buttons, from independent data.
        SetStars();
        SetPrizePanel();
    }

    /// <summary>
    /// Also the MapGiftState listener, so chest states refresh whenever that message is broadcast.
    /// </summary>
    void SetPrizePanel()
    {
        // have is the count returned by getChapterCount; the chests unlock at 10, 20 and 30.
        int have = CRRaceManager.instance.getChapterCount((int)CRRaceManager.bigmap_chooseIndex);
        string giftStr = GetGiftBinaryString();
        giftState = string.Empty;
        for (int i = 0; i < 3; i++)
        {
            // Three characters per chapter from the left of the 27-character string: chapter 1
            // reads positions 24 to 26, and chapter 9 reads positions 0 to 2.
            giftState += giftStr.Substring((9 - (int)CRRaceManager.bigmap_chooseIndex) * 3 + i, 1);
        }
        for (int i = 1; i < 4; i++)
        {
            GameObject var = prizePanel.transform.FindChild("parent/prize" + i + "/ico").gameObject;
            UIButton btn = var.transform.parent.transform.FindChild("btnPrize" + i).GetComponent<UIButton>();
            // The default label is the threshold; the branch below replaces it with progress for
            // the next chest.
            var.transform.FindChild("lblNum").GetComponent<UILabel>().text = (i * 10) + "";
            var.SetActive(true);
            // Example with have = 14: chest 1 (10) is reached; chest 2 shows "14/20", since 14 <
            // 20 <= 24; chest 3 only shows "30".
            if (have < i * 10 && have + 10 >= i * 10)
            {
                btn.normalSprite = "ui_ditu_baoxiang00";
                btn.hoverSprite = "ui_ditu_baoxiang00";
                btn.pressedSprite = "ui_ditu_baoxiang00";
                btn.collider.enabled = true;
                btn.SetState(UIButtonColor.State.Normal, true);
                var.transform.FindChild("lblNum").GetComponent<UILabel>().text = have + "/" + i * 10;

            }
            else if (have < i * 10)
            {
                btn.normalSprite = "ui_ditu_baoxiang00";
                btn.hoverSprite = "ui_ditu_baoxiang00";
                btn.pressedSprite = "ui_ditu_baoxiang00";
                btn.collider.enabled = true;
                btn.SetState(UIButtonColor.State.Normal, true);
            }
            else if (have >= i * 10 && giftState.Substring(3 - i, 1) == "0")
            {
                btn.normalSprite = "ui_ditu_baoxiang01";
                btn.hoverSprite = "ui_ditu_baoxiang01";
                btn.pressedSprite = "ui_ditu_baoxiang02";
                btn.collider.enabled = true;
                btn.SetState(UIButtonColor.State.Normal, true);
            }
            else if (have >= i * 10 && giftState.Substring(3 - i, 1) == "1")
            {
                // A "1" disables the chest so it can't be clicked again.
                btn.disabledSprite = "ui_ditu_baoxiang03";
                btn.collider.enabled = false;
                btn.SetState(UIButtonColor.State.Disabled, true);
            }
        }


    }

    void SetStars()
    {
        uint index = CRRaceManager.bigmap_chooseIndex;
        // Collects the cleared race IDs of this chapter, using the same ID / 1000 - 100 rule as
        // InitUI.
        List<uint> RaceIDS = new List<uint>();
        Dictionary<uint, bool> mapClears = CRRaceManager.mapClears;
        foreach (uint ID in mapClears.Keys)
        {
            if ((ID / 1000) - 100 == index)
            {
                RaceIDS.Add(ID);
            }
        }
        for (int i = 0; i < smallList.Count; i++)
        {
            int count = 0;
            for (int j = 1; j < 4; j++)
            {
                // Rebuilds each difficulty's race ID, e.g. chapter 3, stage 5, j = 2 gives
                // "1"+"03"+"05"+"2" = 103052.
                string raceID = "1" + index.ToString("D2") + (i + 1).ToString("D2") + j;
                if (RaceIDS.Contains(uint.Parse(raceID)))
                {
                    count++;
                }
                // Called on every j iteration, and the final call uses the stage's full count.
                SetBtnStars(smallShowPanel[i], count);
            }

        }
    }

    /// <summary>
    /// Turns on the first num of the three stars under "true", e.g. num 2 shows star1 and star2.
    /// </summary>
    void SetBtnStars(GameObject showPanel, int num)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < num)
            {
                showPanel.transform.FindChild("true/star" + (i + 1)).gameObject.SetActive(true);
            }
            else
            {
                showPanel.transform.FindChild("true/star" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }

    #region button event
    public void OnReturn()
    {
        Show(false);
        // Stops the halo tween, whose callbacks would otherwise keep restarting each other.
        iTween.Stop(haloSprite.gameObject);
    }

    public void OnButtonClick(GameObject go)
    {
        // The base handler runs first for every click.
        OnBtnClick(go);
        string goName = go.name;
        // Button names end in a 1-based number, e.g. "btnSmall3" gives stage 3.
        if (goName.Contains("btnSmall"))
        {
            int level = int.Parse(goName.Replace("btnSmall", string.Empty));
            ClickLevel(level);
        }
        else if (goName.Contains("btnPrize"))
        {
            int level = int.Parse(goName.Replace("btnPrize", string.Empty));
            if (go.GetComponent<UIButton>().normalSprite == "ui_ditu_baoxiang01")//可领取的宝箱
            {
                // A chest's gift ID follows the same bit order, e.g. chapter 2 chest 3 gives 6 and
                // the string "9006".
                int giftid = 3 * ((int)CRRaceManager.bigmap_chooseIndex - 1) + level;//领取那个宝箱
                string giftStr = "90" + giftid.ToString("D2");
                SendGetGift(giftStr);
            }
            else
            {
                ShowPrizeInfo(level);//预览奖品
            }

        }
        else if (goName.Contains("showPanel"))
        {
            if (UI_Guide4.instance.isShow())
            {
                UI_Guide4.instance.Show(false);
            }
            int level = int.Parse(goName.Replace("showPanel", string.Empty));
            ClickLevel(level);
        }
        else if (goName == ("UI_SmallPrizeTip"))
        {
            popPanel.SetActive(false);
        }

    }

    /// <summary>
    /// index is the chest number; the popup text fills "a%" with its threshold index * 10.
    /// </summary>
    void ShowPrizeInfo(int index)
    {
        Dictionary<ObscuredUInt, CRConfigManager.ItemInfo> itemDic = CRConfigManager.cfg_item;
        popPanel.SetActive(true);
        popPanel.transform.FindChild("Label").GetComponent<UILabel>().text = CRConfigManager.mWords[235].Replace("a%", (index * 10).ToString());
        int giftid = 3 * ((int)CRRaceManager.bigmap_chooseIndex - 1) + index;
        string giftStr = "90" + giftid.ToString("D2");
        CRConfigManager.Gift g = CRConfigManager.giftDic[uint.Parse(giftStr)];
        ObscuredUInt[] itemArr = g.itemArr;
        ObscuredUInt[] itemNum = g.itemNum;
        int templeNum = 0;

        // Filled slots are counted in templeNum. The layout and hiding below use positions 0 to
        // count - 1, so they line up when the non-zero items come first.
        for(int i=0;i<5;i++)
        {
            if(itemArr[i] != 0)
            {
                prizeIcoArr[i].SetActive(true);
                prizeIcoArr[i].transform.FindChild("ico").GetComponent<UISprite>().spriteName = itemDic[itemArr[i]].ico + "_zc";
                prizeIcoArr[i].transform.FindChild("Label").GetComponent<UILabel>().text = "x" + itemNum[i];
                prizeIcoArr[i].transform.FindChild("Label").gameObject.SetActive(true);
                templeNum++;
            }
        }
        // Centres the row: with 3 items, x = -90, -15 and 60 at a 75 spacing.
        float posX = 0 - 30 * templeNum;
        for(int i=0;i<templeNum;i++)
        {
            float x = posX +i * 75;
            GameObject g1 = prizeIcoArr[i].gameObject;

            g1.transform.localPosition = new Vector3(x, 0f, 0f);
        }
        for(;templeNum<5;templeNum++)
        {
            prizeIcoArr[templeNum].SetActive(false);
        }

    }
    /// <summary>
    /// index is 1-based. The current tier and smallMap are recorded before the lock check, e.g.
    /// race 103051 sets smallMap to 10305.
    /// </summary>
    void ClickLevel(int index)
    {
        uint bigmap = CRRaceManager.bigmap_chooseIndex;
        uint raceID = CRConfigManager.cfg_RaceIDList[bigmap][(index - 1) * 3];
        CRRaceManager.currTier = (uint)CRConfigManager.cfg_Races[raceID].tier;
        CRRaceManager.smallMap = raceID / 10;
        // Stages whose race ID is above RaceMap send no fight request.
        if (raceID > CRPlayerManager.mPlayerData.RaceMap)
            return;
        CRRaceManager.instance.SendStartFightRequest(raceID);

    }

    #endregion


    #region TweenEvent

    /// <summary>
    /// One half of the pulse: it snaps to 0.5, shrinks to 0.3, and on completion calls
    /// StartScaleBig on this object.
    /// </summary>
    public void StartScaleSmall()
    {
        haloSprite.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        iTween.Stop(haloSprite.gameObject);
        Hashtable ht = new Hashtable();
        ht.Add("scale", new Vector3(0.3f, 0.3f, 0.3f));
        ht.Add("speed", 0.5f);
        ht.Add("oncomplete", "StartScaleBig");
        ht.Add("EaseType", "easeInCubic");
        ht.Add("oncompletetarget", gameObject);
        iTween.ScaleTo(haloSprite.gameObject, ht);
        
    }

    /// <summary>
    /// The other half: it snaps to 0.3, grows to 0.5 at speed 0.8, then calls StartScaleSmall.
    /// </summary>
    public void StartScaleBig()
    {
        haloSprite.gameObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        iTween.Stop(haloSprite.gameObject);
        Hashtable ht = new Hashtable();
        ht.Add("scale", new Vector3(0.5f, 0.5f, 0.5f));
        ht.Add("speed", 0.8f);
        ht.Add("oncomplete", "StartScaleSmall");
        ht.Add("oncompletetarget", gameObject);
        ht.Add("EaseType", "easeInCubic");
        iTween.ScaleTo(haloSprite.gameObject, ht);
    }
    #endregion


    #region 监听实现
    public void AddOnReturn()
    {
        Messenger.AddListener("mainReturn", OnReturn);
    }

    public void RemoveOnReturn()
    {
        // Removal is attempted only when the event exists in the table.
        if (Messenger.eventTable.ContainsKey("mainReturn"))
        {
            Messenger.RemoveListener("mainReturn", OnReturn);
        }
    }
    #endregion

    string GetGiftBinaryString()
    {
        // Convert.ToString(value, 2) drops leading zeros. Padding to 27 characters (nine chapters
        // of three chests) keeps each chapter's slice at a fixed position.
        string binaryStr = System.Convert.ToString(CRPlayerManager.mPlayerData.GiftStatus,2);
        if (binaryStr.Length < 27)
            binaryStr = binaryStr.PadLeft(27,'0');
        return binaryStr;
    }

    void SendGetGift(string giftStr)
    {
        // The gift ID string, e.g. "9006", is sent as the number 9006.
        uint giftId = uint.Parse(giftStr);
        NetworkMgr.m_pSend.SEND_CG_REQ_RACEBESTINFO(giftId);
    }
}
