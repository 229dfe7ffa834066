/*
 * Keeps the client's copy of the player's state in static fields, fills and updates it from server
 * packets, and tells listeners when it changes. Start registers PacketProc with NetworkMgr and
 * starts two one-second timers. PacketProc deserializes each message by id and writes into
 * mPlayerData, the item, buff and score dictionaries, or the activity and extern records. It then
 * raises the matching private delegate or a Messenger broadcast. Most cases write into
 * mPlayerData, so they depend on an ID_PlayerData packet having arrived first. checkOil asks the
 * server to refill oil, checkBuff expires buffs by time, and the static helpers let other classes
 * read the shared state.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;
using Msg;
using VALDENOR.Car;

///<summary>
///玩家管理类  /CRPlayerManager.cs
///</summary>
public class CRPlayerManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several components exist, the last one to wake wins.
    /// </summary>
    public static CRPlayerManager instance;
    /// <summary>
    /// Null until the first ID_PlayerData packet, which replaces the whole object each time it
    /// arrives.
    /// </summary>
    public static Msg.PlayerData mPlayerData;
    /// <summary>
    /// Allocated up front; ID_Activity passes this same instance to Deserialize as the target, so
    /// handlers always receive one shared object.
    /// </summary>
    public static Msg.Activity mActivity = new Msg.Activity();
    /// <summary>
    /// Null until an ID_Extern packet arrives; each such packet assigns a new object.
    /// </summary>
    public static Msg.Extern mPlayerExtern;
    public static Msg.MsgTip mMsgTip;
    /// <summary>
    /// Keyed by item id. Entries whose Number reaches 0 are removed, so a present key means a
    /// nonzero count.
    /// </summary>
    public static Dictionary<uint, MsgItem> mItems = new Dictionary<uint, MsgItem>();
    /// <summary>
    /// Keyed by buff Type, so only one buff per type is held, and a newer buff of that type
    /// replaces the old one.
    /// </summary>
    public static Dictionary<uint, MsgBuff> mBuffs = new Dictionary<uint, MsgBuff>();
    /// <summary>
    /// Keyed by score item Id; entries here are only added or overwritten, never removed.
    /// </summary>
    public static Dictionary<uint, ScoreItem> mScoreItems = new Dictionary<uint, ScoreItem>();
    public static uint isGetVipGift;
    /// <summary>
    /// Together with lastMsgLenght this holds one pending outgoing message, which reSendMsg sends
    /// after player data arrives and then clears.
    /// </summary>
    public static byte[] lastMsgBody;
    public static int lastMsgLenght = 0;

    public delegate void PlayerInfoHandler(PlayerData playerData);
    public delegate void MoneyChangeHandler(MsgMoneyChange playerData);
    public delegate void OilChangeHandler(ModifyOil playerData);
    public delegate void No2ChangeHandler(MsgModifyNo2 playerData);
    public delegate void ExpChangeHandler(MsgModifyExp playerData);
    public delegate void ExpTipHandler(ExpChange playerData);
    public delegate void ActChangeHandler(Msg.Activity ActData);
    public delegate void ItemChangeHandler(MsgItem playerData);
    public delegate void BuffChangeHandler(MsgBuff playerData);
    public delegate void MakeHandler();

    /// <summary>
    /// Multicast delegates combined through the Add/Del methods below; each one is invoked only
    /// after a null check, so an empty list is skipped.
    /// </summary>
    private PlayerInfoHandler _PlayerInfoHandler;
    private MoneyChangeHandler _MoneyChangeHandler;
    private OilChangeHandler _OilChangeHandler;
    private No2ChangeHandler _No2ChangeHandler;
    private ExpChangeHandler _ExpChangeHandler;
    private ExpTipHandler _ExpTipHandler;
    private ActChangeHandler _ActChangeHandler;
    private ItemChangeHandler _ItemChangeHandler;
    private BuffChangeHandler _BuffChangeHandler;
    private MakeHandler _MakeHandler;
    //当前开放等级
    public static int NowOpenTier = 1;
    /// <summary>
    /// Starts at 30 and is overwritten by updateMaxOil from the VIP table once player data is
    /// known.
    /// </summary>
    public static int MAX_OIL = 30;

    //加载状态
    public static bool isLoadOk
    {
        // mActivity starts non-null, so in practice this waits for both an ID_PlayerData and an
        // ID_Extern packet.
        get
        {
            if (mActivity == null || mPlayerExtern == null || mPlayerData == null)
            {
                return false;
            }
            return true;
        }
    }
    
    void Awake()
    {
        // A duplicate is only logged; the newer component still replaces the static instance.
        if (instance != null)
        {
            Debuger.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
        }
        instance = this;
        
        Debuger.Log("CRPlayerManager start");
    }
    
    // Use this for initialization
    void Start () 
    {
        // OnDestroy removes a new delegate built from the same method. Delegates with equal target
        // and method compare equal, so that removal matches this registration.
        NetworkMgr.instance.AddDelegatePacketProc(new PacketProc(PacketProc));
        // InvokeRepeating finds the methods by name string, so renaming checkOil or checkBuff
        // silently stops the timers. Both first run after one second and then every second.
        InvokeRepeating("checkOil", 1f, 1f);
        InvokeRepeating("checkBuff", 1f, 1f);
    }
    
    void OnDestroy()
    {
        // Unity's bool conversion is false once NetworkMgr has been destroyed, as can happen
        // during shutdown, so the removal is skipped then.
        if (NetworkMgr.instance)
        {
            // 移除包处理事件
            NetworkMgr.instance.DelDelegatePacketProc(new PacketProc(PacketProc));
        }
    }

    /// <summary>
    /// The raw id is cast to MsgId. Ids without a case fall through the switch and their body is
    /// left unread.
    /// </summary>
    protected virtual void PacketProc(int id, Stream body)
    {
        switch ((MsgId)id)
        { 
            case MsgId.ID_PlayerData:
            {
                Msg.PlayerData data = new Msg.PlayerData();
                Msg.PlayerData.Deserialize(body, data);
                Debuger.Log("player data:lv=" + data.Lv);
                Debuger.Log("player data:exp=" + data.Exp);
                Debuger.Log("player data:curcar=" + data.Curcar);
                Debuger.Log("player data:oil=" + data.Oil);
                Debuger.Log("player data:nitrogen=" + data.Nitrogen);
                Debuger.Log("player data:gold=" + data.Gold);
                Debuger.Log("player data:last_login=" + data.LastLogin);
                Debuger.Log("player:=====================");
                // The new data must be stored before openTierNum and updateMaxOil run, because
                // both read mPlayerData.
                mPlayerData = data;
               
                openTierNum();
		        updateMaxOil();
                //刷新是否新手
                CRGuideManger.isNewPlayer = data.IsGuide;
                CRCarMakeManager.numCD = data.CarnumRefreshTime;
                
                anysdk.AnySDKUser.submitLoginGameRole();
                    
                //重发数据包
                reSendMsg();
                break;
            }

            case MsgId.ID_UpdatePlayerInfo:
            {
                Debuger.Log("=================ID_UpdatePlayerInfo");
                Msg.UpdatePlayerInfo data = new Msg.UpdatePlayerInfo();
                Msg.UpdatePlayerInfo.Deserialize(body, data);
                // Updates fields in place, so this packet depends on mPlayerData already being
                // set.
                mPlayerData.Nickname = data.Nickname;
                mPlayerData.Gender = data.Gender;
                CRSceneManager.instance.ChangeScene(CRSceneType.CST_Garage);
                anysdk.AnySDKUser.submitLoginGameRole();
                break;
            }
                
            case MsgId.ID_ItemsData:
            {
                Msg.ItemsData data = new Msg.ItemsData();
                Msg.ItemsData.Deserialize(body, data);
                // Merges into mItems rather than clearing it: a count of 0 removes the entry, and
                // any other count overwrites it.
                foreach(MsgItem item in data.Items)
                {
                    if(item.Number==0)
                    {
                        mItems.Remove(item.Itemid);
                    }
                    else
                    {
                        mItems[item.Itemid] = item;
                    }
                }
                break; 
            }

            case MsgId.ID_ModifyItem:
            {
                Msg.ModifyItem data = new Msg.ModifyItem();
                Msg.ModifyItem.Deserialize(body, data);
                // n1 is how much the count grew. With 3 held and 5 received, n1 = 2 and the gain
                // popup is shown. With 5 held and 2 received, n1 = 0 and nothing is shown. An
                // unknown item uses its full Number.
                foreach (MsgItem item in data.Items)
                {
                    if (item.Number == 0)
                    {      
                        mItems.Remove(item.Itemid);
                        // The existence check means the event is only broadcast when something has
                        // registered for it; the same pattern is used for the other Messenger
                        // events here.
                        if (Messenger.eventTable.ContainsKey("ItemMove"))
                        {
                            Messenger.Broadcast("ItemMove", item.Itemid);
                        }
                        item.Dirty = true;
                    }
                    else
                    {
                        uint n1 = item.Number;
                        if (mItems.ContainsKey(item.Itemid))
                        {
                            if (item.Number > mItems[item.Itemid].Number)
                            {
                                n1 = item.Number - mItems[item.Itemid].Number;
                            }
                            else
                            {
                                n1 = 0;
                            }
                        }
                        
                        if (n1 > 0)
                            UI_GainItem.instance.AddItem(item.Itemid);
                        
                        mItems[item.Itemid] = item;
                        item.Dirty = false;
                    }
                    Debuger.Log("##-------->i=" + item.Number);
                    // ItemChange fires once per item in the packet, not once per packet.
                    if (Messenger.eventTable.ContainsKey("ItemChange"))
                    {
                        Messenger.Broadcast("ItemChange");
                    }
                }
                break;
            }
            //返回道具
            case MsgId.ID_MsgBuffs:
            {
                MsgBuffs data = new MsgBuffs();
                MsgBuffs.Deserialize(body, data);
                // The bulk buff list replaces entries per type without calling _BuffChangeHandler;
                // only the single ID_MsgBuff packet notifies listeners.
                foreach (MsgBuff buff in data.Buffs)
                {
                    buff.Dirty = false;
                    mBuffs[buff.Type] = buff;
                }
                break;
            }
                //返回道具
            case MsgId.ID_MsgBuff:
            {
                MsgBuff data = new MsgBuff();
                MsgBuff.Deserialize(body, data);
                data.Dirty = false;
                mBuffs[data.Type] = data;
                if (_BuffChangeHandler != null)
                    _BuffChangeHandler(data);
                    
                break;
            }
            case MsgId.ID_MsgMoneyChange:
            {
                Msg.MsgMoneyChange data = new Msg.MsgMoneyChange();
                Msg.MsgMoneyChange.Deserialize(body, data);
                
                // Listeners run before mPlayerData is updated, so they can compare the old Silver
                // and Gold with the new values. The exp, oil and nitrogen cases follow the same
                // order.
                if(_MoneyChangeHandler!=null)
                    _MoneyChangeHandler(data);
                
                // Only gains are popped up. For example, silver going from 100 to 150 adds 50
                // under id 1001, while a drop shows nothing.
                if(UI_popupMsg.instance && mPlayerData.Silver < data.Silver)
                {
                    UI_popupMsg.instance.AddItem(1001, (int)(data.Silver - mPlayerData.Silver));
                }
                
                mPlayerData.Silver = data.Silver;
                if(UI_popupMsg.instance && mPlayerData.Gold < data.Gold)
                {
                    UI_popupMsg.instance.AddItem(1002, (int)(data.Gold - mPlayerData.Gold));
                }
                mPlayerData.Gold = data.Gold;
                break;
            }
                

            case MsgId.ID_MsgCurrentCar:
            {
                MsgCurrentCar data = new MsgCurrentCar();
                MsgCurrentCar.Deserialize(body, data);
                currCarChanger(data.Carid);
                break;
            }
                
            case MsgId.ID_MsgModifyExp:
            {
                MsgModifyExp data = new MsgModifyExp();
                MsgModifyExp.Deserialize(body, data);
                
                // Handlers still see the previous Lv and Exp in mPlayerData at this point.
                if (_ExpChangeHandler != null)
                    _ExpChangeHandler(data);

                mPlayerData.Lv = data.Lv;
                
                mPlayerData.Exp = data.Exp;
				
				CRAchiveManager.instance.Achive42();
                break;
            }
                
            case MsgId.ID_ModifyOil:
            {
                ModifyOil data = new ModifyOil();
                ModifyOil.Deserialize(body, data);

                if (_OilChangeHandler != null)
                    _OilChangeHandler(data);
                
                mPlayerData.Oil = data.Value;
                // OilCd is the time base that checkOil measures elapsed time from.
                mPlayerData.OilCd = data.Cmd;

                break;
            }
                
            case MsgId.ID_MsgModifyNo2:
            {
                MsgModifyNo2 data = new MsgModifyNo2();
                MsgModifyNo2.Deserialize(body, data);

                if (_No2ChangeHandler != null)
                    _No2ChangeHandler(data);
                mPlayerData.Nitrogen = data.Value;
                
                break;
            }
                
            case MsgId.ID_CarUpCD:
            {
                CarUpCD data = new CarUpCD();
                CarUpCD.Deserialize(body, data);
                mPlayerData.IsUp = data.IsUp;
                mPlayerData.UpgradeCd = data.Cd;

                // Listeners get no arguments and must read IsUp and UpgradeCd from mPlayerData.
                if (_MakeHandler != null)
                    _MakeHandler();
                
                break;
            }
                
            case MsgId.ID_DailyNum:
            {
                DailyNum data = new DailyNum();
                DailyNum.Deserialize(body, data);
                mPlayerData.DailyTime = data.Num;
                Messenger.Broadcast("DailyNum");
                break;
            }
                
            case MsgId.ID_Activity:
            {
                Msg.Activity.Deserialize(body, mActivity);
                if (_ActChangeHandler != null)
                {
                    _ActChangeHandler(mActivity);
                }
				
                break;
            }
				
            //当前地图id
            case MsgId.ID_CurrentMap:
            {
                CurrentMap data = new CurrentMap();
                CurrentMap.Deserialize(body, data);
                // Changing the map can change the open tier, so NowOpenTier is recomputed right
                // after.
                mPlayerData.RaceMap = data.Id;
                openTierNum();
				
				CRAchiveManager.instance.Achive43();
                break;
            }
                
            case MsgId.ID_RechargeMoney:
            {
                Msg.RechargeMoney data = new Msg.RechargeMoney();
                Msg.RechargeMoney.Deserialize(body, data);
                // The server-supplied URL parameters are passed through unchanged to the Web_Pay
                // web message.
                WebManager.Web_SendMessage("Web_Pay",new object[]{data.UrlParams});
                break;
            }

            case MsgId.ID_MsgTip:
            {
                mMsgTip= new Msg.MsgTip();
                Msg.MsgTip.Deserialize(body, mMsgTip);
                
                Debuger.Log("*********---------->>>"+mMsgTip.Tip+","+mMsgTip.Value);
                break;
            }

            //当前完成赛事奖励 -1 为没有赛事奖励 1为竞速点赛事奖励 2 为有车大叔赛事奖励
            case MsgId.ID_CurEventReward:
            {
                Msg.CurEventReward data = new Msg.CurEventReward();
                Msg.CurEventReward.Deserialize(body, data);
                mPlayerData.EventReward = data.Val;
                UI_carLiveness.instance.ChangeBox();
                
                break;
            }

            
            case MsgId.ID_VipRecharge:
            {
                Msg.VipRecharge data = new Msg.VipRecharge();
                data = Msg.VipRecharge.Deserialize(body);
                mPlayerData.Vip = data.Lv;
                mPlayerData.RechargeGold = data.Pay;
                // A new VIP level can change the oil cap, so MAX_OIL is recomputed from the
                // updated Vip.
                updateMaxOil();
				if(Messenger.eventTable.ContainsKey("VipRecharge"))
				{                                        
					Messenger.Broadcast("VipRecharge");
				}
                break;
            }

            case MsgId.ID_ScoreItems:
            {
                ScoreItems data = new ScoreItems();
                ScoreItems.Deserialize(body, data);
                foreach (ScoreItem item in data.Items)
                {
                    mScoreItems[item.Id] = item;
                }
                break;
            }

            case MsgId.ID_Extern:
            {
                // A fresh object is created for every packet, then the VIP, oil, count and gift
                // listeners are all told to refresh.
                mPlayerExtern = new Extern();
                Msg.Extern.Deserialize(body, mPlayerExtern);
                isGetVipGift = mPlayerExtern.IsGet;

                if (Messenger.eventTable.ContainsKey("VipRecharge"))
                {
                    Messenger.Broadcast("VipRecharge");
                }

                if (Messenger.eventTable.ContainsKey("OilNumChange"))
                {
                    Messenger.Broadcast("OilNumChange");
                }

                if (Messenger.eventTable.ContainsKey("TimNumChange"))
                {
                    Messenger.Broadcast("TimNumChange");
                }
                if (Messenger.eventTable.ContainsKey("VipGet"))
                {
                    Messenger.Broadcast("VipGet");
                }
				break;
			}
				
            case MsgId.ID_RaceGift:
            {
				RaceGift data = new RaceGift();
				RaceGift.Deserialize(body, data);
				mPlayerData.GiftStatus = data.GiftStatus;
				Debuger.Log("Server GiftState is : " + data.GiftStatus);

                if (Messenger.eventTable.ContainsKey("MapGiftState"))
				{
                    Messenger.Broadcast("MapGiftState");
				}
				break;
			}
				
            //广播
            case MsgId.ID_BroadCast:
            {
				BroadCast data = new BroadCast();
				BroadCast.Deserialize(body, data);
                // The cast happens before the subtraction, so Priority 1 becomes 0 and Priority 0
                // becomes -1.
                UI_carServerMsg.instance.pushmsg(data.Msg, (int)data.Priority - 1);
				break;
			}

				
            //通知文字
            case MsgId.ID_Tip:
            {
                Debuger.Log("==========================ID_Tip==================================");
                Msg.Tip data = new Tip();
                data = Msg.Tip.Deserialize(body, data);
                Debuger.Log("==========================data=" + data.Id);
                // Ids 10 and 11 forward the whole Tip to listeners, id 12 shows notice 257, and
                // any other id is ignored.
                switch(data.Id)
                {
            //有强化材料可以强化
                    case 10:
                    case 11:
                    {
                        if(Messenger.eventTable.ContainsKey("newCarSighTip"))
                        {
                            Messenger.Broadcast("newCarSighTip", data);
                        }
                        break;
                    }
                    case 12://天空球可以翻牌了
                    {
                        UI_Notice.instance.ShowMsg(257);
                        break;
                    }

                }
				break;
			}

            //竞速点发来的助协征求回应                
            case MsgId.ID_AddLadderNum:
            {
                Msg.AddLadderNum data = new AddLadderNum();
                data = Msg.AddLadderNum.Deserialize(body);

                if (Messenger.eventTable.ContainsKey("LadderFightNum"))
                {
                    // The deserialized AddLadderNum is passed as the broadcast argument.
                    Messenger.Broadcast("LadderFightNum", data);
                }

				break;				
			}
        }
    }
	
    
    /// <summary>
    /// Sends the stored message through NetworkMgr.sock with its stored length, then clears both
    /// fields so it is sent at most once. Nothing is sent if the length is 0 or the buffer is null.
    /// </summary>
    private void reSendMsg()
    {
        if(lastMsgLenght > 0 && lastMsgBody != null)
        {
            byte[] body = new byte[System.Math.Max(1024, 4 + lastMsgLenght)];
            System.Array.Copy(lastMsgBody, 0, body, 4, lastMsgLenght);
            NetworkMgr.sock.AddSendData(lastMsgBody, lastMsgLenght);
            lastMsgLenght = 0;
            lastMsgBody = null;
        }
    }

	/// <summary>
	/// Ids above 10451 give tier 10 and ids below 10011 give tier 1, both without a config lookup.
	/// Ids in between take the tier from cfg_Races; for example, 10460 gives 10 and 0 gives 1.
	/// </summary>
	public void openTierNum()
	{
		uint raceId = mPlayerData.RaceMap;

		if(raceId > 10451)
		{
			NowOpenTier = 10;
            return;
		}

        if (raceId < 10011)
		{
			NowOpenTier = 1;
			return;
		}

		uint tier = (uint)CRConfigManager.cfg_Races[raceId].tier;

		NowOpenTier = (int)tier;
	}

    /// <summary>
    /// Stores the new car, puts the garage scene back into its garage state, shows that car and the
    /// main UI. When GuideState is 2, it also opens guide step 2011.
    /// </summary>
    private void currCarChanger(uint carID)
    {
        mPlayerData.Curcar = carID;
        CRSceneGarage.instance.changeState(SceneState.SS_Garage);
        CRCarManager.instance.ChangeShowCar(carID);
        CRUIManager.instance.Show2DUI("UI_carMain");

        if (mPlayerData.GuideState == 2)
        {
            CRGuideManger.instance.GuideShow(2011);
        }
    }

    /// <summary>
    /// 玩家最大油量
    /// </summary>
	public void updateMaxOil()
	{
		// Reads entry 8 of the VIP-effect row for the current Vip level as the new cap. Oil
		// listeners then receive a ModifyOil with only Value set, so they can redraw against the
		// new cap.
		uint vip = mPlayerData.Vip;
		uint maxOil = (uint)CRConfigManager.vipEffectDic[vip][8u];
		MAX_OIL = (int)maxOil;

		if(_OilChangeHandler != null)
		{
            ModifyOil data = new ModifyOil();
            data.Value = mPlayerData.Oil;
			_OilChangeHandler(data);
		}
	}
    
    /// <summary>
    /// Runs every second. While Oil is below MAX_OIL and more than 1800 time units have passed
    /// since OilCd, it sends the oil request again on every tick, until an ID_ModifyOil reply moves
    /// OilCd or raises Oil.
    /// </summary>
    private void checkOil()
    {
        if(mPlayerData != null && mPlayerData.Oil < MAX_OIL)
        {
            double t1 = CRTimeManager.getNowTime() - mPlayerData.OilCd;
            if (t1 > 1800)
            {
                //发送修复油量包
                NetworkMgr.m_pSend.SEND_CG_REQ_OIL_CHANGE(1, 2);
            }
        }
    }

    /// <summary>
    /// Expired buffs are gathered into a list first and removed afterwards, because removing from a
    /// Dictionary while enumerating its Values throws.
    /// </summary>
    private void checkBuff()
    {
        if(mPlayerData == null)
        {
            return;
        }
        List<MsgBuff> list1 = new List<MsgBuff>();
        foreach (MsgBuff buff in mBuffs.Values)
        {
            double ks1 = ((double)buff.Time) - CRTimeManager.getNowTime();
            // A buff counts as expired once its Time is at or before now. It is then marked Dirty
            // and passed to listeners so they can drop its effect.
            if (ks1 <= 0)
            {
                list1.Add(buff);
            }
        }

        foreach (MsgBuff buff in list1)
        {
            mBuffs.Remove(buff.Type);
            buff.Dirty = true;
            if (_BuffChangeHandler != null)
                _BuffChangeHandler(buff);
        }
    }

    /// <summary>
    /// Returns 1 when no buff of this type is active. Otherwise the cast binds before the division,
    /// so this is integer division: a config value of 150 gives 1, and 200 gives 2.
    /// </summary>
    public static int getBuffEffect(BuffType type)
    {
        int ret = 1;
        uint key = (uint)type;

        if (mBuffs.ContainsKey(key))
        {
            ret = (int)CRConfigManager.cfg_item[mBuffs[key].Buffid].value / 100;
        }

        return ret;
    }

    /// <summary>
    /// A missing item returns 0, matching the rule that zero-count items are removed from mItems.
    /// </summary>
    public static uint countItemNum(uint itemId)
    {
        if(mItems.ContainsKey(itemId))
        {
            return mItems[itemId].Number;
        }

        return 0;
    }

    //获取打造车剩余时间
    public static double getCarUpgradeCd()
    {
        // The remaining time is clamped at 0, so a finished or past upgrade never reports a
        // negative wait.
        double zd1 = 0;
        zd1 = mPlayerData.UpgradeCd - CRTimeManager.getNowTime();
        if (zd1 < 0)
            zd1 = 0;
        return zd1;
    }


    /// <summary>
    /// Each Add/Del pair combines or removes a listener on one of the private multicast delegates.
    /// </summary>
    public void AddPlayerInfoHandler(PlayerInfoHandler handler)
    {
        _PlayerInfoHandler += handler;
    }

    public void DelPlayerInfoHandler(PlayerInfoHandler handler)
    {
        _PlayerInfoHandler -= handler;
    }

    public void AddMoneyChangeHandler(MoneyChangeHandler handler)
    {
        _MoneyChangeHandler += handler;
    }

    public void DelMoneyChangeHandler(MoneyChangeHandler handler)
    {
        _MoneyChangeHandler -= handler;
    }

    public void AddOilChangeHandler(OilChangeHandler handler)
    {
        _OilChangeHandler += handler;
    }

    public void DelOilChangeHandler(OilChangeHandler handler)
    {
        _OilChangeHandler -= handler;
    }

    public void AddNo2ChangeHandler(No2ChangeHandler handler)
    {
        _No2ChangeHandler += handler;
    }

    public void DelNo2ChangeHandler(No2ChangeHandler handler)
    {
        _No2ChangeHandler -= handler;
    }

    public void AddMakeHandler(MakeHandler handler)
    {
        _MakeHandler += handler;
    }

    public void DelMakeHandler(MakeHandler handler)
    {
        _MakeHandler -= handler;
    }

    public void AddExpChangeHandler(ExpChangeHandler handler)
    {
        _ExpChangeHandler += handler;
    }

    public void DelExpChangeHandler(ExpChangeHandler handler)
    {
        _ExpChangeHandler -= handler;
    }

    public void AddExpTipHandler(ExpTipHandler handler)
    {
        _ExpTipHandler += handler;
    }

    public void DelExpTipHandler(ExpTipHandler handler)
    {
        _ExpTipHandler -= handler;
    }

    public void AddActChangeHandler(ActChangeHandler handler)
    {
        _ActChangeHandler += handler;
    }

    public void DelActChangeHandler(ActChangeHandler handler)
    {
        _ActChangeHandler -= handler;
    }

    public void AddItemChangeHandler(ItemChangeHandler handler)
    {
        _ItemChangeHandler += handler;
    }

    public void DelItemChangeHandler(ItemChangeHandler handler)
    {
        _ItemChangeHandler -= handler;
    }

    public void AddBuffChangeHandler(BuffChangeHandler handler)
    {
        _BuffChangeHandler += handler;
    }

    public void DelActChangeHandler(BuffChangeHandler handler)
    {
        _BuffChangeHandler -= handler;
    }

    //返回选择车解锁需要
    public int returnLock() 
    {
        // Maps five specific RaceMap values to keys 1 through 5; any other value also yields 5.
        int Key = 0;
        uint RaceId = mPlayerData.RaceMap;
        if (RaceId == 101013)
        {
            Key = 1;
        }
        else if (RaceId == 101023)
        {
            Key = 2;
        }
        else if (RaceId == 101033)
        {
            Key = 3;
        }
        else if (RaceId == 101043)
        {
            Key = 4;
        }
        else if (RaceId == 101053)
        {
            Key = 5;
        }

        else
        {
            Key = 5;
        }
           
        return Key;
    }
}
