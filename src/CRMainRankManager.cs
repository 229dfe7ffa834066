/*
 * Requests the level ranking from the server and stores the reply: the player's own rank and the
 * list of rank entries. When the reply arrives, it broadcasts mainLvRank through Messenger so
 * listeners can read rankDataList and myRank.
 */
using UnityEngine;

using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;
using Msg;
using System.Collections.Generic;
public class CRMainRankManager : MonoBehaviour {
    
    public static CRMainRankManager instance;
    /// <summary>
    /// Each reply's list replaces this one; entries are not merged.
    /// </summary>
    public List<Msg.LvRankMsg> rankDataList;
    public uint myRank;
	// Use this for initialization
	void Awake () {
        instance = this;
	}

    void Start() {
        NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
    }
	
    protected virtual void PacketProc(int id, Stream body)
    {
        switch((Msg.MsgId)id)
        { 
            case Msg.MsgId.ID_LvRank:
                Debuger.Log("Get Main Rank Data From Server");
                Msg.LvRank lvRank = new Msg.LvRank();
                lvRank= Msg.LvRank.Deserialize(body);
                myRank = lvRank.Myrank;
                rankDataList = lvRank.Rankmsg;
                Debuger.Log("server rank count is : " + rankDataList.Count);
                // The broadcast comes after both fields are set, so listeners see data from the
                // same reply.
                Messenger.Broadcast("mainLvRank");
                break;
            default:
                break;
        }
    }

    public void SendMainRankListRequest()
    {
        Debuger.Log("Request Main Rank Data From Server");
        // Only sends the request; the fields change when the ID_LvRank reply reaches PacketProc.
        NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(Msg.MsgId.ID_LvRank);
    }
}
