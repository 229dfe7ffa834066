/*
 * Holds the server's skill states in the static mSkillData, keyed by skill id. For each skill it
 * stores the research time from config for its level and the time elapsed since the server's Cd
 * value. Once a second checkSkill updates elapsed time for active skills and sends a modify
 * request for each one past its time; this repeats every second until the server changes the
 * state. ModifySkillState builds the payment prompt for upgrading a skill, and registered handlers
 * are told when a skill packet arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using VALDENOR.Car;
using VALDENOR.Car.Protocol;

public class CRSkillManager : MonoBehaviour 
{
	public static CRSkillManager instance;
	public static bool isLoadOk = false;
	public static int MAX_SKILL_LV = 20; //技能最大等级
	public static Dictionary<uint, SkillInfo> mSkillData = new Dictionary<uint, SkillInfo>( 3 );
	
	public delegate void SkillChangeHandler( uint skillid );
	
	private SkillChangeHandler _SkillChangeHandler;
	
	public class SkillInfo
	{
		public Msg.MsgSkill data;
		/// <summary>
		/// Research time from the skill config, indexed by skill id and then level.
		/// </summary>
		public int needTime;
		/// <summary>
		/// Time elapsed since the server's Cd value, in the units of CRTimeManager.getNowTime.
		/// </summary>
		public double nowTime;
	}

	private void Awake()
	{
		if ( instance != null )
		{
			Debuger.LogError( this.GetType().ToString() + " more than one! at GameObject:" + this.gameObject );
		}
		instance = this; 
	}


	private void Start()
	{
		NetworkMgr.instance.AddDelegatePacketProc( PacketProc );
		InvokeRepeating( "checkSkill", 1f, 1f );
	}
	
	private void OnDestroy()
	{
		if ( NetworkMgr.instance )
			NetworkMgr.instance.DelDelegatePacketProc( PacketProc );
	}
	
	protected virtual void PacketProc( int id, System.IO.Stream body )
	{
		switch ( ( Msg.MsgId )id )
		{		
		case Msg.MsgId.ID_SkillsData:
		{
			Debuger.Log ( "ID_SkillsData" );
			Msg.SkillsData sd = new Msg.SkillsData();
			Msg.SkillsData.Deserialize( body, sd );
			
			foreach ( Msg.MsgSkill s in sd.Skill )
			{
				// Entries are overwritten, not cleared, so skills missing from the packet keep
				// their old data.
				mSkillData[ s.Id ] = CreateOneSkill( s );
			}
			
			// Max oil is recalculated once, after all skills are stored, because skill levels can
			// change it.
			CRPlayerManager.instance.updateMaxOil();
			isLoadOk = true;
			break;
		}
		case Msg.MsgId.ID_MsgSkill:
		{
			Debuger.Log ( "Reveive Data From Server" );
			Msg.MsgSkill s =  new Msg.MsgSkill();
			Msg.MsgSkill.Deserialize(body, s);
			Debuger.Log ( "Skill ID is : " + s.Id);
			mSkillData[ s.Id ] = CreateOneSkill( s );
			
			// Only skill 10001 changes max oil, so only that id triggers a recalculation.
			if( s.Id == 10001 )//黄金之躯
				CRPlayerManager.instance.updateMaxOil();
			
			if( _SkillChangeHandler != null )
				_SkillChangeHandler( s.Id );

			//新手成就OK
            CRAchiveManager.instance.Achive40();

			//技能研究
			CRAchiveManager.instance.Achive41();
             
            break;
		}
		}
	}

	private SkillInfo CreateOneSkill( Msg.MsgSkill s )
	{
		SkillInfo info = new SkillInfo();
		info.data = s;
		info.needTime = (int)CRConfigManager.cfg_Skills[s.Id][s.Lv].sk_time;
				
		info.nowTime = CRTimeManager.getNowTime() - info.data.Cd;
		return info;
	}

	public static int getSkillEffect( SkillType skill )
	{
		uint id = ( uint )skill;
		if ( mSkillData.ContainsKey( id ) )
		{
			uint level = mSkillData[ id ].data.Lv;
			int  value = ( int )CRConfigManager.cfg_Skills[ id ][ level ].sk_effect;
			return value;
		}
		// Returns 1 when the player lacks the skill; otherwise it returns the config effect for
		// the skill's current level.
		return 1;
	}
		
	private void checkSkill()
	{
		if ( mSkillData == null )
			return;	
		foreach ( SkillInfo s in mSkillData.Values )
		{
			// Only skills with a state above 0 are timed.
			if ( s.data.State > 0 )
			{
				s.nowTime = CRTimeManager.getNowTime() - s.data.Cd;
				if ( s.nowTime > s.needTime )
				{
					// Sent again every second while the state stays above 0, until a server update
					// changes the skill.
					NetworkMgr.m_pSend.SEND_CG_REQ_SKILL_MODIFY( s.data.Id, 2, 2 );
				}
			}
		}
	}
	
	public void ModifySkillState( uint id )
	{
		if ( !mSkillData.ContainsKey( id ) )
			return;
		SkillInfo info = mSkillData[ id];
		
		//check new need level 
		if ( info.data.Lv == MAX_SKILL_LV )//技能满级
			return;
		
		uint needLv = (uint) CRConfigManager.cfg_Skills[ id ][ info.data.Lv ].sk_needlv;//当前需要的玩家等级
		//技能升级(或技能研究时发出这个请求)
		if ( needLv > CRPlayerManager.mPlayerData.Lv )
		{
			Debuger.Log( "role level is not enough!" );
			return;
		}
		
		PayInfo p = new PayInfo();
		p.item = PayTypeItem.PTI_SkillUp;
		p.value1 = id;

		// State 1 pays to finish research early: money2 comes from the elapsed and required time,
		// and money1 is ten times that, so money2 4 gives money1 40. Both amounts are put into the
		// message where %s and %c stand.
		if ( info.data.State == 1 )
		{
			p.money2 = Util.CountPayForTime( (int)info.nowTime, info.needTime );
			p.money1 = p.money2 * 10;
			p.type = PayType.PT_GoldAndMoney;
			string tempWord = CRConfigManager.mWords[78];
			tempWord = tempWord.Replace("%s",p.money1.ToString());
			tempWord = tempWord.Replace("%c",p.money2.ToString());
			p.msg = tempWord ;
			
			p.value2 = 3;					
		}
		else
		{
			p.money1 = (int)CRConfigManager.cfg_Skills[ id ][ info.data.Lv ].sk_silver;
			
			p.type = PayType.PT_SilverOnly;
            string tempWord = CRConfigManager.mWords[77];
            tempWord = tempWord.Replace("%s", p.money1.ToString());
			p.msg = tempWord ;
			
			// value2 tells the two payment cases apart: 3 for finishing early, 1 for a silver
			// upgrade.
			p.value2 = 1;
		}
		UI_carMsgAB.instance.ShowPayMsg( p );
	}

	public void AddSkillChangeHandler( SkillChangeHandler handler )
	{
		_SkillChangeHandler += handler;
	}
	
	public void DelSkillChangeHandler( SkillChangeHandler handler )
	{
		_SkillChangeHandler -= handler;
	}
	
}
