/*
 * Shows the details of the selected track and a five-row friend ranking for it, and starts either
 * a normal run or a race against a ranked friend. OnStart caches the labels and builds the five
 * rank row records. Show(true) calls Setvalue, which clears every row, fills the track data from
 * the race config and the saved best time, and fills the friend rows from the ranking list held by
 * the race manager. Setvalue also records in friendRank which friend OpenID sits at each rank; a
 * challenge button later reads it using the rank number in its own name. Both start paths pass a
 * GameInfo to the car choose panel.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR;
public class UI_carReport : CRBaseUI
{
    public static UI_carReport instance;

    public UISprite icoBrand;
    public UISprite icoTier;
    public UILabel labTrackInfo;
    public UILabel labTrackLength;
    public UILabel labTrackName;
    public UILabel labTime;
    public UILabel labMoney;
    public UILabel labExp;

    UIToggle Check_A, Check_M;
    uint section;
    uint raceID;

    /// <summary>
    /// Holds the widgets of one ranking row. Ranks keeps five of them, with rank N at index N-1.
    /// </summary>
    public class oneRank
    {
        public Texture_Head head;
        public UILabel labName;
        public UILabel labTime;
        public UILabel labCar;
        public UISprite icoCar;
        public UIImageButton btnRace;
    }
    oneRank[] Ranks = new oneRank[5];

    /// <summary>
    /// Maps a rank number to the OpenID of the friend shown at that rank. Setvalue fills it, and a
    /// challenge button click reads it.
    /// </summary>
    Dictionary<uint, string> friendRank = new Dictionary<uint, string>();

    public override void OnStart()
    {
        instance = this;
        groupID = 4;
        icoBrand = transform.Find("gameInfo/icoBrand").GetComponent<UISprite>();
        icoTier = transform.Find("gameInfo/icoTier").GetComponent<UISprite>();
        labTrackName = transform.Find("gameInfo/objPlacename/labTrackName").GetComponent<UILabel>();
        labTrackInfo = transform.Find("gameInfo/labInfo").GetComponent<UILabel>();
        labTrackLength = transform.Find("gameInfo/objPlacelength/labPlacelength").GetComponent<UILabel>();
        labTime = transform.Find("gameInfo/objBestgrade/labTime").GetComponent<UILabel>();
        labMoney = transform.Find("gameInfo/objMoney/labMoney").GetComponent<UILabel>();
        labExp = transform.Find("gameInfo/objExp/labExp").GetComponent<UILabel>();


        // Rows are named rank1 to rank5, and each challenge button carries its rank in its name,
        // such as btnRace3, so the click handler can recover the rank.
        for (int i = 1; i < 6; i++)
        {
            oneRank one = new oneRank();
            one.head = transform.Find("rankList/rank" + i + "/headTexture").GetComponent<Texture_Head>();
            one.labName = transform.Find("rankList/rank" + i + "/labName").GetComponent<UILabel>();
            one.labTime = transform.Find("rankList/rank" + i + "/labTime").GetComponent<UILabel>();
            one.labCar = transform.Find("rankList/rank" + i + "/labCar").GetComponent<UILabel>();
            one.icoCar = transform.Find("rankList/rank" + i + "/icoCar").GetComponent<UISprite>();
            one.btnRace = transform.Find("rankList/rank" + i + "/btnRace" + i).GetComponent<UIImageButton>();
            Ranks[i - 1] = one;
        }
    }

    public override void Show(bool bshow)
    {
        base.Show(bshow);

        if (bshow)
        {
            Setvalue();
            UI_carMain.instance.ChangeTitle(27);
        }
    }

    public void ClearValue()
    {
        // Hides each challenge button and empties all five rows, so a rank missing from a new list
        // does not keep old data.
        for (int i = 0; i < 5; i++)
        {
            NGUITools.SetActive(Ranks[i].btnRace.gameObject, false);
            Ranks[i].head.enabled = false;
            Ranks[i].labName.text = string.Empty;
            Ranks[i].labTime.text = string.Empty;
            Ranks[i].labCar.text = string.Empty;
            Ranks[i].icoCar.enabled = false;
        }
    }
    public void Setvalue()
    {
        ClearValue();

        section = CRRaceManager.currTier;   //当前赛道等级
        raceID = CRRaceManager.currLevel; //当前赛道ID

        icoTier.spriteName = "t" + section;

        CRConfigManager.RaceInfo r = CRConfigManager.cfg_Races[raceID];
        labTrackName.text = r.name;
        // raceTime is divided by ten before the unit text is added, so a raceTime of 25 shows as
        // 2.5.
        labTrackLength.text = (r.raceTime / 10.0f) + CRConfigManager.mWords[88];
        icoBrand.enabled = false;// 赛道类型 图标

        // Shows a zero time unless a saved best time exists for this track.
        labTime.text = Util.mTimeToStr(0);
        if (CRRaceManager.LevelDatas.ContainsKey(raceID))
        {
            labTime.text = Util.mTimeToStr((int)CRRaceManager.LevelDatas[raceID].race_besttime);
        }

        labMoney.text = r.silver + string.Empty;
        labExp.text = r.exp + string.Empty;
        labTrackInfo.text = r.raceInfo;// 赛道介绍

        // The value starts at 6, past the five rows. If the player is not in the list, every shown
        // rank therefore gets a challenge button.
        uint mindex = 6; //自己所在的排名
        //标记自己
        foreach (Msg.RaceRank R in CRRaceManager.friendsInfo.Friend)
        {
            if (R.Openid == NetworkMgr.instance.OpenID)
                mindex = R.Index;
        }

        for (int i = 0; i < 5; i++)
        {
            // At most the first five entries are used. Each one is placed by its server Index,
            // which must be 1 to 5 because it addresses Ranks[index - 1].
            if (i < CRRaceManager.friendsInfo.Friend.Count)
            {
                Msg.RaceRank r1 = CRRaceManager.friendsInfo.Friend[i];
                uint index = r1.Index;// 排名
                // Only friends ranked above the player can be challenged. With the player at rank
                // 3, ranks 1 and 2 get buttons.
                if (index < mindex)
                    NGUITools.SetActive(Ranks[index - 1].btnRace.gameObject, true);//显示挑战按钮

                Ranks[index - 1].head.enabled = true;
                Ranks[index - 1].head.headUrl = r1.Headurl;    // 玩家头像url
                Ranks[index - 1].labName.text = r1.Nickname; // 玩家昵称
                Ranks[index - 1].labTime.text = Util.mTimeToStr((int)r1.Time); //最快的比赛时间
                uint carID = reCarID(r1.Operate);
                Ranks[index - 1].icoCar.enabled = true;
                CRUIManager.instance.setSpriteIco(Ranks[index - 1].icoCar, "Atlas_Cars", carID + string.Empty);

                Ranks[index - 1].icoCar.transform.localScale = new Vector3(100f, 50f, 1f);
                Ranks[index - 1].labCar.text = CRConfigManager.cfg_Cars[carID].car_name; // 使用汽车名称
                friendRank[index] = r1.Openid;
            }
        }
    }

    /// <summary>
    /// Reads the car ID from an operation string. The second '|' field starts with the ID, followed
    /// by ';', so "a|12;3" gives 12. With no '|' the method returns 0.
    /// </summary>
    public uint reCarID(string info)
    {
        string[] oper = info.Split('|');
        if (oper.Length < 2)
            return 0;

        string[] car = oper[1].Split(';');
        uint carID = uint.Parse(car[0]);

        return carID;
    }

    public void OnButtonClick(GameObject go)
    {
        string name = go.name;

        if (name == "btnBack")
        {
            CRUIManager.instance.Show2DUI("UI_carMap");
            Show(false);
        }

        if (name == "btnBegin")
        {
            // A normal run is refused with a message when this track's ID is below the player's
            // RaceMap value.
            if (raceID < CRPlayerManager.mPlayerData.RaceMap)
            {
                UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[126]);
                return;
            }

            CRGuideManger.instance.NextGuide();

            GameInfo g = new GameInfo();
            g.type = CarRaceType.CRT_Map;
            g.rID = raceID;
            g.Value = string.Empty;
            g.carID = 0;

            UI_carChoose.instance.SetWith(g);
        }

        #region 比赛列表
        if (name.Contains("btnRace"))
        {
            // A friend challenge is refused with a different message when this track's ID equals
            // the player's RaceMap value.
            if (raceID == CRPlayerManager.mPlayerData.RaceMap)
            {
                UI_carMsgA.instance.ShowMsg(CRConfigManager.mWords[127]);
                return;
            }

            // The rank comes from the button name: "btnRace3" gives 3, which selects the OpenID
            // stored for rank 3.
            int ic = int.Parse(name.Replace("btnRace", string.Empty));
            string OpenId = friendRank[(uint)ic];

            GameInfo g = new GameInfo();
            g.type = CarRaceType.CRT_Friend;
            g.rID = raceID;   //对手 当前竞速ID
            g.Value = OpenId;   //对手 OpenID
            g.carID = 0;

            UI_carChoose.instance.SetWith(g);

            // The foe's head URL and name are read by list position ic - 1 and stored on the race
            // manager together with the OpenID.
            Msg.RaceRank r1 = CRRaceManager.friendsInfo.Friend[ic - 1];
            CRRaceManager.foeHeadUrl = r1.Headurl;
            CRRaceManager.foeName = r1.Nickname;

            CRRaceManager.VsFriendID = OpenId;
        }
        #endregion
    }
}
