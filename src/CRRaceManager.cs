/*
 * Keeps the race session's state in static fields and drives races from server packets, which
 * PacketProc receives once Start has registered it with NetworkMgr. A map-data packet fills
 * LevelDatas and the tier. A race-start packet sets the race type, level, car and ghost data,
 * fills foeInfo and loads the race scene through CRSceneManager. A result packet records first
 * clears in mapClears and either opens the result UI or queues a quick-fight result. Outgoing
 * requests go through NetworkMgr.m_pSend, and their answers arrive later through PacketProc.
 */
using UnityEngine;
using System.Collections.Generic;
using VALDENOR.Car;
using VALDENOR.Car.Protocol;

public class CRRaceManager : MonoBehaviour
{
	public static uint currTier; // current tier  before fight.
	public static uint currLevel = 0;
	public static uint smallMap = 0;
	public static uint bigmap_chooseIndex = 0;
	public static bool isGearboxAuto;
	public static CarRaceType raceType; 
	public static uint raceCarID = 0;
	public static string ghostCarOperation;
	
	/// <summary>
	/// Replaced by a new object on every result packet, so other code should read it again after
	/// each result.
	/// </summary>
	public static Msg.RaceMapResult raceResult = new Msg.RaceMapResult();
	public static float aiCarEndTime = -1;
	public static List<int> raceScore = new List<int>();
	public static Msg.AnsRaceRank friendsInfo = new Msg.AnsRaceRank();
	
	public static CRRaceManager instance;

	/// <summary>
	/// Keyed by race id. Entries are overwritten by map-data packets and ChangeTime and are never
	/// removed in this class.
	/// </summary>
	public static Dictionary<uint, RaceInfo> LevelDatas = new Dictionary<uint, RaceInfo>();   //  level info

	public Msg.MsgDailyRandom randomRace;

	public static List<Msg.LadderDB> heroList = new List<Msg.LadderDB>();
	public static List<Msg.LadderDB> ownList = new List<Msg.LadderDB>();
	public static string VsFriendID = string.Empty;
	public static Dictionary<uint, uint> myTierRank = new Dictionary<uint, uint>();
	public static int TierUpTime = 0;
	public static uint RandomNum = 0;
	
	public static string foeHeadUrl = string.Empty;
	public static string foeName = string.Empty;
	public static oTherInfo foeInfo = new oTherInfo();
	public List<Msg.RaceBest> bestRecordList;

	/// <summary>
	/// Keyed by race id of a cleared race; every value stored in this class is true, so only the
	/// presence of a key matters.
	/// </summary>
	public static Dictionary<uint, bool> mapClears = new Dictionary<uint, bool>();

	public bool isGetMapClears;
    /// <summary>
    /// Reset at the start of every result packet, so the flag only describes the latest result.
    /// </summary>
    public bool isPlayUnlockBigLevel = false;   //current result, set to true if play unLock big level
    /// <summary>
    /// This class only appends to it, once for each quick-fight result.
    /// </summary>
    public List<Msg.RaceMapResult> fastFightList = new List<Msg.RaceMapResult>();//for store fast fight's result
	private void Awake()
	{
		// A second instance only logs an error and then still replaces the static reference.
		if ( instance != null )
		{
			Debug.LogError( this.GetType().ToString() + " more than one! at GameObject:" + this.gameObject );
		}
		
		instance = this; 
	}


	private void Start()
	{
		NetworkMgr.instance.AddDelegatePacketProc( PacketProc );
	}

	private void OnDestroy()
	{
		// Unity's object null check skips the removal when the network manager has already been
		// destroyed, for example at shutdown.
		if( NetworkMgr.instance )
			NetworkMgr.instance.DelDelegatePacketProc( PacketProc );
	}


	////-----------------------------------
	public static RaceLimit canRaceTheLevel( uint id )
	{
		// The indexer throws when id is not a configured race. The player level is checked before
		// the car tier, so a player who fails both checks gets RL_LV.
		CRConfigManager.RaceInfo r = CRConfigManager.cfg_Races[ id ];
		if ( CRPlayerManager.mPlayerData.Lv < r.level )
			return RaceLimit.RL_LV;
		
		if ( CRConfigManager.cfg_Cars[CRCarManager.currCarInfo.car_id].car_tier != r.tier )
			return RaceLimit.RL_Tier;
		
		return RaceLimit.RL_None;
	}

	public static bool canStartRace(uint carID )
	{
		CRConfigManager.CarObj cfg_car = CRConfigManager.cfg_Cars[carID];
		int oil = (int)cfg_car.car_fuel;
		
		// Fuel is checked before repair state; the first failing check shows its notice and
		// returns false without checking the rest.
		if ( CRPlayerManager.mPlayerData.Oil < oil )
		{
			UI_Notice.instance.ShowMsg( 55 );
			return false;
		}

		CRCarManager.CarInfo info = CRCarManager.ownCars[carID];
		if( info.carData.Carsdb.RepairState > 0 )
		{
			UI_Notice.instance.ShowMsg( 56 );
			return false;
		}
		
		return true;
	}
	
	public static CRConfigManager.RaceInfo getCurrRaceInfo()
	{
		// Returns null for an unconfigured currLevel. The callers in this class read .model
		// straight away, so currLevel must name a configured race before they run.
		if(CRConfigManager.cfg_Races.ContainsKey( currLevel ) )
			return CRConfigManager.cfg_Races[ currLevel ];
		else
		{
			Debug.LogError( "Error:getCurrRaceInfo="+ currLevel );
			return null;
		}
	}

	// Store the best time of the current level
	public static void ChangeTime( uint nTime )
	{
		// A new entry replaces the old one, so any best-friend name stored for this level is reset
		// to empty.
		RaceInfo newinfo = new RaceInfo();
		newinfo.race_id = currLevel;
		newinfo.race_bestfriend = string.Empty;
		newinfo.race_besttime = nTime;
		LevelDatas[ currLevel ] = newinfo;
	}

	public static void beginTheRace()
	{
		beginTheRace( getCurrRaceInfo().model );
	}
	public static void beginTheRace( string sceneName )
	{
		CRSceneManager.instance.ChangeScene( sceneName, CRSceneType.CST_Race );
	}

	protected virtual void PacketProc( int id, System.IO.Stream body )
	{
		switch( ( Msg.MsgId )id )
		{
		case Msg.MsgId.ID_MsgMapData:
		{
			Msg.MsgMapData mapdata = new Msg.MsgMapData();
			Msg.MsgMapData.Deserialize( body, mapdata );	
			// Only the maps in the packet are written; maps missing from the packet keep their
			// earlier LevelDatas entries.
			foreach ( Msg.RaceMap map in mapdata.Maps )
			{
				Debuger.Log ( "$$$$$$$$$$$$$$$$$$$$$mm id is : " + map.Mapid );
				RaceInfo info = new RaceInfo();
				info.race_id = map.Mapid;
				info.race_bestfriend = string.Empty;
				info.race_besttime = map.Time;
				LevelDatas[ map.Mapid ] = info;

				Debuger.Log ( "race_id : " + map.Mapid + "     race_bestfriend : " + info.race_bestfriend + "        race_besttime : " + map.Time +"  curTier : " + mapdata.Tier);
			}			
			currTier = mapdata.Tier;
			break; 
		}
		case Msg.MsgId.ID_RaceMapStart:
			{
				Msg.RaceMapStart rms = new Msg.RaceMapStart();
				Msg.RaceMapStart.Deserialize( body, rms );
				
				raceType = ( CarRaceType )rms.Type;
				currLevel = rms.Id;
				ghostCarOperation = rms.Value;
				raceCarID = rms.Carid;
				Debuger.Log( "--currLevel---"+ currLevel + "=="+ ghostCarOperation );
				// A ladder race with no ghost data is run as CRT_TestLadder.
				if ( raceType == CarRaceType.CRT_Ladder && System.String.IsNullOrEmpty( ghostCarOperation ) )
				{
					raceType = CarRaceType.CRT_TestLadder;
				}
				// A null or empty Value from the server counts as no ghost data.
				if( !System.String.IsNullOrEmpty( ghostCarOperation ) )
				{
					// Foe type 2 means a ghost is present and uses the opponent identity sent by
					// the server; for a daily race the identity is replaced with the player's own.
					foeInfo.type = 2;
					foeInfo.oName = rms.Playername;
					foeInfo.oSex = rms.Gender;
					foeInfo.Figureurl = rms.Figureurl;
					
					if( raceType == CarRaceType.CRT_Daily )
					{ 
						foeInfo.oSex=CRPlayerManager.mPlayerData.Gender;
						foeInfo.Figureurl = CRPlayerManager.mPlayerData.Figureurl;
						foeInfo.oName = CRPlayerManager.mPlayerData.Nickname;
					}
				}
				else
				{
					// Without ghost data, levels above 101010 get foe type 1 with the level stored
					// as raceID, and all others get type 3.
					if( currLevel > 101010 )
					{
						foeInfo.type = 1;
						foeInfo.raceID = currLevel;
					}
					else
					{
						foeInfo.type = 3;
					}
				}
				
				// Loads the race scene for the level just set from the packet.
				CRConfigManager.RaceInfo ri = getCurrRaceInfo();
				beginTheRace( ri.model );
			}
			break;
		case Msg.MsgId.ID_RaceMapResult:
			{
				raceResult = new Msg.RaceMapResult();
				Msg.RaceMapResult.Deserialize( body, raceResult );
				
				Debuger.Log ( "********************************************" );
				Debuger.Log ( "********                                                       *****" );
				Debuger.Log( "--RaceMapResult---"+ raceResult.Type );
				Debuger.Log ( "--RaceMapResult ---- race Type---" + raceType );
				Debuger.Log ( "--RaceMapResult ---- race id---" + raceResult.Raceid );
				Debuger.Log ( "--RaceMapResult ---- Time ---" + raceResult.Time );
				Debuger.Log ( "--RaceMapResult ---- perfect start ---" + raceResult.Start);
				Debuger.Log ( "--RaceMapResult ---- perfect shift ---" + raceResult.Shift);
				Debuger.Log ( "********                                                       *****" );
				Debuger.Log ( "********************************************" );

				isPlayUnlockBigLevel = false;
				//如果该关没有通过 并且这次是胜利 就更新数据
				if( raceResult.Type == 1 && !mapClears.ContainsKey( raceResult.Raceid ) && raceResult.Result == 1 )
				{
					mapClears.Add( raceResult.Raceid, true );
					Debuger.Log ( "add new raceid is : " + raceResult.Raceid );
                    //解锁大关的弹框提示，但是要出现在获取奖励弹框之后，根据这个值来判断，在提示框关闭时弹出解锁小关提示

					uint curChapter = raceResult.Raceid / 1000 - 100;
					uint curLevel = raceResult.Raceid % 1000 / 10;
					
					Debuger.Log ( "big level is : " + curChapter + "          small level is " + curLevel );

					if( curChapter < 9 && curLevel == 9)
					{
						isPlayUnlockBigLevel = true;
                        Debuger.Log("set isPlayUnlockBigLevel to true");
					}

				}
			
				
				Debuger.Log ( "raceResult.QuickStart : " + raceResult.QuickStart);
				// A normal race opens the result UI; a quick-fight result is queued in
				// fastFightList and announced with a broadcast instead.
				if( raceResult.QuickStart == false )//first time to fight or not fast fight
				{
					CRUIManager.instance.Show2DUI( "UI_carResult" );
                }
				else
				{          
                    fastFightList.Add(raceResult);
					Messenger.Broadcast( "UI_carFightQuick" ); //only for fast fight, wait for the result
				}
			}
			break;
		case Msg.MsgId.ID_AnsRaceRank:
			{
				// Replaced before the report UI opens, so the report always reads the newest rank
				// data.
				friendsInfo = new Msg.AnsRaceRank();
				Msg.AnsRaceRank.Deserialize( body, friendsInfo );
			
				print( "friendsInfo="+ friendsInfo.Friend.Count );
				CRUIManager.instance.Show2DUI( "UI_carReport" );
				CRUIManager.instance.HideUI( "UI_carDial" );
				break;
			}
		case Msg.MsgId.ID_MapRaces:
		{
			Msg.MapRaces races = Msg.MapRaces.Deserialize(body);
				RandomNum = races.RandomNum;
				// The server's list replaces all local clear data.
				SetMapClears(races.Raceids);
		break;
		}
		case Msg.MsgId.ID_MsgDailyRandom:
			Debuger.Log( "Get the current RandomGame info" );
			// The data is stored before the broadcast so listeners read the new value.
			randomRace = Msg.MsgDailyRandom.Deserialize(body);
			Messenger.Broadcast( "RefreshRandomGame" );
			break;
		case Msg.MsgId.ID_MsgRaceBest:
			Msg.MsgRaceBest mrb = new Msg.MsgRaceBest();
			mrb = Msg.MsgRaceBest.Deserialize(body);
			bestRecordList = mrb.Racebest;
			Messenger.Broadcast( "carFightBestRecord" );
			break;
		case Msg.MsgId.ID_MsgTip:
		{
			Msg.MsgTip icMsg = Msg.MsgTip.Deserialize( body );
			if( icMsg.Tip == 5 )//iChain不够用
			{
				// Tip 5 shows a notice whose callback switches to the garage scene.
				UI_Notice.instance.ShowMsgA( CRConfigManager.mWords[250],new UI_Notice.ResultHandle( OnChangeToGarge ) );
			}
			break;
		}
	    }
}
	public void OnChangeToGarge( int type )
	{
		CRSceneManager.instance.ChangeScene( CRSceneType.CST_Garage );
	}

	private void SetMapClears(List<uint> list)
	{
		// Clearing first makes the set match the list exactly. A duplicate id in the list makes
		// Dictionary.Add throw.
		mapClears.Clear();
		foreach( uint raceId in list )
		{
			mapClears.Add( raceId, true);
		}
	    if (UI_newCarMap.instance!=null&&UI_newCarMap.instance.isShow()) {
			UI_newCarMap.instance.ChooseSection();
		}
	}

	/// <summary>
	/// Rebuilds the friend ranking after a race without asking the server. Entries between the new
	/// rank and the player's old rank move down one place, and the player gets a new entry at
	/// raceResult.Myrank with the better of the old and new times. Example: new rank 2 and old rank
	/// 4 turn ranks 2 and 3 into 3 and 4, drop the old own entry and add the player at 2. The rank
	/// objects from the old list are changed in place.
	/// </summary>
	private static void updateFriendList(Msg.RaceMapResult raceResult)
	{
		Msg.AnsRaceRank newFriendinfo = new Msg.AnsRaceRank();
		newFriendinfo.Friend = new List<Msg.RaceRank>();
		
		Msg.RaceRank myinfo = null;
		//先查出自己的信息，保存在自己的复制到list里
		foreach ( Msg.RaceRank raceranktoself in  friendsInfo.Friend) 
		{
			if (raceranktoself.Openid == NetworkMgr.instance.OpenID) 
			{
				myinfo=raceranktoself;
			}
		}
		//在检查其他用户的信息，比较自己和其他人的信息，依次保存进list
		foreach ( Msg.RaceRank rankinfo in  friendsInfo.Friend) 
		{
			// When the player was not ranked before, entries at or below the new rank move down
			// one and are kept only if their old index is under 5, so the new list ends at index
			// 5.
			if (myinfo==null) 
			{
				//如果自己原来没有进入排行榜，只取前5名
				if (rankinfo.Index>=raceResult.Myrank) 
				{

					if (rankinfo.Index<5) 
					{
						rankinfo.Index =rankinfo.Index+1;
						newFriendinfo.Friend.Add(rankinfo);
					}
				}
				else
				{
					newFriendinfo.Friend.Add(rankinfo);
				}
			}
			else
			{
				//如果自己原来有进入排行榜，自己现在的名次小于自己原来名次的用户，包括自己，则保存进新的list，其他人名次+1
				if (rankinfo.Index>=raceResult.Myrank&&rankinfo.Index<=myinfo.Index) 
				{
					if (rankinfo.Openid!=NetworkMgr.instance.OpenID) 
					{
						rankinfo.Index =rankinfo.Index+1;
						newFriendinfo.Friend.Add(rankinfo);
					}
				}
				else
				{
					
					newFriendinfo.Friend.Add(rankinfo);
				}
			}
		}
		//保存自己的最新的数据
		Msg.RaceRank myinfonew = new Msg.RaceRank();			
		myinfonew.Openid = NetworkMgr.instance.OpenID;
		myinfonew.Nickname = CRPlayerManager.mPlayerData.Nickname;
		myinfonew.Headurl = CRPlayerManager.mPlayerData.Figureurl;
		if (myinfo!=null) 
		{
			if (raceResult.Time<myinfo.Time) 
			{
				myinfonew.Time=raceResult.Time;
			}
			else
			{
				myinfonew.Time=myinfo.Time;
			}
		}
		else
		{
			myinfonew.Time=raceResult.Time;
		}
		myinfonew.Index = raceResult.Myrank;
		newFriendinfo.Friend.Add(myinfonew);
		friendsInfo=newFriendinfo;
		friendsInfo.Myrank=raceResult.Myrank;
		
	}
	public void SendStartFightRequest( uint raceid )
	{
		CRUIManager.instance.Show2DUI( "UI_carFight" ,true );
	}
	public void LoadMapClears()
	{
		// The flag is set when the request is sent, so later calls send nothing even before the
		// answer has arrived; the answer is handled by ID_MapRaces.
		if( !isGetMapClears )
		{
			NetworkMgr.m_pSend.SEND_CG_REQ_MSGID( Msg.MsgId.ID_MapRaces );
			isGetMapClears = true;
		}
	}

	public int getChapterCount( int chapter )
	{
		int count = 0;
		foreach ( uint id in mapClears.Keys ) 
		{
			// Reads the chapter from the middle digits of the race id, matching the result
			// handling: 103090 % 100000 / 1000 = 3.
			int chapt = (int)id%100000/1000;

			if( chapt == chapter )
				count ++;
		}
		
		return count;
	}
	/// <summary>
	/// Starts a guide race locally, with no server start packet, so the race type and level are set
	/// here before the scene loads.
	/// </summary>
	public void changeToGuideRace( uint raceMapID )
	{
		raceType = CarRaceType.CRT_Guide;
		currLevel = raceMapID;
		
		CRConfigManager.RaceInfo ri = getCurrRaceInfo();
		beginTheRace( ri.model );
	}

	public void RequestRandomGameInfo()
	{
		NetworkMgr.m_pSend.SEND_CG_REQ_MSGID( Msg.MsgId.ID_MsgDailyRandom );
	}

	/// <summary>
	/// Returns true only for a map race on a level not yet cleared that has talk config, and it
	/// opens the talk UI as a side effect. TalkEnd is the follow-up that starts the race.
	/// </summary>
	public bool CheckTalkStart()
	{
		bool retValue = false;

		if( raceType == CarRaceType.CRT_Map )
		{
			if( mapClears.ContainsKey( currLevel ) )
			{
				retValue = false;
			}
			else if( CRConfigManager.cfg_FightTalk.ContainsKey( currLevel ) )
			{
				CRUIManager.instance.Show2DUI( "UI_carDuihua" );
				
				retValue = true;
			}else{
				retValue = false;
			}
		}else{
			retValue = false;
		}

		
		return retValue;
	}

	public void TalkEnd()
	{
		if (CRSceneRace.instance != null)
		{
			CRSceneRace.instance.StartRace();
		}
	}

	int fightRequestNum;//for fast fight

	///////methond for quick fast fight
	public void StartFastFight( int fightNum )
	{
		fightRequestNum = fightNum;
		// The first call runs after 1 second and later calls run every second after that, one
		// request per call.
		InvokeRepeating( "RequestForFastFightOnce" , 1 , 1.0f );//start the fast fight
	}
	public void StopFastFight()
	{
		CancelInvoke("RequestForFastFightOnce");//stop the fast fight
		UI_carFightQuick.instance.RefreshUI();
	}

	public void RequestForFastFightOnce()
	{
		// Stops once the count set by StartFastFight has been used up; a count of 0 stops at the
		// first call.
		if (fightRequestNum == 0)
		{
			StopFastFight();
			return;
		}

		// Each request asks for the current map level with the current car, and the last argument
		// marks it as a quick fight.
		NetworkMgr.m_pSend.SEND_CG_REQ_RACE_START( CarRaceType.CRT_Map , currLevel , string.Empty, (uint)CRCarManager.currCarInfo.car_id, true );
		fightRequestNum--;
	}

}
