using UnityEngine;
using System.Collections.Generic;
using System.IO;
using VALDENOR.Car;
using Msg;

/// <summary>
/// Keeps the chat messages: public ones in pubList, private ones in both lists, and the count of
/// unread ones for the main screen's badge.
/// </summary>
public class CRChatManager : MonoBehaviour {

	public static int mainMsgNum = 0;
	public static List<Msg.Say> pubList = new List<Msg.Say>();
	public static List<Msg.Say> priList = new List<Msg.Say>();

	void Start()
	{
		NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
	}

	void OnDestroy()
	{
		if (NetworkMgr.instance)
		{
			NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
		}
	}

	protected virtual void PacketProc(int id, Stream body)
	{
		switch ((Msg.MsgId)id)
		{
			case Msg.MsgId.ID_Say:
				{
					Say msg = new Say();
					Say.Deserialize(body, msg);
					AddMsg(msg);
				}
				break;
			case Msg.MsgId.ID_SayList:
				{
					SayList msg = new SayList();
					SayList.Deserialize(body, msg);
					foreach (Say say in msg.Saylist)
					{
						AddMsg(say);
					}
				}
				break;
		}
	}

	private void AddMsg(Say msg)
	{
		pubList.Add(msg);
		if (msg.Type == 2)
		{
			priList.Add(msg);
		}
		mainMsgNum++;
		if (UI_carMain.instance != null)
		{
			UI_carMain.instance.SetMsgNum();
		}
		Messenger.Broadcast<Msg.Say>("PubMsg", msg);
		if (msg.Type == 2)
		{
			Messenger.Broadcast<Msg.Say>("PriMsg", msg);
		}
	}
}
