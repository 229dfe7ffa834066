/*
 * Holds the friend list and the recommended list as static dictionaries keyed by friend ID, and
 * keeps them in step with server packets from NetworkMgr. A full friend list packet marks the list
 * as fetched and opens the friends window if it is not already showing. A recommendation packet
 * replaces the recommended list and opens its window the same way. Deletions and modifications
 * edit the friend list in place and announce the change with Messenger broadcasts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;
using Msg;

public class CRFriendManager : MonoBehaviour {

    public static CRFriendManager instance;
    public static Dictionary<uint, MsgFriend> FriendList = new Dictionary<uint, MsgFriend>();
    public static Dictionary<uint, MsgFriend> RecomList = new Dictionary<uint, MsgFriend>();
    public static bool isGetFriend = false;//请求好友是否已经获得
    void Awake()
    {
        if (instance != null)
        {
            Debuger.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
        }
        // Replaces any earlier instance after logging the duplicate; static lists are shared
        // either way.
        instance = this;
        Debuger.Log("CRFriendManager start");
    }

    // Use this for initialization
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
            case Msg.MsgId.ID_MsgFriendList:
                // The flag is set before the packet is read, so it is true even if the list turns
                // out to be empty.
                isGetFriend = true;
                MsgFriendList msgFriendList = new MsgFriendList();
                MsgFriendList.Deserialize(body, msgFriendList);
                foreach (MsgFriend msgF in msgFriendList.FriendList)
                {
                    print("###------->ff.Cid=" + msgF.Fid);
                    // Merges by Fid, so friends missing from this packet are not removed.
                    FriendList[msgF.Fid] = msgF;
                }
                //如果未打开好友界面，则打开
                if (UI_carFriends.instance != null && UI_carFriends.instance.isShow())
                {

                }
                else
                {
                    // Reached when the friends window is missing or hidden; the empty branch above
                    // leaves a window that is already shown as it is.
                    CRUIManager.instance.Show2DUI("UI_carFriends");
                    if (UI_carMain.instance!= null)
                    {
                        UI_carMain.instance.ShowType(2);    
                    }
                    
                }
                break;

            case Msg.MsgId.ID_RecomFrd:
                print("##----------->ID_RecomFrd");
                // Cleared first, unlike the friend list, so only the friends in the latest packet
                // remain.
                RecomList.Clear();
                Msg.RecomFrd re = new RecomFrd();
                RecomFrd.Deserialize(body, re);
                foreach (MsgFriend msgR in re.Friend)
                {
                    RecomList[msgR.Fid] = msgR;
                }
                if(UI_carFriendsRecommend.instance != null && UI_carFriendsRecommend.instance.isShow())
                {

                }
                else
                {
                    CRUIManager.instance.Show2DUI("UI_carFriendsRecommend");
                }
                break;
            //删除好友
            case Msg.MsgId.ID_DelFrd:
                Msg.DelFrd dF = new DelFrd();
                DelFrd.Deserialize(body, dF);
                // Removing an ID that is not present does nothing, but the broadcast below still
                // fires.
                FriendList.Remove(dF.Fid);
                Messenger.Broadcast("delFriend");
                break;
            //修改好友
            case Msg.MsgId.ID_ModifyFriends:
                Msg.ModifyFriends mF = new ModifyFriends();
                ModifyFriends.Deserialize(body, mF);
                foreach (MsgFriend msgR in mF.Friend)
                {
                    print("###------->mmf.Cid=" + msgR.Fid);
                    FriendList[msgR.Fid] = msgR;
                }
                // Sent once per packet, after all entries have been merged.
                Messenger.Broadcast("UpFriend");
                break;
        }
    }
 }
