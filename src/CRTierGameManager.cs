/*
 * Stores tier and daily-rank data sent by the server. Start registers PacketProc with NetworkMgr.
 * Each of three message IDs is deserialized into the public fields, and a Messenger event is
 * broadcast so listeners can refresh. The request methods send only a message ID, and the replies
 * come back through PacketProc.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using anysdk;
using System;
using Msg;
using VALDENOR.Car;
using System.Linq;

public class CRTierGameManager : MonoBehaviour {
	
	public static CRTierGameManager instance;
	public int CurrentTier = 1;
	public List<Msg.TierData> tierDataList;
	public List<Msg.DailyRankTen> tierRankList;
	public int _timeLeft;
	
	public DailyRankList tierData;

	public List<DailyRankTen> topTenList;
	
	public uint chooseCarID;
	
	private void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
	}
	
	protected virtual void PacketProc(int id, Stream body)
	{
		switch ((MsgId)id)
		{
		case MsgId.ID_TierDataList:
		{
			Debuger.Log("Get Self Base TierData from Server");
			TierDataList msg = new TierDataList();
			
			msg = TierDataList.Deserialize(body);
			_timeLeft = (int)msg.Time;
			tierDataList = msg.List;
			Comparison<TierData> onCompare = CompareData;
			// Ascending by Tier: tiers 3 and 1 compare as 2, so tier 1 comes first.
			tierDataList.Sort(onCompare);

			Messenger.Broadcast("SetTierValue");

		}
			break;
			
		case MsgId.ID_DailyRankList:
		{
			Debuger.Log("Get All Tier Rank from Server");
			
			tierData = DailyRankList.Deserialize(body);
			
			topTenList = tierData.List;
			print("topTenList count is " + topTenList.Count);
			
			Messenger.Broadcast("SetTierRankValue");
		}
			break;
		case MsgId.ID_AddDailyNum:
		{
			AddDailyNum tierNum = new AddDailyNum();
			tierNum = AddDailyNum.Deserialize(body);
			
			// Updates the tierData from an earlier ID_DailyRankList, so that message must have
			// arrived first.
			tierData.Num = tierNum.Num;
			tierData.Restaddnum = tierNum.Restnum;

			Messenger.Broadcast("SetTierFightNum");
		}
			break;	
		}
	}
	
	// order levels....
	public int CompareData(TierData dataA, TierData dataB)
	{
		return (int)(dataA.Tier - dataB.Tier);
	}

	/// <summary>
	/// Same ordering as CompareData.
	/// </summary>
	public int CompareRank(TierData dataA, TierData dataB)
	{
		return (int)(dataA.Tier - dataB.Tier);
	}

	public void RequestSelfTierRankInfo()
	{
		Debuger.Log("MsgId.ID_TierDataList");
		NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(MsgId.ID_TierDataList);
	}
	
	public void RequestAllTierRankData()
	{
		NetworkMgr.m_pSend.SEND_CG_REQ_MSGID(MsgId.ID_DailyRankList);
		
	}
	
}
