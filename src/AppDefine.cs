/*
 * Shared game-wide enums, delegate types and constants for scenes, race kinds, car parts, payments
 * and downloads, with no behaviour of their own; several enums pin explicit values so their
 * numbers can be compared with ids from data.
 */
using UnityEngine;

public enum SceneState
{
	SS_None,
	SS_Garage,
	SS_ShowNewCar,
	SS_FriendCars,
	SS_RaceChoose,
	SS_RacePrepare,
	SS_RaceGame,
	SS_RaceEnd,
	SS_RacePause,
	SS_Guide,
}
public enum CarRaceType
{
	CRT_None = 0,
	CRT_Map,
	CRT_MapBoss,
	CRT_Friend,	//好友车
	CRT_Daily,	//天天
	CRT_Ladder, //天梯
	CRT_Random,	//随机,
	CRT_Practice,	//平板实战
	CRT_TestLadder,
	CRT_Guide,//引导
}
public enum CarRaceLimit
{
	CRL_None = 0,
	CRL_Oil = 1,
	CRL_Repair
}
//车辆全改参数
public enum CarPoint
{
	CP_Race = 0,//	int 参赛分数
	CP_Default, //	int 静止分数
	CP_Engine,  //	float 引擎加速度(加速度)，这里是最大加转加速度的比值。
	CP_Spoiler, //	float 尾翼（下压力）
	CP_Weight,  //	int 车重（速度）
	CP_Wheel,   //	float 抓地力（摩擦力）
	CP_Nitrous, //	float 氮气
	CP_CarNum,  //	
}
//  设定车辆部件信息和id

public enum CarModuleIndex
{
    CMI_None = 0,   //动画
    CMI_Spoiler=1,  //尾翼
    CMI_N20=2,      //氮气
    /// <summary>
    /// Values continue from CMI_N20 = 2, so CMI_Wheel is 3, CMI_Engine 4, CMI_Gearbox_manual 5 and
    /// CMI_Color 6.
    /// </summary>
    CMI_Wheel,      //轮胎
    CMI_Engine,     //引擎
    CMI_Gearbox_manual, //手动操作
    CMI_Color,      //车漆   当值为6时，就是车漆，还要计算是否为油漆的id   if是4000没个人车漆，
    CMI_Paster,     //贴纸
    CMI_WheelType,  //轮胎类型
    CMI_SpoilerType,//贴纸类型
    CMI_Num,        //车牌
	CMI_Watch,      //比赛和静止的分数
}
public enum GearState
{
	GS_Bad,
	GS_Well,
	GS_Good,
	GS_Excellent,
	GS_Perfect,
}
public enum FSM_STATES
{
	/// <summary>
	/// As the last member, FS_MAX equals 4, the count of states before it.
	/// </summary>
	FS_NONE = 0,
	FS_Garage,
	FS_ShowNewCar,
	FS_RaceChoose,
	FS_MAX,
}
public enum InputType
{
	Press,
	Keep,
	Move,
	Up,
	None,
}
public enum SkillType
{
	/// <summary>
	/// These ids are set explicitly; UISkillItem casts ST_GetSilver to uint and compares it with a
	/// skill's Id, so the numbers must match the skill data.
	/// </summary>
	ST_MaxOil = 10001,
	ST_MaxCarMakeCD = 10002,
	ST_CarRepairCD = 10003,
	ST_GetSilver = 10004,
}
public enum BuffType
{
	BT_Exp = 100006,
	BT_Silver = 100007,
}
public enum CRSceneType
{
	CST_None = 0,
	CST_Garage,
	CST_Park,
	CST_Race,
	CST_Guide,
}
public enum RaceLimit
{
	RL_None = 0,
	RL_LV = 1,//触发条件 1：有等级需求 2：车辆等阶需求 3驾驶员强度需求 4：品牌需求
	RL_Tier = 2,
	RL_Drive = 3,
	RL_Brand = 4,
}
public struct RaceInfo
{
	public uint race_id;
	public uint race_besttime;
	public string race_bestfriend;
}

public enum DownLoadType
{
	DT_None = 0,
	DT_Car,
	DT_Wheel,
	DT_Tyre,
	DT_Text,		
	DT_Voice,		
	DT_Paint,		
	DT_Particle,
	DT_RacePath,
	DT_CubeMap,	//场景
	DT_CarLogo,	//车标
	DT_UI,
	DT_WeiYi,
	/// <summary>
	/// As the last member, DT_Max equals 13, the number of members before it.
	/// </summary>
	DT_Max,
}
public enum PayType
{
	/// <summary>
	/// Numbering starts at 1, so no member has 0, the default value of an unset PayType.
	/// </summary>
	PT_GoldOnly = 1,
	PT_SilverOnly = 2,
	PT_MoneyOnly = 3,
	PT_SilverAndMoney = 4,
	PT_GoldAndMoney = 5,
	PT_SilverAndGold = 6,
	PT_PasterCard = 7,//贴纸卡
	PT_WheelCard = 8,	//轮胎卡
}

public enum PayTypeItem
{
	PTI_None = 0,
	PTI_CarMake,
	PTI_Oil,
	PTI_NO2,
	PTI_CarRepair,
	PTI_CarUpgrade,
	PTI_NewCar,
	PTI_SkillUp,
	PTI_Upnum,	//扩展包升级
	PTI_Buynum,	//车位购买
	PTI_BuyItem,	//购买商品
}


/// <summary>
/// Callback delegates take zero to three typed arguments and return nothing.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T,U>(T arg1, U arg2);
public delegate void Callback<T,U,V>(T arg1, U arg2, V arg3);
public enum QTEDirection
{
	left = 1,
	right = 2,
}
//vip表的效果行id
public enum VIP_EFFECT_TYPE
{
	VIP_EFFECT_TYPE_QUICK_START = 3,
	VIP_EFFECT_MAXQUICK = 3,
}
public static class GroupId
{
	public const int UI_CARMAIL = 3;
}
