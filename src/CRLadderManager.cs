/*
 * Collects ladder data from the server: opponents keyed by rank, the player's own ladder record, a
 * battle log sorted by time and the top rank list. SendRequestForAllLadders opens the ladder
 * window, resets three arrival flags and asks for everything. Each of the three packet kinds sets
 * its flag on arrival, and only when all three are in does GetAllDataInit refresh the window once
 * and leave show-all mode. Outside that mode, each packet refreshes just its own section if the
 * window is showing. The rank-ten packet stores its list and opens the rank window.
 */
using UnityEngine;

using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;
using Msg;
using System.Collections.Generic;

public class CRLadderManager : MonoBehaviour {
    
    public static CRLadderManager instance;
    
    public Dictionary<uint,MsgLadder> ladderDic=new Dictionary<uint,MsgLadder>(); //所有对手信息
    public  LadderMsg playerInfo;
    public  List<LadderLog> fightNewsList;
    public  LadderNews fightInfo;
    public List<LadderRankMsg> rankList;

    /// <summary>
    /// Arrival flags for the combined request; each is set by its own packet and cleared by
    /// SendRequestForAllLadders.
    /// </summary>
    private bool isLadders= false;
    private bool isSelf = false;
    private bool isNews = false;
    /// <summary>
    /// True while a combined request is waiting for all three packets.
    /// </summary>
    private bool isShowAll = false;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    void Start () { 
        // These lists are created in Start, so before Start runs they hold whatever the fields
        // held at load.
        rankList=new List<LadderRankMsg>();
        fightNewsList = new List<LadderLog>();
        NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
	}
	
    protected virtual void PacketProc(int id, Stream body)
    {
        switch ((Msg.MsgId)id)
        {    
            case Msg.MsgId.ID_RemLadder:
                isLadders = true;
                Debuger.Log("Get All Enemy Data From Server*************************");
                Msg.RemLadder remLadder = new Msg.RemLadder();
                remLadder = RemLadder.Deserialize(body);
                DealLadders(remLadder);
                // In show-all mode the window is refreshed only once all three parts have arrived;
                // otherwise the enemy section refreshes if the window is visible.
                if (isShowAll)
                {
                    GetAllDataInit();
                }
                else
                { 
                    if (UI_carLadder.instance && UI_carLadder.instance.isShow())
                    {
                        UI_carLadder.instance.RefreshEnemyInfo();
                    }
                }
                
                break;
            case Msg.MsgId.ID_LadderMsg:
                isSelf = true;
                Debuger.Log("Get Self Info From Server*************************");
                playerInfo=LadderMsg.Deserialize(body);
                if (isShowAll)
                {
                    GetAllDataInit();
                }
                else
                {
                    if (UI_carLadder.instance && UI_carLadder.instance.isShow())
                    {
                        UI_carLadder.instance.RefreshSelfInfo();
                    }
                }
                break;
            case Msg.MsgId.ID_LadderNews:
                isNews = true;
                Debuger.Log("Get Fight News Data From Server*************************");
                fightInfo = LadderNews.Deserialize(body);
                // fightNewsList and fightInfo.New now refer to the same list, so sorting it in
                // place also sorts fightInfo.New.
                fightNewsList = fightInfo.New;
                DealNews();
                if (isShowAll)
                {
                    GetAllDataInit();
                }
                else
                {
                    if (UI_carLadder.instance && UI_carLadder.instance.isShow())
                    {
                        UI_carLadder.instance.RefreshFightInfo();
                    }
                }
                break;
            case Msg.MsgId.ID_LadderRankTen:
                Debuger.Log("Get Ladder Rank From Server*************************");
                Msg.LadderRankTen ladderTen = new Msg.LadderRankTen();
                ladderTen = LadderRankTen.Deserialize(body);
                DealLaddersRank(ladderTen);
                CRUIManager.instance.Show2DUI("UI_LadderRank",true);
                break;
        }
    }


    /// <summary>
    /// Keyed by rank, so two opponents with the same rank keep only the later one.
    /// </summary>
    void DealLadders(RemLadder data)
    {
        //对应列表的顺序，根据成绩的排名。
        ladderDic.Clear();
        List<MsgLadder> ladderL= data.Ladders;
        foreach (MsgLadder ladder in ladderL)
        {
            ladderDic[ladder.Rank] = ladder;
        }
    }

    void DealNews()
    {
        // An empty list returns early, before length would be computed as -1.
        if (fightNewsList.Count == 0)
        {
            return;
        }
        // Bubble sort by ascending Time. Each pass moves the largest remaining time to index
        // length - i; for example, times 30, 10, 20 become 10, 20, 30 after two passes. Equal
        // times are not swapped, so their order is kept.
        int length = fightNewsList.Count-1;
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < (length - i); j++)
            {
                if (fightNewsList[j].Time > fightNewsList[(j + 1)].Time)
                {
                    LadderLog temp = fightNewsList[j];
                    fightNewsList[j] = fightNewsList[j + 1];
                    fightNewsList[j + 1] = temp;
                }

            }
        }
    }
    void DealLaddersRank(Msg.LadderRankTen ladderTen)
    {
        // Keeps the packet's own list object as rankList.
        rankList = ladderTen.List;
    }
    public void SendRequestForAllLadders()
    {
        // The window opens before the request is sent, so it exists when the packets come back.
        CRUIManager.instance.Show2DUI("UI_carLadder", true);
        isShowAll = true;
        // Flags are reset before sending, so arrivals from an earlier request do not count.
        isLadders = false;
        isSelf = false;
        isNews = false;
        NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_AllLadders);
    }
    public void SendRequestForLadders()
    {
       
        NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_RemLadder);

    }

    void GetAllDataInit()
    {
        Debuger.Log("Get All Enemy Data From Server*************************"+isLadders+"  :"+isSelf + "  :"+isNews);
        // All three must have arrived since the last reset; whichever arrives last triggers this
        // refresh.
        if (isLadders && isSelf && isNews)
        {
            Debuger.Log("Get All Enemy Data From Server*************************");
            UI_carLadder.instance.RefreshEnemyInfo();
            UI_carLadder.instance.RefreshSelfInfo();
            UI_carLadder.instance.RefreshFightInfo();
            // Leaving show-all mode makes later single packets refresh only their own section.
            isShowAll = false;
        }
        
    }

    public void SendFightWithOther(string enemyCID)
    {
        // The race is requested only when canStartRace accepts the current car; otherwise nothing
        // is sent.
        if (CRRaceManager.canStartRace((uint)CRCarManager.currCarInfo.car_id))
        {
            NetworkMgr.m_pSend.SEND_CG_REQ_RACE_START(CarRaceType.CRT_Ladder, 0, enemyCID, (uint)CRCarManager.currCarInfo.car_id, false);
        }
    }

    public void SendCDRequest()
    {
        NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_LadderCD);
    }
    public void SendLadderRankRequest()
    {
        NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_LadderRankTen);
    }
}
