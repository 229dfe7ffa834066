// Stand-in for the game server's store: the one player, read from a small data file and kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using Msg;

namespace GameServer
{
    public class PlayerState
    {
        public PlayerData Data = new PlayerData();
        public Extern Extern = new Extern();
        public Activity Activity = new Activity();
        public Dictionary<uint, MsgItem> Items = new Dictionary<uint, MsgItem>();
        public Dictionary<uint, MsgCar> Cars = new Dictionary<uint, MsgCar>();
        /// <summary>The game's Cars table (src/Resources/Config/Cars.txt), for prices: id → columns.</summary>
        public Dictionary<uint, string[]> CarTable = new Dictionary<uint, string[]>();
        /// <summary>The game's Map table (races), for rewards: id → columns.</summary>
        public Dictionary<uint, string[]> MapTable = new Dictionary<uint, string[]>();
        /// <summary>CarTransform (car → level → part modules) and Modules (module → price), for part upgrades.</summary>
        public Dictionary<string, string[]> TransformTable = new Dictionary<string, string[]>();
        public Dictionary<uint, string[]> ModuleTable = new Dictionary<uint, string[]>();
        /// <summary>Adjust (car → tuning maxima and prices), for tuning.</summary>
        public Dictionary<uint, string[]> AdjustTable = new Dictionary<uint, string[]>();
        /// <summary>Shop (row → item, sell type, price, number) and Item (item → type, value), for the item shop and the bag.</summary>
        public Dictionary<uint, string[]> ShopTable = new Dictionary<uint, string[]>();
        public Dictionary<uint, string[]> ItemTable = new Dictionary<uint, string[]>();
        public RaceMapStart Race;
        /// <summary>TierRace (tier → track), and the player's best time in each tier.</summary>
        public Dictionary<uint, string[]> TierTable = new Dictionary<uint, string[]>();
        public Dictionary<uint, uint> TierBest = new Dictionary<uint, uint>();
        /// <summary>LadderRace (id → race); each player's place on the ladder (the others first, by id, then this one),
        /// the ladder's cool-down end, win streak and news; the last run the player drove, which ladder ghosts replay.</summary>
        public Dictionary<uint, string[]> LadderTable = new Dictionary<uint, string[]>();
        public Dictionary<uint, uint> LadderRanks = new Dictionary<uint, uint>();
        public uint LadderCd, WinStreak;
        public List<LadderLog> LadderNews = new List<LadderLog>();
        public string LastRun = "";
        /// <summary>Today's random race and the day (clock seconds / 86400) it was picked.</summary>
        public MsgDailyRandom DailyRandom;
        public uint DailyRandomDay;
        /// <summary>Event (liveness events: type, count, score), activityreward (rewards by type and value), and the
        /// player's count for each event.</summary>
        public Dictionary<uint, string[]> EventTable = new Dictionary<uint, string[]>();
        public Dictionary<uint, string[]> RewardTable = new Dictionary<uint, string[]>();
        public Dictionary<uint, MsgEvent> Events = new Dictionary<uint, MsgEvent>();
        /// <summary>activity (today's activities: condition count, event type, rewards) with the player's progress, and
        /// Achivement (event type, id, count, reward, points) with the achievements taken, the points and the
        /// server's own counters (id 100: races won).</summary>
        public Dictionary<uint, string[]> ActTable = new Dictionary<uint, string[]>();
        public Dictionary<uint, Act> Acts = new Dictionary<uint, Act>();
        public Dictionary<uint, string[]> AchTable = new Dictionary<uint, string[]>();
        public HashSet<uint> AchTaken = new HashSet<uint>();
        public Dictionary<uint, uint> AchCounters = new Dictionary<uint, uint>();
        public uint AchPoint;
        /// <summary>The Skill tables (skill → level → needed level, silver, gold, seconds) and the player's skills.</summary>
        public Dictionary<uint, Dictionary<uint, string[]>> SkillTable = new Dictionary<uint, Dictionary<uint, string[]>>();
        public Dictionary<uint, MsgSkill> Skills = new Dictionary<uint, MsgSkill>();
        public uint MaxOil = 30;
        public Dictionary<uint, MsgFriend> Friends = new Dictionary<uint, MsgFriend>();
        public Dictionary<uint, MsgFriend> Others = new Dictionary<uint, MsgFriend>();
        public Dictionary<uint, Mail> Mails = new Dictionary<uint, Mail>();
        public List<ActionNews> News = new List<ActionNews>();
        /// <summary>The looks' tables (part → row id → type,name,money,mType,…): wheels (8), tails (9), dials (11); the
        /// paints (7) per car (CarDecoration/&lt;car&gt;.txt: id,name,money,type,…); the upgrade cool-downs by tier (CarUpgradeCD).</summary>
        public Dictionary<uint, Dictionary<uint, string[]>> LookTables = new Dictionary<uint, Dictionary<uint, string[]>>();
        public Dictionary<uint, Dictionary<uint, string[]>> PaintTables = new Dictionary<uint, Dictionary<uint, string[]>>();
        public Dictionary<uint, string[]> UpgradeCdTable = new Dictionary<uint, string[]>();
        /// <summary>Tasks (1 under way, 2 done, 3 handed in) and the task table (rewards, next task).</summary>
        public Dictionary<uint, Task> Tasks = new Dictionary<uint, Task>();
        public Dictionary<uint, string[]> TaskTable = new Dictionary<uint, string[]>();
        /// <summary>everydayGift (day → item, number), what each day's sign-in pays.</summary>
        public Dictionary<uint, string[]> SignTable = new Dictionary<uint, string[]>();
        /// <summary>gift (id → items), what the map chests pay; and the player's best time on each race won.</summary>
        public Dictionary<uint, string[]> GiftTable = new Dictionary<uint, string[]>();
        public Dictionary<uint, RaceBest> RaceBest = new Dictionary<uint, RaceBest>();
        public int PlatesMade;
        public uint MessagesSent;
        public uint MaxBuyOil = 1;

        /// <summary>Lines "PlayerData.Field=value", "Extern.Field=value", "Activity.Field=value", "car=modelId,color[,repair end time]", "item=id,number" and "friend"/"other=id,name,level".</summary>
        public static PlayerState Load(string path)
        {
            PlayerState s = new PlayerState();
            string dir = AppContext.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
            string config = Path.Combine(dir ?? ".", "src", "Resources", "Config");
            s.CarTable = Table(Path.Combine(config, "Cars.txt"), 1);
            s.MapTable = Table(Path.Combine(config, "Map.txt"), 0);
            s.ModuleTable = Table(Path.Combine(config, "Modules.txt"), 0);
            s.AdjustTable = Table(Path.Combine(config, "Adjust.txt"), 0);
            s.ShopTable = Table(Path.Combine(config, "Shop.txt"), 0);
            s.TaskTable = Table(Path.Combine(config, "task.txt"), 0);
            s.SignTable = Table(Path.Combine(config, "everydayGift.txt"), 0);
            s.GiftTable = Table(Path.Combine(config, "gift.txt"), 0);
            s.LookTables[8] = Table(Path.Combine(config, "Wheel.txt"), 0);
            s.LookTables[9] = Table(Path.Combine(config, "tail.txt"), 0);
            s.LookTables[11] = Table(Path.Combine(config, "carDial.txt"), 0);
            foreach (string file in Directory.GetFiles(Path.Combine(config, "CarDecoration"), "*.txt"))
                s.PaintTables[uint.Parse(Path.GetFileNameWithoutExtension(file))] = Table(file, 0);
            s.UpgradeCdTable = Table(Path.Combine(config, "CarUpgradeCD.txt"), 0);
            s.ItemTable = Table(Path.Combine(config, "Item.txt"), 0);
            s.TierTable = Table(Path.Combine(config, "TierRace.txt"), 0);
            s.LadderTable = Table(Path.Combine(config, "LadderRace.txt"), 0);
            s.EventTable = Table(Path.Combine(config, "Event.txt"), 0);
            s.RewardTable = Table(Path.Combine(config, "Activity", "activityreward.txt"), 0);
            s.ActTable = Table(Path.Combine(config, "activity.txt"), 0);
            s.AchTable = Table(Path.Combine(config, "Achivement.txt"), 0);
            foreach (string file in Directory.GetFiles(Path.Combine(config, "Skill"), "*.txt"))
            {
                uint skill = uint.Parse(Path.GetFileNameWithoutExtension(file));
                s.SkillTable[skill] = Table(file, 0);
                s.Skills[skill] = new MsgSkill { Cid = s.Data.Cid, Id = skill };
            }
            string[] rows = File.ReadAllLines(Path.Combine(config, "CarTransform.txt"));
            for (int i = 1; i < rows.Length; i++)
            {
                string[] c = rows[i].Split(',');
                if (c.Length > 7) s.TransformTable[c[1] + "/" + c[2]] = c;
            }
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int eq = line.IndexOf('=');
                string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
                if (key == "car")
                {
                    string[] v = value.Split(',');
                    MsgCar car = s.AddCar(uint.Parse(v[0]), v.Length > 1 ? v[1] : "FFFFFF");
                    if (v.Length > 2) { car.Carsdb.RepairState = 1; car.Carsdb.RepairCd = uint.Parse(v[2]); }
                }
                else if (key == "item")
                {
                    string[] v = value.Split(',');
                    s.Items[uint.Parse(v[0])] = new MsgItem { Itemid = uint.Parse(v[0]), Cid = s.Data.Cid, Number = uint.Parse(v[1]) };
                }
                else if (key == "friend" || key == "other")
                {
                    // friend|other=id,name,level: a friend, or another player the server can recommend.
                    string[] v = value.Split(',');
                    MsgFriend f = new MsgFriend { Cid = s.Data.Cid, Fid = uint.Parse(v[0]), Name = v[1], Lv = uint.Parse(v[2]), Img = "", Tier = 1, Carid = 1000001, OnlineState = true };
                    (key == "friend" ? s.Friends : s.Others)[f.Fid] = f;
                }
                else if (key == "mail")
                {
                    // mail=id,sender,title,content[,silver]: an unread mail, with silver attached when given.
                    string[] v = value.Split(',');
                    uint silver = v.Length > 4 ? uint.Parse(v[4]) : 0;
                    s.Mails[uint.Parse(v[0])] = new Mail
                    {
                        Id = uint.Parse(v[0]), Type = 1, State = 1, Timestamp = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), Sname = v[1], Title = v[2], Theme = v[2], Content = v[3], Rcid = s.Data.Cid,
                        Goods1Id = silver > 0 ? 1001u : 0u, Goods1Num = silver, IsGoodsExist = silver > 0,
                    };
                }
                else if (key == "news")
                {
                    // news=id,actiontype,otherid,para1,para2[,parastr]: an entry of the gift screen's news.
                    string[] v = value.Split(',');
                    s.News.Add(new ActionNews { Id = uint.Parse(v[0]), Cid = s.Data.Cid, Actiontype = uint.Parse(v[1]), Otherid = uint.Parse(v[2]),
                        Para1 = uint.Parse(v[3]), Para2 = uint.Parse(v[4]), Parastr = v.Length > 5 ? v[5] : "", Timestamp = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
                }
                else if (key == "task")
                {
                    // task=id,state
                    string[] v = value.Split(',');
                    s.Tasks[uint.Parse(v[0])] = new Task { Cid = s.Data.Cid, Id = uint.Parse(v[0]), Type = 1, State = uint.Parse(v[1]) };
                }
                else if (key == "skill")
                {
                    // skill=id,level
                    string[] v = value.Split(',');
                    s.Skills[uint.Parse(v[0])] = new MsgSkill { Cid = s.Data.Cid, Id = uint.Parse(v[0]), Lv = uint.Parse(v[1]) };
                }
                else if (key == "act")
                {
                    // act=id,count,state (1 under way, 2 done, 3 taken)
                    string[] v = value.Split(',');
                    s.Acts[uint.Parse(v[0])] = new Act { Cid = s.Data.Cid, Actid = uint.Parse(v[0]), Evnum = uint.Parse(v[1]), State = uint.Parse(v[2]) };
                }
                else if (key == "event")
                {
                    // event=id,count
                    string[] v = value.Split(',');
                    s.Events[uint.Parse(v[0])] = new MsgEvent { Cid = s.Data.Cid, Id = uint.Parse(v[0]), Type = uint.Parse(s.EventTable[uint.Parse(v[0])][1]), Num = uint.Parse(v[1]) };
                }
                else if (key == "MaxOil" || key == "MaxBuyOil" || key == "LastRun")
                    Set(s, key, value);
                else
                {
                    string[] k = key.Split('.');
                    object target = k[0] == "PlayerData" ? s.Data : k[0] == "Extern" ? (object)s.Extern : s.Activity;
                    Set(target, k[1], value);
                }
            }
            foreach (uint act in s.ActTable.Keys)
                if (!s.Acts.ContainsKey(act)) s.Acts[act] = new Act { Cid = s.Data.Cid, Actid = act, State = 1 };
            foreach (uint cid in s.Others.Keys.Concat(s.Friends.Keys).OrderBy(c => c)) s.LadderRanks[cid] = (uint)s.LadderRanks.Count + 1;
            s.LadderRanks[s.Data.Cid] = (uint)s.LadderRanks.Count + 1;
            return s;
        }

        static Dictionary<uint, string[]> Table(string path, int key)
        {
            Dictionary<uint, string[]> t = new Dictionary<uint, string[]>();
            string[] rows = File.ReadAllLines(path);
            for (int i = 1; i < rows.Length; i++)
            {
                string[] c = rows[i].Split(',');
                if (c.Length > key + 1) t[uint.Parse(c[key])] = c;
            }
            return t;
        }

        static void Set(object target, string name, string value)
        {
            FieldInfo f = target.GetType().GetField(name);
            if (f != null) { f.SetValue(target, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture)); return; }
            PropertyInfo p = target.GetType().GetProperty(name);
            if (p == null) throw new ArgumentException("no field " + target.GetType().Name + "." + name);
            object v = p.PropertyType == typeof(string) ? value : Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture);
            p.SetValue(target, v);
            FieldInfo has = target.GetType().GetField("has" + name);
            if (has != null) has.SetValue(target, true);
        }

        /// <summary>A new car: every part at level 1, no tuning.</summary>
        public MsgCar AddCar(uint modelId, string color)
        {
            MsgCar car = new MsgCar();
            car.Carsdb = new CarsDB { Cid = Data.Cid, Modelid = modelId, IsNew = true, PlayerList = "", WheelTypeList = 1, DialList = 1 };
            car.Equipt = new MsgEquipt { Cid = Data.Cid, Modelid = modelId, Engine = 1, N2o = 1, GearboxManual = 1, Wheel = 1, Spoiler = 1, Color = color, WheelType = 1, DialType = 1, Licenseplate = "" };
            car.ExtendSave = new ExtendVal { Cid = Data.Cid, Modelid = modelId };
            car.ExtendNew = new ExtendVal { Cid = Data.Cid, Modelid = modelId };
            car.Park = new MsgPark { Name = "", Img = "" };
            Cars[modelId] = car;
            return car;
        }
    }
}
