/*
 * Loads the game's configuration tables once at startup and publishes them as static lookup tables
 * that any script can read through the class name. Each table is parsed from text by
 * ToolCSV.ReadTXT into rows of string cells, and each row is turned into a struct or class and
 * stored by key. On Android, each group of text assets is fetched through CRDownLoadManager and
 * polled until loaded; on other platforms it comes from Resources.LoadAll. Group loaders pass each
 * asset to a parser chosen by the asset's name or, for per-id folders, use the asset's name as the
 * outer key. Start runs the groups in a fixed order, raises loadOK, and two frames later releases
 * the downloaded text assets. Most parsers overwrite by key without clearing first, so running one
 * twice merges the new rows into the old table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;

public class CRConfigManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it is null before any CRConfigManager has awoken; if several exist in
	/// a scene, the one that awakes last is kept.
	/// </summary>
	public static CRConfigManager instance;

    /// <summary>
    /// Readers should wait for this flag before touching the tables. It is set only in Start and
    /// never reset in this class.
    /// </summary>
    public static bool loadOK = false;

    /// <summary>
    /// Keyed by car_id from column 1 of the Cars table; a repeated id keeps the last row read.
    /// </summary>
    public static Dictionary<ObscuredUInt, CarObj> cfg_Cars = new Dictionary<ObscuredUInt, CarObj>();
    /// <summary>
    /// Filled from both the GearBox and AiGearBox assets, so the two files share one id space and a
    /// clash keeps whichever was parsed later.
    /// </summary>
    public static Dictionary<ObscuredUInt, GearBoxObj> cfg_GearBoxs = new Dictionary<ObscuredUInt, GearBoxObj>();
    /// <summary>
    /// Filled from both Modules and AiModules, with the same shared-key rule as cfg_GearBoxs.
    /// </summary>
    public static Dictionary<ObscuredUInt, ModulesObj> cfg_Modules = new Dictionary<ObscuredUInt, ModulesObj>();
    /// <summary>
    /// Outer key is the skill id taken from the asset's file name, inner key is the level from
    /// column 0. The 3 is only an initial capacity, not a limit.
    /// </summary>
    public static Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, SkillObj>> cfg_Skills = new Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, SkillObj>>(3);
    /// <summary>
    /// Outer key is the id column of CarTransform, inner key is cc_level, so each id maps to one
    /// entry per level.
    /// </summary>
    public static Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, CarChangeObj>> cfg_CarChanges = new Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, CarChangeObj>>();


    /// <summary>
    /// Maps a car tier to the car ids of that tier, in the order the rows appear in the Cars table.
    /// </summary>
    public static Dictionary<ObscuredInt, List<ObscuredUInt>> tierCars = new Dictionary<ObscuredInt, List<ObscuredUInt>>();
    /// <summary>
    /// LoadWords appends to this list and nothing here clears it.
    /// </summary>
    public static List<string> mWords = new List<string>();
    
    /// <summary>
    /// Outer key is the numeric file name under fightTalk, inner key is the line's fID.
    /// </summary>
    public static Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, fightTalk>> cfg_FightTalk = new Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, fightTalk>>();
    /// <summary>
    /// Maps a tier to the ids of races whose type is 1. Every tier in the Map table gets a list,
    /// which may stay empty.
    /// </summary>
    public static Dictionary<ObscuredUInt, List<ObscuredUInt>> cfg_RaceIDList = new Dictionary<ObscuredUInt, List<ObscuredUInt>>();
    /// <summary>
    /// Keyed by race id; holds every race row whatever its type.
    /// </summary>
    public static Dictionary<ObscuredUInt, RaceInfo> cfg_Races = new Dictionary<ObscuredUInt, RaceInfo>();
    /// <summary>
    /// Outer key is the numeric file name under CarDecoration, inner key is the decoration id from
    /// column 0.
    /// </summary>
    public static Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, DecorationInfo>> cfg_Decortions = new Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, DecorationInfo>>();
    public static Dictionary<ObscuredUInt, BrandInfo> cfg_Brands = new Dictionary<ObscuredUInt, BrandInfo>();


    /// <summary>
    /// Keyed by the type column (column 0) of the Wheel table.
    /// </summary>
    public static Dictionary<ObscuredUInt, WheelInfo> cfg_Wheels = new Dictionary<ObscuredUInt, WheelInfo>();
    /// <summary>
    /// Keyed by the type column of the asset named "tail".
    /// </summary>
    public static Dictionary<ObscuredUInt, WeiYiInfo> cfg_WeiYis = new Dictionary<ObscuredUInt, WeiYiInfo>();
    /// <summary>
    /// Keyed by the type column of the carDial table.
    /// </summary>
    public static Dictionary<ObscuredUInt, DialInfo> cfg_Dials = new Dictionary<ObscuredUInt, DialInfo>();

    /// <summary>
    /// Maps the value in column 0 of the Exp table to the integer in column 1.
    /// </summary>
    public static Dictionary<ObscuredUInt, ObscuredInt> cfg_Exp = new Dictionary<ObscuredUInt, ObscuredInt>();
    
    /// <summary>
    /// Keyed by aiID, column 0 of the AiCars table.
    /// </summary>
    public static Dictionary<ObscuredUInt, AICarInfo> cfg_ai = new Dictionary<ObscuredUInt, AICarInfo>();

    /// <summary>
    /// Keyed by the color name string in column 0, not by a number; a repeated name keeps the last
    /// row.
    /// </summary>
    public static Dictionary<string, CarColorData> cfg_carColorData = new Dictionary<string, CarColorData>();
    /// <summary>
    /// Being a struct, a value read from cfg_Brands is a copy; changing its fields does not change
    /// the stored entry. The same holds for every struct below.
    /// </summary>
    public struct BrandInfo
    {
        public ObscuredUInt id;
        public string name;
        public string ico;
        public string model;
    }
    /// <summary>
    /// Loaders here write only cc_level, cc_engine, cc_n20, cc_gearbox_manual, cc_wheel and
    /// cc_spoiler; the other fields keep their default 0.
    /// </summary>
    public struct CarChangeObj
    {
        public ObscuredUInt cc_level;
        public ObscuredUInt cc_engine;
        public ObscuredUInt cc_turbo;
        public ObscuredUInt cc_n20;
        public ObscuredUInt cc_transmission;
        public ObscuredUInt cc_gearbox_auto;  //auto Gearbox
        public ObscuredUInt cc_gearbox_manual; // manual Gearbox
        public ObscuredUInt cc_suspension;
        public ObscuredUInt cc_exhaust;
        public ObscuredUInt cc_wheel;       //轮毂
        public ObscuredUInt cc_tyre;        //轮胎
        public ObscuredUInt cc_spoiler;     //尾翼
        public ObscuredUInt cc_weight;      //重量
        public ObscuredUInt cc_brake;       //刹车
    }
    /// <summary>
    /// The Cars table stores car_no in column 0 before car_id in column 1, and car_level (column 7)
    /// before car_money (column 8), which differs from the field order here.
    /// </summary>
    public struct CarObj
    {
        public ObscuredUInt car_id;
        public ObscuredInt car_no;
        public string car_name;
        public ObscuredInt car_tier;
        public ObscuredInt car_fuel;
        public ObscuredInt car_repair;
        public ObscuredInt car_maxrepair;
        public ObscuredInt car_money;
        public ObscuredInt car_level;
        public string car_model;
        public ObscuredUInt car_brand;
        public string car_color;
        public ObscuredInt car_colortype;
        public ObscuredInt car_sellType;
        public ObscuredInt car_transform;
    }
    public struct DecorationInfo
    {
        public ObscuredUInt id;
        public string name;
        public string model;
        public string ico;
        public ObscuredInt money;
        public ObscuredInt type;
        public ObscuredInt plus;
    }
    public struct DialInfo
    {
        public ObscuredUInt type;
        public string name;
        public ObscuredInt money;
        public ObscuredInt mType;
        public string model;
        public string icon;
    }
    /// <summary>
    /// Each gearbox carries two parallel lists of eight values; index i of gb_topspeed pairs with
    /// index i of gb_accelerate.
    /// </summary>
    public struct GearBoxObj
    {
        public ObscuredUInt gb_id;
        public string gb_class;
        public List<ObscuredInt> gb_topspeed;
        public List<ObscuredInt> gb_accelerate;
    }
    public struct ModulesObj
    {
        public ObscuredUInt md_id;
        public string md_name;
        public string md_class;
        public ObscuredInt md_money;
        public ObscuredInt md_mtype;
        public string md_model;
        public ObscuredInt md_speed;
        public ObscuredInt md_accelerate;
        public ObscuredInt md_grip;
        public ObscuredInt md_handling;
        public ObscuredInt md_other1;
        public ObscuredInt md_other2;
    }
    /// <summary>
    /// sk_id comes from the skill file's name, not from a column, so every row of one file shares
    /// it.
    /// </summary>
    public struct SkillObj
    {
        public ObscuredUInt sk_id;
        public ObscuredUInt sk_lv;
        public ObscuredUInt sk_needlv;
        public ObscuredInt sk_effect;
        public string sk_name;
        public ObscuredInt sk_silver;
        public ObscuredInt sk_gold;
        public ObscuredInt sk_time;
    }

    public struct WeiYiInfo
    {
        public ObscuredUInt type;
        public string name;
        public ObscuredInt money;
        public ObscuredInt mType;
        public string model;
        public string icon;
        public ObscuredInt plus;
    }

    public struct WheelInfo
    {
        public ObscuredUInt type;
        public string name;
        public ObscuredInt money;
        public ObscuredInt mType;
        public string model;
        public string icon;
        public ObscuredInt plus;
    }
    /// <summary>
    /// Unity calls Awake before Start, so instance is set before any loading begins.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Runs the loaders strictly one after another, since each is awaited before the next starts.
    /// loadOK is set only after all six have finished, so code polling loadOK never sees a partly
    /// filled table.
    /// </summary>
    IEnumerator Start()
    {
        yield return StartCoroutine(initCsv());
        yield return StartCoroutine(LoadName());
        yield return StartCoroutine(initDecortions());
        yield return StartCoroutine(initFightTalk());
        yield return StartCoroutine(initActitvit());
        // Plain call, so it runs in the same frame. It always reads from Resources, even on
        // Android.
        initSkills();

		loadOK = true;
        // Waits one frame after raising loadOK before the next step.
        yield return 0;

        // A second frame before unloading gives readers time to finish with the assets.
        yield return 0;//wait dispose

        // The tables hold parsed strings and numbers rather than the TextAssets, so they stay
        // usable after the text assets are released.
        CRDownLoadManager.RemoveAllAssetsByType(DownLoadType.DT_Text);
    }

    /// <summary>
    /// Loads the top-level Config group and sends each text asset through ReadConfig, which picks a
    /// parser by name.
    /// </summary>
    IEnumerator initCsv()
    {
		Object[] objs = null;

		// Android takes the table bundle from CRDownLoadManager; every other platform reads the
		// built-in Resources folder.
		if (Application.platform == RuntimePlatform.Android)
		{
			WWWElement element = CRDownLoadManager.GetWWWAsset("config",DownLoadType.DT_Text);
			// yield return 0 resumes on the next frame, so this polls IsLoaded once per frame
			// until the download finishes.
			while(!element.IsLoaded){
				yield return 0;
			}
			objs = element.GetAssetAll();
		}
		else
		{
			objs = Resources.LoadAll("Config");
		}

        // The loaded set can contain objects other than text; the as-cast skips those.
        foreach (Object o in objs)
        {
            if (o as TextAsset != null)
            {
                ReadConfig(o as TextAsset);
            }
        }
    }


    private void initCarChange()
    {
    }
    /// <summary>
    /// uint.Parse throws FormatException on a file name that is not all digits, which ends the loop
    /// and leaves later skills unloaded.
    /// </summary>
    private void initSkills()
    {
        // One file per skill under Config/Skill, named by the skill id.
        foreach (Object o in Resources.LoadAll("Config/Skill"))
            LoadSkills(uint.Parse(o.name), (o as TextAsset).text);
    }

    /// <summary>
    /// Fills surNames, boyNames and girlNames from three assets chosen by exact name; any other
    /// asset in the group is ignored.
    /// </summary>
    IEnumerator LoadName()
    {
		UnityEngine.Object[] objs = null;

		if (Application.platform == RuntimePlatform.Android)
		{
			WWWElement element = CRDownLoadManager.GetWWWAsset("name",DownLoadType.DT_Text);
			while(!element.IsLoaded){
				yield return 0;
			}
			objs = element.GetAssetAll();
		}
		else
		{
			objs = Resources.LoadAll("Config/name");
		}

        foreach (Object o in objs)
        {
            // Null entries in the loaded array are skipped.
            if (o == null)
            {
                continue;
            }
            if (o.name == "name00")
            {
                // This table is read from row 0, while name01 and name02 below skip row 0.
                List<string[]> txtStr = ToolCSV.ReadTXT((o as TextAsset).text);
                for (int i = 0; i < txtStr.Count; i++)
                {
                    string[] item = txtStr[i];
					// Indexer assignment, so a repeated id keeps the later name instead of
					// throwing.
					surNames[uint.Parse(item[0])] = item[1];
                }
            }

            else if (o.name == "name01")
            {
                List<string[]> txtStr = ToolCSV.ReadTXT((o as TextAsset).text);
                // Starts at row 1, so row 0 of this file is not stored.
                for (int i = 1; i < txtStr.Count; i++)
                {
                    string[] item = txtStr[i];
					boyNames[uint.Parse(item[0])] = item[1];
                }
            }

            else if (o.name == "name02")
            {
                List<string[]> txtStr = ToolCSV.ReadTXT((o as TextAsset).text);
                for (int i = 1; i < txtStr.Count; i++)
                {
                    string[] item = txtStr[i];
					girlNames[uint.Parse(item[0])] = item[1];
                }
            }
        }
    }

    /// <summary>
    /// Each asset in CarDecoration is one group whose id is its file name; the rows inside become
    /// that group's decorations.
    /// </summary>
    IEnumerator initDecortions()
    {
		UnityEngine.Object[] objs = null;

		if (Application.platform == RuntimePlatform.Android)
		{
			WWWElement element = CRDownLoadManager.GetWWWAsset("CarDecoration",DownLoadType.DT_Text);
			while(!element.IsLoaded){
				yield return 0;
			}
			objs = element.GetAssetAll();
		}
		else
		{
			objs = Resources.LoadAll("Config/CarDecoration");
		}

        foreach (Object o in objs)
        {
            if (o as TextAsset != null)
            {
				// The file name must parse as an unsigned integer, or uint.Parse throws and the
				// remaining assets are not read.
				LoadDecorations(uint.Parse(o.name), (o as TextAsset).text);
            }
        }
    }
    /// <summary>
    /// Each asset in fightTalk is a set of lines keyed by its numeric file name.
    /// </summary>
    IEnumerator initFightTalk()
    {
		UnityEngine.Object[] objs = null;

		if (Application.platform == RuntimePlatform.Android)
		{
			WWWElement element = CRDownLoadManager.GetWWWAsset("fightTalk",DownLoadType.DT_Text);
			while(!element.IsLoaded){
				yield return 0;
			}
			objs = element.GetAssetAll();
		}
		else
		{
			objs = Resources.LoadAll("Config/fightTalk");
		}

        foreach (Object o in objs)
        {
            if (o as TextAsset != null)
            {
				// As with decorations, a non-numeric file name throws here and stops the loop.
				LoadFightTalk(uint.Parse(o.name), (o as TextAsset).text);
            }
        }

    }

    /// <summary>
    /// Loads the Activity group and dispatches three tables by exact, case-sensitive asset name;
    /// other assets are ignored.
    /// </summary>
    IEnumerator initActitvit()
    {
		UnityEngine.Object[] objs = null;

		if (Application.platform == RuntimePlatform.Android)
		{
			WWWElement element = CRDownLoadManager.GetWWWAsset("Activity",DownLoadType.DT_Text);
			while(!element.IsLoaded){
				yield return 0;
			}
			objs = element.GetAssetAll();
		}
		else
		{
			objs = Resources.LoadAll("Config/Activity");
		}
		
		foreach (Object o in objs)
		{
			// Unlike initCsv, this loop has no TextAsset filter, so the matched names are expected
			// to be text assets.
			if(o.name == "activityreward")
			{
                LoadRewards((o as TextAsset).text);
			}
			else if(o.name == "PlayerGift")
			{
				LoadGiftInfo((o as TextAsset).text);
			}
			else if(o.name == "everydayGift")
			{
				// ReadConfig also routes an asset named everydayGift here. Because
				// LoadEveryDaySign clears its table first, whichever copy is parsed last is the
				// one kept.
				LoadEveryDaySign((o as TextAsset).text);
			}
		}
	}


    #region 读取数据
    /// <summary>
    /// Picks a parser from the asset's name with exact, case-sensitive comparison. An unmatched
    /// name is ignored. Each parser receives only the raw text.
    /// </summary>
    private void ReadConfig(TextAsset txt)
    {
        if (txt.name == "Cars")
        {
            LoadCars(txt.text);
        }
        else if (txt.name == "GearBox" || txt.name == "AiGearBox")
        {
            LoadGearBoxs(txt.text);
        }
        else if (txt.name == "Modules" || txt.name == "AiModules")
        {
            LoadModules(txt.text);
        }
        else if (txt.name == "Words")
        {
            LoadWords(txt.text);
        }
        else if (txt.name == "Wheel")
        {
            LoadWheels(txt.text);
        }
        else if (txt.name == "tail")
        {
            LoadWeiYis(txt.text);
        }
        else if (txt.name == "carDial")
        {
            LoadDial(txt.text);
        }
        else if (txt.name == "Map")
        {
            LoadRaceLevel(txt.text);
        }
        else if (txt.name == "Brand")
        {
            LoadBrands(txt.text);
        }
        else if (txt.name == "Exp")
        {
            LoadExp(txt.text);
        }
        else if (txt.name == "AiCars")
        {
            LoadAiCars(txt.text);
        }
        else if (txt.name == "carColorData")
        {
            LoadColorDatas(txt.text);
        }
		else if (txt.name == "CarUpgradeCD")
		{
			LoadUpgradeCD(txt.text);
		}
		else if (txt.name == "Item")
		{
			LoadItems(txt.text);
		}
		else if(txt.name == "Shop")
		{
			LoadShopItems(txt.text);
		}
		else if(txt.name == "Event")
		{
			LoadEvents(txt.text);
		}
		else if(txt.name == "LadderRace")
		{
			LoadLadderRace(txt.text);
		}
		else if(txt.name == "TierRace")
		{
			LoadTierRace(txt.text);
		}
		else if(txt.name == "BossInfo")
		{
			LoadBossInfo(txt.text);
		}
		else if(txt.name == "GangInfo")
		{
			LoadGangInfo(txt.text);
		}
		else if(txt.name == "Guide")
		{
			LoadGuideInfo(txt.text);
		}
		else if(txt.name == "WordsGuide")
		{
			LoadGuideWords(txt.text);
		}
		else if(txt.name == "Achivement")
		{
			LoadAchiveInfo(txt.text);
		}
		else if(txt.name == "Adjust")
		{
			LoadCarsAdjustInfo(txt.text);
		}
		else if(txt.name == "AchiveType")
		{
			LoadAchiveType(txt.text);
		}
		else if(txt.name == "CarTransform")
		{
			LoadTransform(txt.text);
		}
		else if(txt.name == "vipinfo")//vip
		{
			LoadVip(txt.text);
		}
		else if(txt.name == "everydayGift")//Sign
		{
			LoadEveryDaySign(txt.text);
		}
        else if (txt.name == "task")//task
        {
            LoadTask(txt.text);
        }
        else if (txt.name == "chongzhi")//recharge
        {
            LoadRecharge(txt.text);
        }
        else if (txt.name == "activity")//activity
        {
            LoadActivity(txt.text);
        }
        else if (txt.name == "limit")//limit
        {
            LoadLimit(txt.text);
        }
        else if (txt.name == "gift")//nine gift
        {
            LoadGift(txt.text);
        }
    }

    /// <summary>
    /// Keyed by day; replaced as a whole on each load.
    /// </summary>
    public static Dictionary<ObscuredUInt, EveryDaySign> everyDaySignDic = new Dictionary<ObscuredUInt, EveryDaySign>();
    /// <summary>
    /// A class, so entries are shared references; changing one changes what every reader sees.
    /// </summary>
    public class EveryDaySign
    {
        public ObscuredUInt day;
        public ObscuredUInt itemID;
        public ObscuredUInt num;
    }
    /// <summary>
    /// Clears the table before filling it, so unlike most loaders a second call replaces rather
    /// than merges. Rows start at 1.
    /// </summary>
    void LoadEveryDaySign(string txt)
    {
        List<string[]> data = ToolCSV.ReadTXT(txt);
        everyDaySignDic.Clear();
        for (int i = 1; i < data.Count; i++)
        {
            string[] d = data[i];
            EveryDaySign sign = new EveryDaySign();
            sign.day = uint.Parse(d[0]);
            sign.itemID = uint.Parse(d[1]);
            sign.num = uint.Parse(d[2]);

            // A repeated day keeps the later row.
            everyDaySignDic[sign.day] = sign;
        }
    }

    /// <summary>
    /// Holds each VIP row by id.
    /// </summary>
    public static Dictionary<ObscuredUInt, VipInfo> cfg_vipDic = new Dictionary<ObscuredUInt, VipInfo>();
    /// <summary>
    /// Transposed view of the VIP table: outer key is the VIP level 0 to 5, inner key is the row
    /// id, value is that level's column. For example, a row with id 7 whose vip2 column holds 30
    /// gives vipEffectDic[2][7] == 30.
    /// </summary>
    public static Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, ObscuredUInt>> vipEffectDic = new Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, ObscuredUInt>>();
    public class VipInfo
    {
        public ObscuredUInt id;
        public ObscuredUInt vip0;
        public ObscuredUInt vip1;
        public ObscuredUInt vip2;
        public ObscuredUInt vip3;
        public ObscuredUInt vip4;
        public ObscuredUInt vip5;
        public string text;
        public string name;
    }
    /// <summary>
    /// Builds cfg_vipDic and, in one pass, six per-level dictionaries that are then attached to
    /// vipEffectDic under keys 0u to 5u.
    /// </summary>
    void LoadVip(string txt)
    {
        List<string[]> data = ToolCSV.ReadTXT(txt);
        cfg_vipDic.Clear();

        // Local dictionaries, one per VIP column, filled row by row and attached only after the
        // loop.
        Dictionary<ObscuredUInt, ObscuredUInt> vip00 = new Dictionary<ObscuredUInt, ObscuredUInt>();
        Dictionary<ObscuredUInt, ObscuredUInt> vip01 = new Dictionary<ObscuredUInt, ObscuredUInt>();
        Dictionary<ObscuredUInt, ObscuredUInt> vip02 = new Dictionary<ObscuredUInt, ObscuredUInt>();
        Dictionary<ObscuredUInt, ObscuredUInt> vip03 = new Dictionary<ObscuredUInt, ObscuredUInt>();
        Dictionary<ObscuredUInt, ObscuredUInt> vip04 = new Dictionary<ObscuredUInt, ObscuredUInt>();
        Dictionary<ObscuredUInt, ObscuredUInt> vip05 = new Dictionary<ObscuredUInt, ObscuredUInt>();



        for (int i = 1; i < data.Count; i++)
        {
            string[] d = data[i];
            VipInfo info = new VipInfo();
            info.id = uint.Parse(d[0]);
            info.vip0 = uint.Parse(d[1]);
            info.vip1 = uint.Parse(d[2]);
            info.vip2 = uint.Parse(d[3]);
            info.vip3 = uint.Parse(d[4]);
            info.vip4 = uint.Parse(d[5]);
            info.vip5 = uint.Parse(d[6]);
            info.text = d[7];
            info.name = d[8];

            cfg_vipDic[info.id] = info;

            // Dictionary.Add throws ArgumentException on a repeated key, so each row id must be
            // unique, whereas cfg_vipDic above uses the indexer.
            vip00.Add(info.id, info.vip0);
            vip01.Add(info.id, info.vip1);
            vip02.Add(info.id, info.vip2);
            vip03.Add(info.id, info.vip3);
            vip04.Add(info.id, info.vip4);
            vip05.Add(info.id, info.vip5);
        }
        // Add also throws if the key is already present, so this expects vipEffectDic not to hold
        // keys 0 to 5 on entry.
        vipEffectDic.Add(0u, vip00);
        vipEffectDic.Add(1u, vip01);
        vipEffectDic.Add(2u, vip02);
        vipEffectDic.Add(3u, vip03);
        vipEffectDic.Add(4u, vip04);
        vipEffectDic.Add(5u, vip05);
    }

    /// <summary>
    /// Parses the CarTransform table into cfg_CarChanges. Column 0 is not read; the group id is
    /// column 1 and level-specific values follow from column 2.
    /// </summary>
    void LoadTransform(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            // Rows sharing this id are gathered into one inner dictionary.
            ObscuredUInt _id = uint.Parse(data[1]);

            CarChangeObj _cfg;
            _cfg = new CarChangeObj();
            _cfg.cc_level = uint.Parse(data[2]);
            _cfg.cc_engine = uint.Parse(data[3]);
            _cfg.cc_n20 = uint.Parse(data[4]);
            _cfg.cc_gearbox_manual = uint.Parse(data[5]);
            _cfg.cc_wheel = uint.Parse(data[6]);
            _cfg.cc_spoiler = uint.Parse(data[7]);
            // Creates the inner dictionary on first sight of an id; later rows with the same id
            // add to it.
            if (!cfg_CarChanges.ContainsKey(_id))
            {
                cfg_CarChanges[_id] = new Dictionary<ObscuredUInt, CarChangeObj>();
            }
            // A repeated id and level pair keeps the later row.
            cfg_CarChanges[_id][_cfg.cc_level] = _cfg;
        }
    }
    /// <summary>
    /// Builds a fresh per-level dictionary from a single asset and replaces the whole entry for id.
    /// Its columns start at 0 because the id comes from the caller rather than from the rows.
    /// </summary>
    void ReadCarChange(ObscuredUInt id, TextAsset txt)
    {
        Dictionary<ObscuredUInt, CarChangeObj> ccObj = new Dictionary<ObscuredUInt, CarChangeObj>();
        List<string[]> dataList = ToolCSV.ReadTXT(txt.text);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            CarChangeObj _cfg;
            _cfg = new CarChangeObj();
            _cfg.cc_level = uint.Parse(data[0]);
            _cfg.cc_engine = uint.Parse(data[1]);
            _cfg.cc_n20 = uint.Parse(data[2]);
            _cfg.cc_gearbox_manual = uint.Parse(data[3]);
            _cfg.cc_wheel = uint.Parse(data[4]);
            _cfg.cc_spoiler = uint.Parse(data[5]);
            ccObj[_cfg.cc_level] = _cfg;
        }
        // Assignment replaces any levels previously stored for this id, rather than merging.
        cfg_CarChanges[id] = ccObj;
    }
    /// <summary>
    /// Fills cfg_Cars and, in the same pass, groups car ids by tier into tierCars.
    /// </summary>
    void LoadCars(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            CarObj _cfg;
            _cfg = new CarObj();
            _cfg.car_no = int.Parse(data[0]);
            _cfg.car_id = uint.Parse(data[1]);
            _cfg.car_name = data[2];
            _cfg.car_tier = int.Parse(data[3]);
            _cfg.car_fuel = int.Parse(data[4]);
            _cfg.car_repair = int.Parse(data[5]);
            _cfg.car_maxrepair = int.Parse(data[6]);
            _cfg.car_level = int.Parse(data[7]);
            _cfg.car_money = int.Parse(data[8]);
            _cfg.car_model = data[9];
            _cfg.car_brand = uint.Parse(data[10]);
            _cfg.car_color = data[11];
            _cfg.car_colortype = int.Parse(data[12]);
            _cfg.car_sellType = int.Parse(data[13]);
            _cfg.car_transform = int.Parse(data[14]);
            // Creates the tier's list when the tier is first seen.
            if (!tierCars.ContainsKey(_cfg.car_tier))
            {
                tierCars[_cfg.car_tier] = new List<ObscuredUInt>();
            }
			// Every row appends, so a car id repeated in the file appears twice in its tier list
			// while cfg_Cars keeps only the later row.
			tierCars[_cfg.car_tier].Add(_cfg.car_id);//汽车tier和汽车数据表建立关系
            cfg_Cars[_cfg.car_id] = _cfg;
        }
    }
    /// <summary>
    /// Each row has an id, a class string, then eight speed and acceleration pairs in columns 2 to
    /// 17.
    /// </summary>
    void LoadGearBoxs(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            GearBoxObj _cfg;
            _cfg = new GearBoxObj();
            _cfg.gb_id = uint.Parse(data[0]);
            _cfg.gb_class = data[1];
            _cfg.gb_topspeed = new List<ObscuredInt>(8);
            _cfg.gb_accelerate = new List<ObscuredInt>(8);
            // The loop advances j twice per pass, once inside the body and once in the header.
            // Trace: j=2 reads speed from column 2 and acceleration from 3, j=4 reads 4 and 5, and
            // the last pass (j=16) reads 16 and 17, giving eight entries in each list.
            for (int j = 2; j < 18; j++)
            {
                _cfg.gb_topspeed.Add(int.Parse(data[j++]));
                _cfg.gb_accelerate.Add(int.Parse(data[j]));
            }
            cfg_GearBoxs[_cfg.gb_id] = _cfg;
        }
    }
    /// <summary>
    /// Modules and AiModules both come through here; see cfg_Modules.
    /// </summary>
    void LoadModules(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            ModulesObj _cfg;
            _cfg = new ModulesObj();
            _cfg.md_id = uint.Parse(data[0]);
            _cfg.md_name = data[1];
            _cfg.md_class = data[2];
            _cfg.md_money = int.Parse(data[3]);
            _cfg.md_mtype = int.Parse(data[4]);
            _cfg.md_model = data[5];
            _cfg.md_speed = int.Parse(data[6]);
            _cfg.md_accelerate = int.Parse(data[7]);
            _cfg.md_grip = int.Parse(data[8]);
            _cfg.md_handling = int.Parse(data[9]);
            _cfg.md_other1 = int.Parse(data[10]);
            _cfg.md_other2 = int.Parse(data[11]);
            cfg_Modules[_cfg.md_id] = _cfg;
        }
    }
    /// <summary>
    /// Reads from row 0 and stores only column 1 of each row, in file order.
    /// </summary>
    void LoadWords(string txt)
    {
        List<string[]> txtStr = ToolCSV.ReadTXT(txt);
        foreach (string[] item in txtStr)
        {
            mWords.Add(item[1]);
        }
    }

    /// <summary>
    /// Stores one skill's levels under the id taken from the file name; row 0 is skipped.
    /// </summary>
    void LoadSkills(ObscuredUInt id, string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            SkillObj _cfg;
            _cfg = new SkillObj();
            _cfg.sk_id = id;
            _cfg.sk_lv = uint.Parse(data[0]);
            _cfg.sk_effect = int.Parse(data[1]);
            _cfg.sk_name = data[2];
            _cfg.sk_needlv = uint.Parse(data[3]);
            _cfg.sk_silver = int.Parse(data[4]);
            _cfg.sk_gold = int.Parse(data[5]);
            _cfg.sk_time = int.Parse(data[6]);
            // Creates the per-skill dictionary on first use; 9 is only an initial capacity.
            if (!cfg_Skills.ContainsKey(_cfg.sk_id))
                cfg_Skills.Add(_cfg.sk_id, new Dictionary<ObscuredUInt, SkillObj>(9));
            cfg_Skills[_cfg.sk_id][_cfg.sk_lv] = _cfg;
        }
    }

    /// <summary>
    /// The group's dictionary is created before parsing, so an id exists in cfg_Decortions even
    /// when its file has no data rows.
    /// </summary>
    void LoadDecorations(ObscuredUInt id, string txt)
    {
        if (!cfg_Decortions.ContainsKey(id))
            cfg_Decortions.Add(id, new Dictionary<ObscuredUInt, DecorationInfo>());
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            DecorationInfo _cfg;
            _cfg = new DecorationInfo();
            _cfg.id = uint.Parse(data[0]);
            _cfg.name = data[1];
            _cfg.money = int.Parse(data[2]);
            _cfg.type = int.Parse(data[3]);
            _cfg.model = data[4];
            _cfg.ico = data[5];
            _cfg.plus = int.Parse(data[6]);
            cfg_Decortions[id][_cfg.id] = _cfg;
        }
    }

    /// <summary>
    /// As with decorations, the id gets an entry before parsing, even if no lines follow.
    /// </summary>
    void LoadFightTalk(ObscuredUInt id, string txt)
    {
        if (!cfg_FightTalk.ContainsKey(id))
            cfg_FightTalk.Add(id, new Dictionary<ObscuredUInt, fightTalk>());


        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for(int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            fightTalk ft = new fightTalk();
            ft.fID = uint.Parse(data[0]);
            ft.fTime = uint.Parse(data[1]);
            ft.fTarget = uint.Parse(data[2]);
            ft.fContent = data[3];

            cfg_FightTalk[id][ft.fID] = ft;
        }
    }
    /// <summary>
    /// Fills cfg_Races with every row and cfg_RaceIDList with the ids of type 1 races per tier.
    /// </summary>
    void LoadRaceLevel(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            RaceInfo _cfg = new RaceInfo();
            _cfg.id = uint.Parse(data[0]);
            _cfg.style = int.Parse(data[1]);
            _cfg.tier = uint.Parse(data[2]);
            _cfg.type = int.Parse(data[3]);
            _cfg.level = int.Parse(data[4]);
            _cfg.model = (data[5]);
            _cfg.AILevel = int.Parse(data[6]);
            _cfg.AICar = uint.Parse(data[7]);
            _cfg.silver = int.Parse(data[8]);
            _cfg.exp = int.Parse(data[9]);
            // float.Parse here uses the invariant culture, so a dot is always the decimal separator.
            _cfg.raceTime = float.Parse(data[10], CultureInfo.InvariantCulture);
            _cfg.raceInfo = (data[11]);
            _cfg.blackIco = (data[12]);
            _cfg.name = (data[13]);
            _cfg.blackName = (data[14]);
            // The path name is taken from the model column; no separate column is read for it.
            _cfg.racePathName = _cfg.model;

            // The tier list is created for every row, so tiers with no type 1 races still get an
            // empty list.
            if (!cfg_RaceIDList.ContainsKey(_cfg.tier))
            {
                cfg_RaceIDList.Add(_cfg.tier, new List<ObscuredUInt>());
            }

            // Only races with type 1 go into the per-tier id list; others are reachable only
            // through cfg_Races.
            if (_cfg.type == 1)
            {
                cfg_RaceIDList[_cfg.tier].Add(_cfg.id);
            }

            cfg_Races[_cfg.id] = _cfg;
        }
    }
    /// <summary>
    /// Brand id in column 0, then name, icon and model.
    /// </summary>
    void LoadBrands(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            BrandInfo _cfg;
            _cfg = new BrandInfo();
            _cfg.id = uint.Parse(data[0]);
            _cfg.name = data[1];
            // ico and model are trimmed of surrounding whitespace; name is stored as read.
            _cfg.ico = data[2].Trim();
            _cfg.model = data[3].Trim();
            cfg_Brands[_cfg.id] = _cfg;
        }
    }
    /// <summary>
    /// Wheel rows: type, name, money, mType, model, icon, plus.
    /// </summary>
    void LoadWheels(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            WheelInfo _cfg;
            _cfg = new WheelInfo();
            _cfg.type = uint.Parse(data[0]);
            _cfg.name = data[1];
            _cfg.money = int.Parse(data[2]);
            _cfg.mType = int.Parse(data[3]);
            _cfg.model = data[4];
            _cfg.icon = data[5];
            _cfg.plus = int.Parse(data[6]);
            cfg_Wheels[_cfg.type] = _cfg;
        }
    }
    /// <summary>
    /// Same column layout as LoadWheels, read from the asset named "tail".
    /// </summary>
    void LoadWeiYis(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            WeiYiInfo _cfg;
            _cfg = new WeiYiInfo();
            _cfg.type = uint.Parse(data[0]);
            _cfg.name = data[1];
            _cfg.money = int.Parse(data[2]);
            _cfg.mType = int.Parse(data[3]);
            _cfg.model = data[4];
            _cfg.icon = data[5];
            _cfg.plus = int.Parse(data[6]);
            cfg_WeiYis[_cfg.type] = _cfg;
        }
    }
    /// <summary>
    /// Same layout as LoadWheels without the plus column.
    /// </summary>
    void LoadDial(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            DialInfo _cfg;
            _cfg = new DialInfo();
            _cfg.type = uint.Parse(data[0]);
            _cfg.name = data[1];
            _cfg.money = int.Parse(data[2]);
            _cfg.mType = int.Parse(data[3]);
            _cfg.model = data[4];
            _cfg.icon = data[5];
            cfg_Dials[_cfg.type] = _cfg;
        }
    }
    /// <summary>
    /// Single key and value column pair; a repeated key keeps the later value.
    /// </summary>
    void LoadExp(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];

            cfg_Exp[uint.Parse(data[0])] = int.Parse(data[1]);
        }
    }
    /// <summary>
    /// Sixteen columns per row; carID, carDecoration, carGearBox, carEngine and carN2o are parsed
    /// as unsigned and the rest as signed.
    /// </summary>
    void LoadAiCars(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            AICarInfo _cfg = new AICarInfo();
            _cfg.aiID = uint.Parse(data[0]);
            _cfg.name = data[1];
            _cfg.speed = int.Parse(data[2]);
            _cfg.accelerate = int.Parse(data[3]);
            _cfg.grip = int.Parse(data[4]);
            _cfg.handling = int.Parse(data[5]);
            _cfg.carID = uint.Parse(data[6]);
            _cfg.carColor = data[7];
            _cfg.carColorType = int.Parse(data[8]);
            _cfg.carDecoration = uint.Parse(data[9]);
            _cfg.carWheelType = int.Parse(data[10]);
            _cfg.carWheelSize = int.Parse(data[11]);
            _cfg.carGearBox = uint.Parse(data[12]);
            _cfg.carSpoiler = int.Parse(data[13]);
            _cfg.carEngine = uint.Parse(data[14]);
            _cfg.carN2o = uint.Parse(data[15]);
            cfg_ai[_cfg.aiID] = _cfg;
        }
    }
    /// <summary>
    /// A class, so all readers of cfg_Races share one instance per race.
    /// </summary>
    public class RaceInfo
    {
        public ObscuredUInt id;
        public ObscuredUInt tier;
        public ObscuredInt level;
        public ObscuredInt type;			//主线还是活动还是其他
        public ObscuredInt style;
        public string name;
        public string model;
        public ObscuredInt AILevel;
        public ObscuredUInt AICar;
        public ObscuredInt silver;
        public ObscuredInt exp;
        public string racePathName;
        public ObscuredFloat raceTime;
        public string raceInfo;
        public string blackIco;
        public string blackName;
    }
    public class AICarInfo
    {
        public ObscuredUInt aiID;
        public string name;
        public ObscuredInt speed;
        public ObscuredInt accelerate;
        public ObscuredInt grip;
        public ObscuredInt handling;
        public ObscuredUInt carID;
        public string carColor;
        public ObscuredInt carColorType;
        public ObscuredUInt carDecoration;
        public ObscuredInt carWheelType;
        public ObscuredInt carWheelSize;
        public ObscuredUInt carGearBox;
        public ObscuredInt carSpoiler;
        public ObscuredUInt carEngine;
        public ObscuredUInt carN2o;
    }

    /// <summary>
    /// Column 0 gives the key, columns 1 and 2 and 13 and 14 stay as strings, and columns 3 to 12
    /// are floats.
    /// </summary>
    void LoadColorDatas(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] data = dataList[i];
            CarColorData _cfg = new CarColorData();
            _cfg.name = data[0];
            _cfg.MainColor = data[1];
            _cfg.SpecColor = data[2];
            _cfg.Shininess = float.Parse(data[3], CultureInfo.InvariantCulture);
            _cfg.Gloss = float.Parse(data[4], CultureInfo.InvariantCulture);
            _cfg.DecalPower = float.Parse(data[5], CultureInfo.InvariantCulture);
            _cfg.Reflection = float.Parse(data[6], CultureInfo.InvariantCulture);
            _cfg.FrezPow = float.Parse(data[7], CultureInfo.InvariantCulture);
            _cfg.FrezFalloff = float.Parse(data[8], CultureInfo.InvariantCulture);
            _cfg.FlakeScale = float.Parse(data[9], CultureInfo.InvariantCulture);
            _cfg.FlakePower = float.Parse(data[10], CultureInfo.InvariantCulture);
            _cfg.InterFlakePower = float.Parse(data[11], CultureInfo.InvariantCulture);
            _cfg.OuterFlakePower = float.Parse(data[12], CultureInfo.InvariantCulture);
            _cfg.PaintColor2 = data[13];
            _cfg.FlakeLayerColor = data[14];
            // float.Parse uses the invariant culture, so values written with a dot read the same
            // on every device.
            cfg_carColorData[_cfg.name] = _cfg;
        }
    }

    public class CarColorData
    {
        public string name;
        public string MainColor;
        public string SpecColor;
        public ObscuredFloat Shininess;
        public ObscuredFloat Gloss;
        public ObscuredFloat DecalPower;
        public ObscuredFloat Reflection;
        public ObscuredFloat FrezPow;
        public ObscuredFloat FrezFalloff;
        public ObscuredFloat FlakeScale;
        public ObscuredFloat FlakePower;
        public ObscuredFloat InterFlakePower;
        public ObscuredFloat OuterFlakePower;
        public string PaintColor2;
        public string FlakeLayerColor;
    }

	/// <summary>
	/// Each row is a tier followed by five values in columns 1 to 5, stored as a five-element array
	/// under the tier.
	/// </summary>
	void LoadUpgradeCD(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for(int i = 1;i < dataList.Count;i++)
		{
			string[] data = dataList[i];
			ObscuredUInt tier = uint.Parse(data[0]);
			ObscuredUInt[] cds = new ObscuredUInt[5];
			// c runs 0 to 4 and reads column c+1, so columns 1 to 5 land in cds[0] to cds[4].
			for(int c = 0;c < 5;c++)
			{
				cds[c] = uint.Parse(data[c + 1]);
			}
			// A repeated tier replaces the earlier array.
			cfg_upgradeCD[ tier] = cds;
		}
	}

	public static Dictionary<ObscuredUInt,ObscuredUInt[]> cfg_upgradeCD = new Dictionary<ObscuredUInt, ObscuredUInt[]>();

	/// <summary>
	/// Item rows: id, name, text, atlas, icon, type, value and time.
	/// </summary>
	void LoadItems(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for(int i = 1;i < dataList.Count;i++)
		{
			string[] data = dataList[i];
			ItemInfo _item = new ItemInfo();
			_item.id = uint.Parse(data[0]);
			_item.name = data[1];
			_item.text = data[2];
            _item.atlas = data[3];
            _item.ico = data[4];
            _item.type = uint.Parse(data[5]);
            _item.value = int.Parse(data[6]);
			_item.time = int.Parse(data[7]);
			cfg_item[_item.id] = _item ;
		}
	}
    public class ItemInfo
    {
        public ObscuredUInt id;
        public string name;
        public string text;
		public string atlas;
		public string ico;
		public ObscuredUInt type;
		public ObscuredInt value;
        public ObscuredInt time;
    }
	public static Dictionary<ObscuredUInt,ItemInfo> cfg_item = new Dictionary<ObscuredUInt, ItemInfo>();

	/// <summary>
	/// Fills cfg_shopItem and also sorts each row's number into one of two lists by its top column.
	/// </summary>
	void LoadShopItems(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for(int i = 1;i < dataList.Count;i++)
		{
			string[] data = dataList[i];
            ShopItem item = new ShopItem();
            item.no = uint.Parse(data[0]);
            item.itemID = uint.Parse(data[1]);
            item.sellType = int.Parse(data[2]);
            item.vip = int.Parse(data[3]);
            item.money = int.Parse(data[4]);
            item.number = int.Parse(data[5]);
            item.hot = int.Parse(data[6]);
            item.top = int.Parse(data[7]);
            item.disconut = int.Parse(data[8]);
            // A top value of 1 goes to tp_shopItem, any other value to pt_shopItem; both lists
            // follow file row order.
            if ((int)item.top == 1)
                tp_shopItem.Add(item.no);
            else
                pt_shopItem.Add(item.no);
			// The lists above append on every row, so a repeated number appears twice in a list
			// while the dictionary keeps the later row.
			cfg_shopItem[item.no] = item;
		}
	}

	public class ShopItem 
	{
		public ObscuredUInt no;
		public ObscuredUInt itemID;
		public ObscuredInt sellType;
		public ObscuredInt vip;
		public ObscuredInt money;
		public ObscuredInt number;
		public ObscuredInt hot;
		public ObscuredInt top;
        public ObscuredInt disconut;
	}
    public static Dictionary<ObscuredUInt, ShopItem> cfg_shopItem = new Dictionary<ObscuredUInt, ShopItem>();


    /// <summary>
    /// Events go into a list in file order, with no keying, so repeated ids are all kept.
    /// </summary>
    void LoadEvents(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for(int i = 1;i < dataList.Count;i++)
		{
			string[] data = dataList[i];
			Event e = new Event();
			e.eID = uint.Parse(data[0]);
			e.eType = uint.Parse(data[1]);
			e.eNum = uint.Parse(data[2]);
			e.eScore = uint.Parse(data[3]);
			e.eInfo = data[4];
            cfg_Events.Add(e);
		}
	}
    /// <summary>
    /// Numbers of shop rows whose top column is not 1; filled by LoadShopItems.
    /// </summary>
    public static List<ObscuredUInt> pt_shopItem = new List<ObscuredUInt>();
    /// <summary>
    /// Numbers of shop rows whose top column is 1.
    /// </summary>
    public static List<ObscuredUInt> tp_shopItem = new List<ObscuredUInt>();
    public class Event 
	{
		public ObscuredUInt eID;
		public ObscuredUInt eType;
		public ObscuredUInt eNum;
		public ObscuredUInt eScore;
		public string eInfo;
	}
    public static List<Event> cfg_Events = new List<Event>();
    /// <summary>
    /// Rewards grouped by rType; each group keeps the file's row order.
    /// </summary>
    public static Dictionary<ObscuredUInt, List<Reward>> mRewards = new Dictionary<ObscuredUInt, List<Reward>>();

	/// <summary>
	/// Each row holds a number, a type with its description, a value, and four item and count pairs
	/// in columns 4 to 11.
	/// </summary>
	void LoadRewards(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for(int i = 1;i < dataList.Count;i++)
		{
			string[] data = dataList[i];
			Reward r = new Reward();
			r.rNo = uint.Parse(data[0]);
			r.rType= uint.Parse(data[1]);
			r.rType_desc= data[2];
			r.rValue = uint.Parse(data[3]);
			r.rItem1= uint.Parse(data[4]);
			r.rNum1 = int.Parse(data[5]);
			r.rItem2= uint.Parse(data[6]);
			r.rNum2 = int.Parse(data[7]);
			r.rItem3= uint.Parse(data[8]);
			r.rNum3 = int.Parse(data[9]);
			r.rItem4= uint.Parse(data[10]);
			r.rNum4 = int.Parse(data[11]);
			// Creates the list for a type on first sight; later rows of that type are appended.
			if(!mRewards.ContainsKey(r.rType))
			{
				mRewards[r.rType] = new List<Reward>();
			}
			mRewards[r.rType].Add(r);
		}
	}
	public class Reward
	{
		public ObscuredUInt rNo;
		public ObscuredUInt rType;
		public string rType_desc;
		public ObscuredUInt rValue;
		public ObscuredUInt rItem1;
		public ObscuredInt rNum1;
		public ObscuredUInt rItem2;
		public ObscuredInt rNum2;
		public ObscuredUInt rItem3;
		public ObscuredInt rNum3;
		public ObscuredUInt rItem4;
		public ObscuredInt rNum4;
	}
    /// <summary>
    /// Keyed by ladder id.
    /// </summary>
    public static Dictionary<ObscuredUInt,Ladder> mLadderRace = new Dictionary<ObscuredUInt, Ladder>();

    /// <summary>
    /// Keyed by tier id.
    /// </summary>
    public static Dictionary<ObscuredUInt, Tier> mTierRace = new Dictionary<ObscuredUInt, Tier>();

    public class Ladder 
	{
		public ObscuredUInt lID;
		public string lName;
        public ObscuredUInt lRace;
        public List<ObscuredUInt> LPs;
	}
	public class Tier 
	{
		public ObscuredUInt TID;
		public ObscuredInt Lv;
		public ObscuredUInt track;
        public List<ObscuredUInt> LPs;
	}

	/// <summary>
	/// Each row holds an id, a level, a track id, then a list of values.
	/// </summary>
	void LoadTierRace(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			Tier t = new Tier();
			t.TID = uint.Parse(data[0]);
			t.Lv = int.Parse(data[1]); 
			t.track = uint.Parse(data[2]);
			t.LPs = new List<ObscuredUInt>();
			// r runs from 3 to 15, so each tier gets thirteen values from columns 3 to 15.
			for(int r = 3; r< 16; r++)
			{
				t.LPs.Add(uint.Parse(data[r]));
			}
			mTierRace[t.TID] = t;
		}
	}

	/// <summary>
	/// Same layout as LoadTierRace except column 1 is a name string.
	/// </summary>
	void LoadLadderRace(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			Ladder l = new Ladder();
			l.lID = uint.Parse(data[0]);
			l.lName = data[1];
			l.lRace = uint.Parse(data[2]);
			l.LPs = new List<ObscuredUInt>();
			// Also thirteen values, from columns 3 to 15.
			for(int r = 3; r< 16; r++)
			{
				l.LPs.Add(uint.Parse(data[r]));
			}
			mLadderRace[l.lID] = l;
		}
	}
    /// <summary>
    /// Keyed by the race id in column 0.
    /// </summary>
    public static Dictionary<ObscuredUInt, bossInfo> mBossInfo = new Dictionary<ObscuredUInt, bossInfo>();
    public class bossInfo 
	{
		public ObscuredUInt raceID;
		public string level;
		public string name;
		public string sex;
		public ObscuredInt age;
		public string job;
		public string ico;
		public string info;
		public string talk1;
		public string talk2;
		public string talk3;
	}


	/// <summary>
	/// Eleven columns per row; only raceID and age are parsed as numbers, and level stays a string.
	/// </summary>
	void LoadBossInfo(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			bossInfo b = new bossInfo();
			b.raceID = uint.Parse(data[0]);
			b.level = data[1]; 
			b.name = data[2];
			b.sex = data[3];
			b.age = int.Parse(data[4]);
			b.job = data[5];
			b.ico = data[6];
			b.info = data[7];
			b.talk1 = data[8];
			b.talk2 = data[9];
			b.talk3 = data[10];
			mBossInfo[b.raceID] = b;
		}
	}
	public static Dictionary<ObscuredUInt, giftInfo> mGifts = new Dictionary<ObscuredUInt, giftInfo>();
	public class giftInfo 
	{
		public ObscuredUInt giftID;
        public ObscuredInt num;
	}
	/// <summary>
	/// Two columns per row: id and a signed count.
	/// </summary>
	void LoadGiftInfo(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			giftInfo gi = new giftInfo();
			gi.giftID = uint.Parse(data[0]);
			gi.num = int.Parse(data[1]);
			mGifts[gi.giftID] = gi;
		}
	}
	public static Dictionary<ObscuredUInt, gangInfo> mGangs = new Dictionary<ObscuredUInt, gangInfo>();
	public class gangInfo 
	{
		public ObscuredUInt type;
		public string name;
		public string ico;
	}
	/// <summary>
	/// Three columns per row: type, name and icon.
	/// </summary>
	void LoadGangInfo(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			gangInfo gi = new gangInfo();
			gi.type = uint.Parse(data[0]);
			gi.name = data[1];
			gi.ico = data[2];
			mGangs[gi.type] = gi;
		}
	}
	public static Dictionary<ObscuredUInt, guideInfo> mGuides = new Dictionary<ObscuredUInt, guideInfo>();
	public class guideInfo 
	{
		public ObscuredUInt gID;
		public ObscuredInt gType;
		public ObscuredInt nType;
		public string uiName;
		public string controlName;
		public ObscuredUInt nextID;
		public string guideIco;
		public string gInfo;
	}
	/// <summary>
	/// Eight columns per row; nextID is stored as a number for linking to another guide entry by
	/// id.
	/// </summary>
	void LoadGuideInfo(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			guideInfo gi = new guideInfo();
			gi.gID = uint.Parse(data[0]);
			gi.gType = int.Parse(data[1]);
			gi.nType = int.Parse(data[2]);
			gi.uiName = data[3];
			gi.controlName = data[4];
			gi.nextID = uint.Parse(data[5]);
			gi.guideIco = data[6];
			gi.gInfo = data[7];
			mGuides[gi.gID] = gi;
		}
	}
	public static Dictionary<ObscuredUInt, string> mGuideWords = new Dictionary<ObscuredUInt, string>();
	/// <summary>
	/// Reads from row 0, so the file's first row is stored as data like any other.
	/// </summary>
	void LoadGuideWords(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 0; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			mGuideWords[ uint.Parse(data[0])] = data[1];
		}
	}
	public static Dictionary<ObscuredUInt, AchiveInfo> mAchives = new Dictionary<ObscuredUInt, AchiveInfo>();
	public class AchiveInfo 
	{
		public ObscuredUInt aID;
		public ObscuredUInt aMainType;
		public ObscuredUInt aEType;
		public ObscuredUInt aEID;
		public ObscuredUInt aENum;
		public ObscuredUInt aItemID;
		public ObscuredUInt aItemNum;
		public ObscuredUInt aPoint;
		public string aName;
		public string aInfo;
	}
	/// <summary>
	/// Ten columns per row: eight unsigned numbers followed by name and info.
	/// </summary>
	void LoadAchiveInfo(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			AchiveInfo a = new AchiveInfo();
			a.aID = uint.Parse(data[0]);
			a.aMainType = uint.Parse(data[1]);
			a.aEType = uint.Parse(data[2]);
			a.aEID = uint.Parse(data[3]);
			a.aENum = uint.Parse(data[4]);
			a.aItemID = uint.Parse(data[5]);
			a.aItemNum = uint.Parse(data[6]);
			a.aPoint = uint.Parse(data[7]);
			a.aName= data[8];
			a.aInfo = data[9];
			mAchives[a.aID] = a;
		}
	}
	public static Dictionary<ObscuredUInt, CarAdjustInfo> mCarAdjust = new Dictionary<ObscuredUInt, CarAdjustInfo>();
	public class CarAdjustInfo 
	{
		public ObscuredUInt carID;
		public string carName;
        public ObscuredInt carSpeed;
        public ObscuredInt carAcc;
        public ObscuredInt carGrip;
        public ObscuredInt carHand;
        public ObscuredInt carMoney;
        public ObscuredInt carGold;
	}
	/// <summary>
	/// Eight columns per row: id, name, then six signed values.
	/// </summary>
	void LoadCarsAdjustInfo(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			CarAdjustInfo carA = new CarAdjustInfo();
			carA.carID = uint.Parse(data[0]);
			carA.carName = data[1];
            carA.carSpeed = int.Parse(data[2]);
            carA.carAcc = int.Parse(data[3]);
            carA.carGrip = int.Parse(data[4]);
            carA.carHand = int.Parse(data[5]);
            carA.carMoney = int.Parse(data[6]);
            carA.carGold = int.Parse(data[7]);
			mCarAdjust[carA.carID] = carA;
		}
	}
    public static Dictionary<ObscuredUInt, string> mAchiveTypeImg = new Dictionary<ObscuredUInt, string>();
    /// <summary>
    /// Maps the id in column 0 to the string in column 1.
    /// </summary>
    void LoadAchiveType(string txt)
	{
		List<string[]> dataList = ToolCSV.ReadTXT (txt);
		for (int i = 1; i < dataList.Count; i++)
		{
			string[] data = dataList[i];
			mAchiveTypeImg [uint.Parse (data [0])] = data [1];
		}
	}

    /// <summary>
    /// Fifteen columns per row. Columns 2, 3 and 6 are kept as raw strings rather than parsed.
    /// </summary>
    void LoadTask(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < dataList.Count; i++)
        {
            string[] d = dataList[i];
            TaskInfo info = new TaskInfo();

            info.taskId = uint.Parse(d[0]);
            info.taskType = int.Parse(d[1]);
            info.taskPrev = d[2];
            info.taskNext = d[3];
            info.taskName = d[4];
            info.taskContent = d[5];
            info.taskLv = d[6];
            info.taskCondition = int.Parse(d[7]);
            info.taskEventtpye = int.Parse(d[8]);
            info.taskValue = uint.Parse(d[9]);
            info.taskGold = int.Parse(d[10]);
            info.taskSilver = int.Parse(d[11]);
            info.taskExp = int.Parse(d[12]);
            info.taskItemID = uint.Parse(d[13]);
            info.taskItemNum = int.Parse(d[14]);

            cfg_allTask[info.taskId] = info;
        }
    }

    //TaskInfo
    public class TaskInfo
    {
        public ObscuredUInt taskId;
        public ObscuredInt taskType;
        public string taskPrev;
        public string taskNext;
        public string taskName;
        public string taskContent;
        public string taskLv;
        public ObscuredInt taskCondition;
        public ObscuredInt taskEventtpye;
        public ObscuredUInt taskValue;
        public ObscuredInt taskGold;
        public ObscuredInt taskSilver;
        public ObscuredInt taskExp;
        public ObscuredUInt taskItemID;
        public ObscuredInt taskItemNum;
    }

    public static Dictionary<ObscuredUInt, TaskInfo> cfg_allTask = new Dictionary<ObscuredUInt, TaskInfo>();


    /// <summary>
    /// These three tables are filled by LoadName from name00, name01 and name02.
    /// </summary>
    public static Dictionary<ObscuredUInt, string> surNames = new Dictionary<ObscuredUInt, string>();
    public static Dictionary<ObscuredUInt, string> boyNames = new Dictionary<ObscuredUInt, string>();
    public static Dictionary<ObscuredUInt, string> girlNames = new Dictionary<ObscuredUInt, string>();

    public static Dictionary<ObscuredUInt, Recharge> rechargeDic = new Dictionary<ObscuredUInt, Recharge>();
    public class Recharge
    {
        public ObscuredUInt type;//1月卡，0首次充值
        public ObscuredUInt no;
        public ObscuredUInt moneyRecharge;
        public ObscuredUInt gold;
        public string img;
    }


    /// <summary>
    /// Clears the table first, so each call replaces it.
    /// </summary>
    void LoadRecharge(string txt)
    {
        List<string[]> dataList = ToolCSV.ReadTXT(txt);
        rechargeDic.Clear();

        for (int i = 1; i < dataList.Count; i++)
        {
            string[] d = dataList[i];
            Recharge r = new Recharge();
            r.no = uint.Parse(d[0]);
            r.type = uint.Parse(d[1]);
            r.moneyRecharge = uint.Parse(d[2]);
            r.gold = uint.Parse(d[3]);
            r.img = d[4];
            
            // Add throws ArgumentException on a repeated number, stopping the load at that row.
            rechargeDic.Add(r.no, r);
        }
    }



    public static Dictionary<ObscuredUInt, ActivityInfo> allActivity = new Dictionary<ObscuredUInt, ActivityInfo>();

    public class ActivityInfo
    {
        public ObscuredUInt aID;//活动id
        public ObscuredInt aType;//活动类型
        public string aTime;//开启时间
        public string aName;//活动名显示文字
        public string aContent;//活动描述
        public ObscuredInt aLv;//等级要求
        public ObscuredInt aCondition;//活动持续时间
        public ObscuredInt aEventtype;//活动结束判定类型
        public ObscuredInt aValue;
        public ObscuredInt aExp;//活动奖励经验
        public ObscuredUInt aItemid1;//活动奖励道具1
        public ObscuredInt aItemnum1;//活动奖励道具数量
        public ObscuredUInt aItemid2;//活动奖励道具2
        public ObscuredInt aItemnum2;//活动奖励道具数量
        public ObscuredUInt aItemid3;//活动奖励道具3
        public ObscuredInt aItemnum3;//活动奖励道具数量
        public string aInfo;//活动说明
    }
    /// <summary>
    /// Seventeen columns per row. aTime stays a string, and the three item and count pairs come
    /// from columns 10 to 15.
    /// </summary>
    void LoadActivity(string txt)
    {
        List<string[]> data = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < data.Count; i++)
        {
            string[] d = data[i];
            ActivityInfo info = new ActivityInfo();

            info.aID = uint.Parse(d[0]);
            info.aType = int.Parse(d[1]);
            info.aTime = d[2];
            info.aName = d[3];
            info.aContent = d[4];
            info.aLv = int.Parse(d[5]);
            info.aCondition = int.Parse(d[6]);
            info.aEventtype = int.Parse(d[7]);
            info.aValue = int.Parse(d[8]);
            info.aExp = int.Parse(d[9]);
            info.aItemid1 = uint.Parse(d[10]);
            info.aItemnum1 = int.Parse(d[11]);
            info.aItemid2 = uint.Parse(d[12]);
            info.aItemnum2 = int.Parse(d[13]);
            info.aItemid3 = uint.Parse(d[14]);
            info.aItemnum3 = int.Parse(d[15]);
            info.aInfo = d[16];

            allActivity[info.aID] = info;
        }
    }


    public static Dictionary<ObscuredUInt, LimitInfo> allLimit = new Dictionary<ObscuredUInt, LimitInfo>();

    public class LimitInfo
    {
        public ObscuredUInt lID;
        public ObscuredUInt lEvent;//事件ID
        public ObscuredUInt lValue;//保护数值
    }
    /// <summary>
    /// Three unsigned columns per row: id, event and value.
    /// </summary>
    void LoadLimit(string txt)
    {
        List<string[]> data = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < data.Count; i++)
        {
            string[] d = data[i];
            LimitInfo info = new LimitInfo();

            info.lID = uint.Parse(d[0]);
            info.lEvent = uint.Parse(d[1]);
            info.lValue = uint.Parse(d[2]);

            allLimit[info.lID] = info;
        }
    }

    public class fightTalk
    {
        public ObscuredUInt fID;//ID
        public ObscuredUInt fTime;//间隔时长
        public ObscuredUInt fTarget;//目标ID
        public string fContent;//台词
    }

    public static Dictionary<ObscuredUInt, Gift> giftDic = new Dictionary<ObscuredUInt, Gift>();
    /// <summary>
    /// The five item and count pairs are stored twice: as the named fields and in the two arrays,
    /// which LoadGift fills from the same columns.
    /// </summary>
    public class Gift
    {
        public ObscuredUInt ID;//赛道ID
        public ObscuredUInt lv;//赛道等级
        public ObscuredUInt count;//赛道次数
        public ObscuredUInt item1;//连续胜利礼品
        public ObscuredUInt num1;
        public ObscuredUInt item2;
        public ObscuredUInt num2;
        public ObscuredUInt item3;
        public ObscuredUInt num3;
        public ObscuredUInt item4;
        public ObscuredUInt num4;
        public ObscuredUInt item5;
        public ObscuredUInt num5;
        /// <summary>
        /// Allocated per instance, so each Gift has its own five-slot arrays.
        /// </summary>
        public ObscuredUInt[] itemArr = new ObscuredUInt[5];
        public ObscuredUInt[] itemNum = new ObscuredUInt[5];
    }
    /// <summary>
    /// Fourteen columns per row: id, level, count, then five item and count pairs in columns 3 to
    /// 12.
    /// </summary>
    void LoadGift(string txt)
    {
        List<string[]> data = ToolCSV.ReadTXT(txt);
        for (int i = 1; i < data.Count; i++)
        {
            string[] d = data[i];
            Gift info = new Gift();

            info.ID = uint.Parse(d[0]);
            info.lv = uint.Parse(d[1]);
            info.count = uint.Parse(d[2]);
            info.item1 = uint.Parse(d[3]);
            info.num1 = uint.Parse(d[4]);
            info.item2 = uint.Parse(d[5]);
            info.num2 = uint.Parse(d[6]);
            info.item3 = uint.Parse(d[7]);
            info.num3 = uint.Parse(d[8]);
            info.item4 = uint.Parse(d[9]);
            info.num4 = uint.Parse(d[10]);
            info.item5 = uint.Parse(d[11]);
            info.num5 = uint.Parse(d[12]);

            // Item j comes from column 2j+3 and its count from 2j+4. Trace: j=0 reads columns 3
            // and 4, and j=4 reads 11 and 12, the same cells as item5 and num5.
            for (int j = 0; j < 5; j++)
            {
                info.itemArr[j] = uint.Parse(d[2 * j + 3]);
                info.itemNum[j] = uint.Parse(d[2 * j + 4]);
            }

            // Add throws ArgumentException if the id is already present, so this table does not
            // merge on reload.
            giftDic.Add(info.ID, info);
        }
    }
    #endregion
}
