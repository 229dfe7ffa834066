/*
 * Keeps process-wide caches of gift item IDs, event records by ID and action news by ID, and fills
 * them from server packets. The component adds PacketProc to NetworkMgr in Start and removes it in
 * OnDestroy, so packets reach it only between those calls. The caches are static, so they outlive
 * the component and UI code reads them through the class. After each news update, the gift
 * button's notify marker is set from whether any news is still cached.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;
using Msg;

public class CREventManager : MonoBehaviour
{

    /// <summary>
    /// Holds the last instance to run Awake; a second instance logs an error but still replaces it.
    /// </summary>
    public static CREventManager instance;
    /// <summary>
    /// Each Presents packet appends to this list and nothing here clears it, so a repeated item ID
    /// appears more than once.
    /// </summary>
    public static List<uint> GiftItems=new List<uint>();
    /// <summary>
    /// Entries are replaced by ID and never removed here, so a later packet for an ID overwrites
    /// the earlier one.
    /// </summary>
    public static Dictionary<uint, MsgEvent> mEvents = new Dictionary<uint, MsgEvent>();
    public static Dictionary<uint, ActionNews> mActionNews = new Dictionary<uint, ActionNews>();

    void Awake()
    {
        if (instance != null)
        {
            Debuger.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
        }
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Registration happens in Start rather than Awake, so NetworkMgr.instance is expected to
        // exist by then.
        NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
    }

    void OnDestroy()
    {
        // Guarded with Unity's bool check, which is false for a destroyed object, since NetworkMgr
        // may already be gone during teardown.
        if (NetworkMgr.instance)
        {
            NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
        }
    }
    /// <summary>
    /// Receives every packet id that NetworkMgr dispatches; ids not listed here fall through the
    /// switch and are ignored.
    /// </summary>
    protected virtual void PacketProc(int id, Stream body)
    {
        switch ((Msg.MsgId)id)
        {
            case Msg.MsgId.ID_Presents:
                Msg.Presents pre = new Msg.Presents();
                Msg.Presents.Deserialize(body, pre);
                foreach (var item in pre.Items)
                {
                    GiftItems.Add(item.Itemid);
                }
                break;
            case Msg.MsgId.ID_MsgEvents:
                Msg.MsgEvents msgEvents = new Msg.MsgEvents();
                Msg.MsgEvents.Deserialize(body, msgEvents);
                foreach (var item in msgEvents.Events)
                {
                     // The bulk list merges into the cache, so IDs missing from the packet keep
                     // their old entries.
                     mEvents[item.Id] = item;
                   
                }
               
                 break;
            case Msg.MsgId.ID_MsgEvent:
                Msg.MsgEvent msgEvent = new Msg.MsgEvent();
                Msg.MsgEvent.Deserialize(body, msgEvent);
                mEvents[msgEvent.Id] = msgEvent;
                //如果界面正打开就刷新活跃不框
                if (CRUIManager.isUIExist("UI_carLiveness"))
                {
                    // isUIExist alone is not enough, because the window can exist while hidden;
                    // only a shown window is refreshed.
                    if (UI_carLiveness.instance.isShow())
                    {
                        UI_carLiveness.instance.ChangeValue(msgEvent.Id);
                        UI_carLiveness.instance.ChangeBox();
                    }
                }
                break;
			case Msg.MsgId.ID_ActionNewsList:
				Msg.ActionNewsList actionNewsList = new Msg.ActionNewsList ();
				Msg.ActionNewsList.Deserialize (body, actionNewsList);
			foreach (var item in actionNewsList.News) {
					mActionNews[item.Id] = item;
			
			}
			print("news num==============>"+mActionNews.Count);
				if (UI_carButtons.instance != null) {
				// The marker tracks whether any news is cached after the merge, not whether this
				// packet carried news.
				if (mActionNews.Count>0) {	
					UI_carButtons.instance.toggleNotify (UI_carButtons.BtnIdx.Btn_Gift,true);
				}
				else
				{
					UI_carButtons.instance.toggleNotify (UI_carButtons.BtnIdx.Btn_Gift,false);
				}		
				}
			 break;  
		case Msg.MsgId.ID_ActionNews:
			Msg.ActionNews actionNew = new Msg.ActionNews ();
			Msg.ActionNews.Deserialize (body, actionNew);
			// Actiontype 0 or 3 removes the entry, and any other type inserts or replaces it.
			// Removing an ID that is not cached just returns false.
			if (actionNew.Actiontype==0||actionNew.Actiontype==3) {	
				mActionNews.Remove(actionNew.Id);
				// This checks the registered UI script table rather than the instance, so the gift
				// window is updated only once it has been created.
				if (CRUIManager.mUIScript.ContainsKey("UI_carGift"))
				{
					UI_carGift.instance.SetCount();
				}
			}
			else
			{
					mActionNews[actionNew.Id] = actionNew;
				if (CRUIManager.mUIScript.ContainsKey("UI_carGift"))
				{
					UI_carGift.instance.SetNew(actionNew.Id);
				}
			}
			// The marker is re-evaluated after the add or remove; for example, removing the last
			// entry leaves Count at 0 and clears the marker.
			if (UI_carButtons.instance != null) {
				if (mActionNews.Count>0) {	
					UI_carButtons.instance.toggleNotify (UI_carButtons.BtnIdx.Btn_Gift,true);
				}
				else
				{
					UI_carButtons.instance.toggleNotify (UI_carButtons.BtnIdx.Btn_Gift,false);
				}		
			}
			break;
					
		}
    }
}
