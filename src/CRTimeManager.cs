/*
 * Estimates server time: each MsgServerTime packet records the server timestamp and the local
 * Time.time, and getNowTime adds the seconds elapsed since then. The handler is registered in
 * Start and removed in OnDestroy.
 */
using UnityEngine;
using System.IO;

public class CRTimeManager : MonoBehaviour
{
	
	public static uint serverTime = 0;
	public static float startTime = 0;
	
	public static double getNowTime()
	{
		// Example: serverTime 1000 received at Time.time 5, read at 12.5, gives 1007.5; before any
		// packet it returns Time.time.
		return (double)serverTime + (Time.time - startTime);
	}
	
	public static CRTimeManager instance;
	private void Awake()
	{
		if (instance != null) {
			Debuger.LogError(GetType().ToString()+" more than one! at GameObject:"+ this.gameObject);
		}
		instance = this;
	}
	
	void Start()
	{
		NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
	}
	
	private void OnDestroy()
	{
		if (NetworkMgr.instance)
			NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
	}
	
	protected virtual void PacketProc(int id, Stream body)
	{
		switch ((Msg.MsgId)id)
		{
		case Msg.MsgId.ID_MsgServerTime:
			{
				Msg.MsgServerTime tMsg = new Msg.MsgServerTime();
				Msg.MsgServerTime.Deserialize(body, tMsg);
				serverTime = tMsg.Servertime;
				startTime = Time.time;
				break;
			}
		}
	}
}
