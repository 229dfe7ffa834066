// Stand-in for the game server's logic: each request a job sends, answered with the messages the client waits for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Msg;

namespace GameServer
{
    public class Handlers
    {
        readonly PlayerState state;
        readonly string host;
        readonly int gamePort;

        public Handlers(PlayerState state, string host, int gamePort)
        {
            this.state = state;
            this.host = host;
            this.gamePort = gamePort;
        }

        /// <summary>A file the Player writes the time its game has reached into (--clock); none, or not yet written: this machine's clock.</summary>
        public static string Clock;

        readonly Random random = new Random();

        static uint Now()
        {
            uint now;
            if (Clock != null && System.IO.File.Exists(Clock) && uint.TryParse(System.IO.File.ReadAllText(Clock), out now)) return now;
            return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>A finished map race: a win pays the race's silver and experience (Map columns 8, 9) and opens the next race.</summary>
        List<Reply> Finish(RaceMapResult sent, bool quick)
        {
            List<Reply> r = new List<Reply>();
            RaceMapStart race = state.Race;
            string[] row = state.MapTable[race.Id];
            bool win = sent.Result == 1;
            uint silver = win ? uint.Parse(row[8]) : 0, exp = win ? uint.Parse(row[9]) : 0;
            state.Data.Silver += silver;
            state.Data.Exp += exp;
            if (sent.Operate.Length > 0) state.LastRun = sent.Operate;
            // A won race's time (hundredths) is kept as the player's best on it, with the car driven; a sweep keeps none.
            RaceBest kept;
            state.RaceBest.TryGetValue(race.Id, out kept);
            if (win && !quick && (kept == null || sent.Time < kept.Time))
                state.RaceBest[race.Id] = kept = new RaceBest { Carid = race.Carid != 0 ? race.Carid : state.Data.Curcar, Username = state.Data.Nickname, Time = sent.Time };
            // Nitrous bottles used in the race leave the player's stock.
            if (sent.Useno2 > 0)
            {
                state.Data.Nitrogen -= Math.Min(sent.Useno2, state.Data.Nitrogen);
                r.Add(new Reply(MsgId.ID_MsgModifyNo2, new MsgModifyNo2 { Cmd = 0, Value = state.Data.Nitrogen }));
            }
            // A ladder race: a win takes the rival's place when it is higher; either way news and a 10-minute cool-down.
            if (race.Type == 5)
            {
                uint rivalId = uint.Parse(race.Value), mine = state.LadderRanks[state.Data.Cid], theirs = state.LadderRanks[rivalId];
                if (win && theirs < mine) { state.LadderRanks[state.Data.Cid] = theirs; state.LadderRanks[rivalId] = mine; }
                state.WinStreak = win ? state.WinStreak + 1 : 0;
                state.LadderCd = Now() + 600;
                MsgFriend rival = OtherPlayer(rivalId);
                state.LadderNews.Add(new LadderLog { Id = (uint)state.LadderNews.Count + 1, Cid = state.Data.Cid, Name = state.Data.Nickname, Tid = rivalId, Tname = rival.Name, Time = Now(),
                    Result = sent.Result, Slot = state.LadderRanks[state.Data.Cid], Tslot = state.LadderRanks[rivalId] });
            }
            // A tier (daily) race keeps the tier's best time and leaves the map progress alone.
            else if (race.Type == 4)
            {
                uint tier = uint.Parse(race.Value), best;
                if (win && (!state.TierBest.TryGetValue(tier, out best) || sent.Time < best)) state.TierBest[tier] = sent.Time;
            }
            else if (win && race.Id >= state.Data.RaceMap)
            {
                uint next = 0;
                foreach (uint id in state.MapTable.Keys) if (id > race.Id && (next == 0 || id < next)) next = id;
                state.Data.RaceMap = next != 0 ? next : race.Id + 1;
            }
            state.Race = null;
            Progress(1, win ? 1u : 0u, race.Id, r);
            r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
            r.Add(new Reply(MsgId.ID_MsgModifyExp, new MsgModifyExp { Lv = state.Data.Lv, Exp = state.Data.Exp }));
            r.Add(new Reply(MsgId.ID_RaceMapResult, new RaceMapResult
            {
                Type = race.Type, Raceid = race.Id, Result = sent.Result, Time = sent.Time, Time2 = sent.Time, Best = kept != null ? kept.Time : 0, Allbest = kept != null ? kept.Time : 0,
                Turn = sent.Turn, Money = silver, Exp = exp, Baseaward = silver, Operate = "", Useno2 = sent.Useno2, Start = sent.Start, Shift = sent.Shift, QuickStart = quick,
            }));
            return r;
        }

        /// <summary>Something the player did: events of eventType count one more (MsgEvent), and tasks under way of that
        /// kind (task column 8: 1 a race won, 2 a car bought) and value (column 9) count one more, done (Task state 2)
        /// at their count (column 7).</summary>
        void Progress(uint eventType, uint kind, uint value, List<Reply> r)
        {
            foreach (KeyValuePair<uint, string[]> e in state.EventTable)
            {
                if (eventType == 0 || e.Value[1] != eventType.ToString()) continue;
                MsgEvent held;
                if (!state.Events.TryGetValue(e.Key, out held)) state.Events[e.Key] = held = new MsgEvent { Cid = state.Data.Cid, Id = e.Key, Type = eventType };
                held.Num++;
                r.Add(new Reply(MsgId.ID_MsgEvent, held));
            }
            foreach (Act act in state.Acts.Values)
            {
                string[] row = state.ActTable[act.Actid];
                if (eventType == 0 || act.State != 1 || row[7] != eventType.ToString()) continue;
                act.Evnum++;
                if (act.Evnum >= uint.Parse(row[6])) act.State = 2;
                r.Add(new Reply(MsgId.ID_Act, act));
            }
            if (kind == 1)
            {
                uint won;
                state.AchCounters.TryGetValue(100, out won);
                state.AchCounters[100] = ++won;
                r.Add(new Reply(MsgId.ID_Achive, new Achive { Aid = 100, Num = won }));
            }
            foreach (Task task in state.Tasks.Values)
            {
                string[] row;
                if (kind == 0 || task.State != 1 || !state.TaskTable.TryGetValue(task.Id, out row) || row[8] != kind.ToString() || row[9] != value.ToString()) continue;
                task.Evnum++;
                if (task.Evnum >= uint.Parse(row[7])) task.State = 2;
                r.Add(new Reply(MsgId.ID_Task, task));
            }
        }

        /// <summary>Reward items in pairs of columns from first to last (an activityreward row: 4-11): silver (1001),
        /// gold (1002) or bag items.</summary>
        void PayReward(string[] row, List<Reply> r, int first = 4, int last = 11)
        {
            ModifyItem items = new ModifyItem { Items = new List<MsgItem>() };
            for (int c = first; c < last; c += 2)
            {
                uint item = uint.Parse(row[c]), n = uint.Parse(row[c + 1]);
                if (item == 1001) state.Data.Silver += n;
                else if (item == 1002) state.Data.Gold += n;
                else if (item != 0) items.Items.Add(Give(item, n));
            }
            r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
            if (items.Items.Count > 0) r.Add(new Reply(MsgId.ID_ModifyItem, items));
        }

        /// <summary>Whether an achievement's count (column 4) is reached for its event type (column 2) and id (3): the
        /// server's counters (10), a car owned (21), cars owned (22), the level (42).</summary>
        bool Reached(string[] row)
        {
            uint need = uint.Parse(row[4]), eid = uint.Parse(row[3]), have;
            switch (row[2])
            {
                case "10": state.AchCounters.TryGetValue(eid, out have); break;
                case "21": have = state.Cars.ContainsKey(eid) ? 1u : 0u; break;
                case "22": have = (uint)state.Cars.Count; break;
                case "42": have = state.Data.Lv; break;
                default: have = 0; break;
            }
            return have >= need;
        }

        /// <summary>Another player of the player file (other or friend) by id; null for none, and for the player itself.</summary>
        MsgFriend OtherPlayer(uint id)
        {
            MsgFriend f;
            return state.Others.TryGetValue(id, out f) || state.Friends.TryGetValue(id, out f) ? f : null;
        }

        Reply LadderSelf()
        {
            return new Reply(MsgId.ID_LadderMsg, new LadderMsg { Cid = state.Data.Cid, Rank = state.LadderRanks[state.Data.Cid], WinStreak = state.WinStreak, Num = state.Extern.MaxLadderTime, Time = state.LadderCd });
        }

        /// <summary>A ghost's car as GhostControl reads it: id;colour;plate;wheel type,size;paint;spoiler;gearbox;engine;nitrous;
        /// four tuning points, with every part at level 1 (CarTransform columns 5, 3, 4).</summary>
        string GhostCar(uint car)
        {
            string[] level = state.TransformTable[car + "/1"];
            return string.Join(";", car, "FFFFFF", "", "1,15", 0, 1, level[5], level[3], level[4], 0, 0, 0, 0);
        }

        MsgItem Give(uint item, uint add, uint take = 0)
        {
            MsgItem held;
            if (!state.Items.TryGetValue(item, out held)) state.Items[item] = held = new MsgItem { Itemid = item, Cid = state.Data.Cid };
            held.Number = held.Number + add - take;
            if (held.Number == 0) state.Items.Remove(item);
            return new MsgItem { Itemid = item, Cid = held.Cid, Number = held.Number };
        }

        MailUnread Unread()
        {
            uint n = 0;
            foreach (Mail m in state.Mails.Values) if (m.State == 1) n++;
            return new MailUnread { Num = n };
        }

        /// <summary>Takes the price in gold or silver; false, and nothing taken, when there is too little.</summary>
        bool Pay(uint price, bool gold)
        {
            if ((gold ? state.Data.Gold : state.Data.Silver) < price) return false;
            if (gold) state.Data.Gold -= price; else state.Data.Silver -= price;
            return true;
        }

        /// <summary>Ending a wait now: 10 gold per started 5 minutes left until endTime, plus 10.</summary>
        static uint RushCost(uint endTime)
        {
            uint now = Now(), left = endTime > now ? endTime - now : 0;
            return (uint)(Math.Round(left / 300.0) + 1) * 10;
        }

        Reply Oil() { return new Reply(MsgId.ID_ModifyOil, new ModifyOil { Cmd = state.Data.OilCd, Value = state.Data.Oil }); }

        MsgMoneyChange Money() { return new MsgMoneyChange { Gold = state.Data.Gold, Silver = state.Data.Silver }; }

        /// <summary>The web log-in: an openid gets the same token as a gate Login and the game server; none gets status 1.</summary>
        public string WebLogin(string target)
        {
            int q = target.IndexOf('?');
            string openid = null;
            foreach (string pair in (q >= 0 ? target.Substring(q + 1) : "").Split('&'))
                if (pair.StartsWith("openid=")) openid = Uri.UnescapeDataString(pair.Substring(7));
            if (string.IsNullOrEmpty(openid)) return "{\"status\":1}";
            string token = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(openid)));
            return "{\"status\":0,\"token\":\"" + token + "\",\"slist\":[{\"ip\":\"" + host + "\",\"port\":" + gamePort +
                ",\"url\":\"\",\"sid\":1,\"sname\":\"Server 1\",\"state\":1}]}";
        }

        /// <summary>Repairs whose end time has passed are over: told on the game connection as they end, or with its next answer.</summary>
        public List<Reply> EndRepairs()
        {
            List<Reply> r = new List<Reply>();
            foreach (KeyValuePair<uint, MsgCar> car in state.Cars)
                if (car.Value.Carsdb.RepairState == 1 && car.Value.Carsdb.RepairCd <= Now())
                {
                    car.Value.Carsdb.RepairState = 0;
                    car.Value.Carsdb.RepairCd = 0;
                    r.Add(new Reply(MsgId.ID_MsgCarRepair, new MsgCarRepair { Carid = car.Key, RepairCd = 0, RepairState = 0 }));
                }
            return r;
        }

        public List<Reply> Handle(MsgId id, byte[] body)
        {
            List<Reply> r = id != MsgId.ID_Login && id != MsgId.ID_ReqServer ? EndRepairs() : new List<Reply>();
            switch (id)
            {
                case MsgId.ID_Login:
                {
                    Login login = Server.Parse<Login>(body);
                    byte[] token = MD5.HashData(Encoding.UTF8.GetBytes(login.Openid ?? ""));
                    r.Add(new Reply(MsgId.ID_RspLogin, new RspLogin { Token = token, Retcode = 0 }));
                    break;
                }
                case MsgId.ID_ReqServer:
                {
                    RspServer rsp = new RspServer { Servers = new List<ServerInfo>() };
                    rsp.Servers.Add(new ServerInfo { Ip = host, Port = (uint)gamePort, Url = "", Sid = 1, Sname = "Server 1", State = 1 });
                    r.Add(new Reply(MsgId.ID_RspServer, rsp));
                    break;
                }
                case MsgId.ID_EnterGame:
                    // The cars and items come first: the client changes scene once PlayerData and Extern are in.
                    r.Add(new Reply(MsgId.ID_MsgServerTime, new MsgServerTime { Servertime = Now() }));
                    r.Add(new Reply(MsgId.ID_CarsData, new CarsData { Car = new List<MsgCar>(state.Cars.Values) }));
                    r.Add(new Reply(MsgId.ID_ItemsData, new ItemsData { Items = new List<MsgItem>(state.Items.Values) }));
                    r.Add(new Reply(MsgId.ID_Activity, state.Activity));
                    r.Add(new Reply(MsgId.ID_PlayerData, state.Data));
                    r.Add(new Reply(MsgId.ID_Extern, state.Extern));
                    r.Add(new Reply(MsgId.ID_MailUnread, Unread()));
                    r.Add(new Reply(MsgId.ID_AnsTaskData, new AnsTaskData { Tasks = new List<Task>(state.Tasks.Values) }));
                    r.Add(new Reply(MsgId.ID_SkillsData, new SkillsData { Skill = new List<MsgSkill>(state.Skills.Values) }));
                    r.Add(new Reply(MsgId.ID_MsgEvents, new MsgEvents { Events = new List<MsgEvent>(state.Events.Values) }));
                    r.Add(new Reply(MsgId.ID_AllSysAct, new AllSysAct { Sysacts = new List<uint>(state.Acts.Keys) }));
                    r.Add(new Reply(MsgId.ID_AllUserAct, new AllUserAct { Acts = new List<Act>(state.Acts.Values) }));
                    r.Add(new Reply(MsgId.ID_Achives, new Achives { Alist = state.AchTaken.Select(a => new Achive { Aid = a, Num = 1 })
                        .Concat(state.AchCounters.Select(c => new Achive { Aid = c.Key, Num = c.Value })).ToList() }));
                    r.Add(new Reply(MsgId.ID_ACHPoint, new ACHPoint { Point = state.AchPoint }));
                    r.Add(new Reply(MsgId.ID_BroadCast, new BroadCast { Priority = 1, Msg = "Welcome, " + state.Data.Nickname }));
                    break;
                case MsgId.ID_ModifyOil:
                {
                    // Fuel comes back one unit every 1800 s since OilCd, up to the tank.
                    uint now = Now();
                    uint gained = (now - state.Data.OilCd) / 1800;
                    if (state.Data.Oil + gained >= state.MaxOil) { state.Data.Oil = Math.Max(state.Data.Oil, state.MaxOil); state.Data.OilCd = now; }
                    else { state.Data.Oil += gained; state.Data.OilCd += gained * 1800; }
                    r.Add(Oil());
                    break;
                }
                case MsgId.ID_BuyOil:
                {
                    // The n-th purchase of the day costs n * 20 gold and fills the tank.
                    uint cost = (state.MaxBuyOil - state.Extern.BuyOil + 1) * 20;
                    if (state.Extern.BuyOil == 0 || !Pay(cost, true)) break;
                    state.Extern.BuyOil--;
                    state.Data.Oil = Math.Max(state.Data.Oil, state.MaxOil);
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(Oil());
                    r.Add(new Reply(MsgId.ID_Extern, state.Extern));
                    break;
                }
                case MsgId.ID_MsgBuyCar:
                {
                    // Cars table: 8 money, 11 colour, 13 sell type (1 silver, 2 gold, 3 unlocked by the map reached).
                    uint car = Server.Parse<MsgBuyCar>(body).Carid;
                    string[] row;
                    if (state.Cars.ContainsKey(car) || !state.CarTable.TryGetValue(car, out row)) break;
                    uint price = uint.Parse(row[8]), sell = uint.Parse(row[13]);
                    if ((sell == 1 || sell == 2) && !Pay(price, sell == 2)) break;
                    r.Add(new Reply(MsgId.ID_MsgAddCar, new MsgAddCar { Car = state.AddCar(car, row[11]) }));
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    // The bought car becomes the current one.
                    state.Data.Curcar = car;
                    r.Add(new Reply(MsgId.ID_MsgCurrentCar, new MsgCurrentCar { Carid = car }));
                    Progress(0, 2, car, r);
                    break;
                }
                case MsgId.ID_MsgCurrentCar:
                {
                    uint car = Server.Parse<MsgCurrentCar>(body).Carid;
                    if (!state.Cars.ContainsKey(car)) break;
                    state.Data.Curcar = car;
                    r.Add(new Reply(MsgId.ID_MsgCurrentCar, new MsgCurrentCar { Carid = car }));
                    break;
                }
                case MsgId.ID_MsgModifyCarRepair:
                {
                    // Finishing a repair now: see RushCost.
                    uint car = Server.Parse<MsgModifyCarRepair>(body).Carid;
                    MsgCar owned;
                    if (!state.Cars.TryGetValue(car, out owned)) break;
                    if (!Pay(RushCost(owned.Carsdb.RepairCd), true)) break;
                    owned.Carsdb.RepairCd = 0;
                    owned.Carsdb.RepairState = 0;
                    r.Add(new Reply(MsgId.ID_MsgCarRepair, new MsgCarRepair { Carid = car, RepairCd = 0, RepairState = 0 }));
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    break;
                }
                case MsgId.ID_MapRaces:
                {
                    // Every map race below RaceMap is cleared.
                    MapRaces races = new MapRaces { Raceids = new List<uint>(), RandomNum = 0 };
                    foreach (uint race in state.MapTable.Keys)
                        if (race < state.Data.RaceMap) races.Raceids.Add(race);
                    r.Add(new Reply(MsgId.ID_MapRaces, races));
                    break;
                }
                case MsgId.ID_MsgMapData:
                {
                    // A section's races the player has reached (below RaceMap), from the Map table's tier column.
                    uint tier = Server.Parse<MsgMapData>(body).Tier;
                    MsgMapData data = new MsgMapData { Tier = tier, Maps = new List<RaceMap>() };
                    foreach (KeyValuePair<uint, string[]> race in state.MapTable)
                        if (race.Value[2] == tier.ToString() && race.Value[3] == "1" && race.Key < state.Data.RaceMap)
                            data.Maps.Add(new RaceMap { Cid = state.Data.Cid, Mapid = race.Key, Carid = state.Data.Curcar, Tier = tier, Time = 0 });
                    r.Add(new Reply(MsgId.ID_MsgMapData, data));
                    break;
                }
                case MsgId.ID_RaceGift:
                {
                    // Map chest 90nn (nn = 3 * (map - 1) + chest) opens at 10, 20, 30 races won on that map; it pays its gift
                    // row once and sets bit nn - 1 of GiftStatus. One not reached, or taken, answers the status unchanged.
                    uint gift = Server.Parse<RaceGift>(body).Itemid, n = gift - 9000, map = (n - 1) / 3 + 1, chest = (n - 1) % 3 + 1;
                    int won = state.MapTable.Count(m => m.Value[3] == "1" && m.Key < state.Data.RaceMap && m.Key % 100000 / 1000 == map);
                    string[] row;
                    if (n >= 1 && n <= 27 && won >= chest * 10 && (state.Data.GiftStatus & (1u << (int)(n - 1))) == 0 && state.GiftTable.TryGetValue(gift, out row))
                    {
                        state.Data.GiftStatus |= 1u << (int)(n - 1);
                        PayReward(row, r, 3, 13);
                    }
                    r.Add(new Reply(MsgId.ID_RaceGift, new RaceGift { Itemid = gift, GiftStatus = state.Data.GiftStatus }));
                    break;
                }
                case MsgId.ID_MsgRaceBest:
                {
                    // A small map's best times, one per difficulty (race 1, map, small map, difficulty: 101011).
                    MsgRaceBest ask = Server.Parse<MsgRaceBest>(body);
                    MsgRaceBest bests = new MsgRaceBest { Tier = ask.Tier, Level = ask.Level, Racebest = new List<RaceBest>() };
                    RaceBest best;
                    for (uint d = 1; d <= 3; d++)
                        if (state.RaceBest.TryGetValue(100000 + ask.Tier * 1000 + ask.Level * 10 + d, out best))
                            bests.Racebest.Add(new RaceBest { Type = d, Carid = best.Carid, Username = best.Username, Time = best.Time / 6000 * 10000 + best.Time % 6000 });
                    r.Add(new Reply(MsgId.ID_MsgRaceBest, bests));
                    break;
                }
                case MsgId.ID_MsgRaceRank:
                {
                    // A track's ranking among the player file's friends, in id order, each at the track's time (Map column 10)
                    // in its car as a ghost run names it.
                    MsgRaceRank ask = Server.Parse<MsgRaceRank>(body);
                    string[] row;
                    if (!state.MapTable.TryGetValue(ask.Level, out row)) break;
                    AnsRaceRank rank = new AnsRaceRank { Myrank = 0, Friend = new List<RaceRank>() };
                    foreach (MsgFriend f in state.Friends.Values.OrderBy(f => f.Fid).Take(5))
                        rank.Friend.Add(new RaceRank { Openid = f.Fid.ToString(), Nickname = f.Name, Headurl = "", Time = (uint)(float.Parse(row[10], System.Globalization.CultureInfo.InvariantCulture) * 1000),
                            Index = (uint)rank.Friend.Count + 1, Operate = "|" + GhostCar(f.Carid) });
                    r.Add(new Reply(MsgId.ID_AnsRaceRank, rank));
                    break;
                }
                case MsgId.ID_RaceMapStart:
                {
                    // A race costs the car's fuel (Cars table column 4).
                    RaceMapStart start = Server.Parse<RaceMapStart>(body);
                    // A tier (daily) race runs on its tier's track (TierRace column 2) and uses one of the day's tries.
                    string[] tierRow;
                    if (start.Type == (uint)4 && state.TierTable.TryGetValue(uint.Parse(start.Value), out tierRow))
                    {
                        if (state.Extern.MaxDailyTime == 0) break;
                        start.Id = uint.Parse(tierRow[2]);
                    }
                    // A ladder race runs on the LadderRace track, against the player whose id was sent, who drives the
                    // last run recorded (none yet: the client races it as a trial); it needs a try left and no cool-down.
                    MsgFriend rival = null;
                    if (start.Type == (uint)5)
                    {
                        uint rivalId = uint.Parse(start.Value);
                        if ((rival = OtherPlayer(rivalId)) == null) break;
                        if (state.Extern.MaxLadderTime == 0 || state.LadderCd > Now()) break;
                        start.Id = uint.Parse(state.LadderTable.Values.First()[2]);
                    }
                    uint car = start.Carid != 0 ? start.Carid : state.Data.Curcar;
                    string[] row;
                    uint fuel = state.CarTable.TryGetValue(car, out row) ? uint.Parse(row[4]) : 0;
                    if (!state.MapTable.ContainsKey(start.Id) || state.Data.Oil < fuel) break;
                    // A quick request for a race not cleared yet (a campaign race from RaceMap on, or a race never won) is run in full.
                    if (!state.RaceBest.ContainsKey(start.Id) && !(state.MapTable[start.Id][3] == "1" && start.Id < state.Data.RaceMap)) start.Quickgame = false;
                    // A quick (sweep) fight uses one of the day's quick starts.
                    if (start.Quickgame && state.Extern.MaxQuickStart == 0) break;
                    // A random race uses one of the day's tries.
                    if (start.Type == (uint)6 && state.Data.DailyTime == 0) break;
                    if (start.Type == (uint)6) { state.Data.DailyTime--; r.Add(new Reply(MsgId.ID_DailyNum, new DailyNum { Num = state.Data.DailyTime })); }
                    if (start.Type == (uint)4) { state.Extern.MaxDailyTime--; r.Add(new Reply(MsgId.ID_Extern, state.Extern)); }
                    if (start.Type == (uint)5) state.Extern.MaxLadderTime--;
                    state.Data.Oil -= fuel;
                    state.Race = start;
                    r.Add(Oil());
                    if (start.Quickgame)
                    {
                        state.Extern.MaxQuickStart--;
                        r.Add(new Reply(MsgId.ID_Extern, state.Extern));
                        r.AddRange(Finish(new RaceMapResult { Result = 1, Time = (uint)(float.Parse(state.MapTable[start.Id][10], System.Globalization.CultureInfo.InvariantCulture) * 1000), Operate = "" }, true));
                        break;
                    }
                    string ghost = rival != null && state.LastRun.Length > 0 ? state.LastRun + "|" + GhostCar(rival.Carid) : "";
                    r.Add(new Reply(MsgId.ID_RaceMapStart, new RaceMapStart { Type = start.Type, Id = start.Id, Value = ghost, Carid = start.Carid, Playername = rival != null ? rival.Name : "", Figureurl = "" }));
                    break;
                }
                case MsgId.ID_TierDataList:
                {
                    // The nine tiers, each with the player's place (1 once it has a time there).
                    TierDataList tiers = new TierDataList { List = new List<TierData>(), Time = (ulong)(86400 - Now() % 86400) };
                    for (uint t = 1; t <= 9; t++) tiers.List.Add(new TierData { Tier = t, Slot = state.TierBest.ContainsKey(t) ? 1u : 0u });
                    r.Add(new Reply(MsgId.ID_TierDataList, tiers));
                    break;
                }
                case MsgId.ID_DailyRankList:
                {
                    // One tier's board: the player alone, with its best time, and the tries left today.
                    uint tier = Server.Parse<DailyRankList>(body).Tier, best;
                    DailyRankList board = new DailyRankList { Tier = tier, List = new List<DailyRankTen>(), Num = state.Extern.MaxDailyTime, Restaddnum = 10 - state.Extern.MaxAddDaily };
                    if (state.TierBest.TryGetValue(tier, out best))
                    {
                        board.List.Add(new DailyRankTen { Cid = state.Data.Cid, Vip = state.Data.Vip, Name = state.Data.Nickname, Lv = state.Data.Lv, Carid = state.Data.Curcar, Time = best });
                        board.Myrank = 1;
                        board.Time = best;
                    }
                    r.Add(new Reply(MsgId.ID_DailyRankList, board));
                    break;
                }
                case MsgId.ID_AddDailyNum:
                {
                    // One more try today, at 5 gold times the tries already bought, at most 10 a day.
                    if (state.Extern.MaxAddDaily >= 10 || !Pay((state.Extern.MaxAddDaily + 1) * 5, true)) break;
                    state.Extern.MaxAddDaily++;
                    state.Extern.MaxDailyTime++;
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(new Reply(MsgId.ID_Extern, state.Extern));
                    r.Add(new Reply(MsgId.ID_AddDailyNum, new AddDailyNum { Num = state.Extern.MaxDailyTime, Restnum = 10 - state.Extern.MaxAddDaily }));
                    break;
                }
                case MsgId.ID_AllLadders:
                case MsgId.ID_RemLadder:
                {
                    // The ladder: every other player with its place, this player's place, tries and cool-down, and the news.
                    RemLadder ladder = new RemLadder { Ladders = new List<MsgLadder>() };
                    foreach (MsgFriend f in state.Others.Values.Concat(state.Friends.Values))
                        ladder.Ladders.Add(new MsgLadder { Cid = f.Fid, Lv = f.Lv, Name = f.Name, Racemap = 101011, Curcar = f.Carid, Time = 0, Rank = state.LadderRanks[f.Fid] });
                    r.Add(new Reply(MsgId.ID_RemLadder, ladder));
                    if (id == MsgId.ID_RemLadder) break;
                    r.Add(LadderSelf());
                    r.Add(new Reply(MsgId.ID_LadderNews, new LadderNews { New = state.LadderNews }));
                    break;
                }
                case MsgId.ID_LadderCD:
                {
                    // Ending the cool-down now, at the rush price.
                    if (state.LadderCd <= Now() || !Pay(RushCost(state.LadderCd), true)) break;
                    state.LadderCd = 0;
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(LadderSelf());
                    break;
                }
                case MsgId.ID_AddLadderNum:
                {
                    // One more ladder try today, at 5 gold times the tries already bought, at most 10 a day.
                    if (state.Extern.AddLadderNum >= 10 || !Pay((state.Extern.AddLadderNum + 1) * 5, true)) break;
                    state.Extern.AddLadderNum++;
                    state.Extern.MaxLadderTime++;
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(new Reply(MsgId.ID_Extern, state.Extern));
                    r.Add(new Reply(MsgId.ID_AddLadderNum, new AddLadderNum { Num = state.Extern.MaxLadderTime, Restnum = 10 - state.Extern.AddLadderNum }));
                    break;
                }
                case MsgId.ID_LadderRankTen:
                {
                    // The top ten places.
                    LadderRankTen top = new LadderRankTen { List = new List<LadderRankMsg>() };
                    foreach (KeyValuePair<uint, uint> place in state.LadderRanks.OrderBy(p => p.Value).Take(10))
                    {
                        MsgFriend f = OtherPlayer(place.Key);
                        top.List.Add(f == null
                            ? new LadderRankMsg { Id = place.Value, Vip = state.Data.Vip, Name = state.Data.Nickname, Lv = state.Data.Lv, Racemap = state.Data.RaceMap, Carid = state.Data.Curcar, Time = 0 }
                            : new LadderRankMsg { Id = place.Value, Vip = 0, Name = f.Name, Lv = f.Lv, Racemap = 101011, Carid = f.Carid, Time = 0 });
                    }
                    r.Add(new Reply(MsgId.ID_LadderRankTen, top));
                    break;
                }
                case MsgId.ID_GetActReward:
                {
                    // activityreward rows of the type asked for, at the value asked for, each taken once: liveness (4) when the
                    // day's score reaches it; the day's login reward (1) for the days logged in a row (up to 7); sign-in boxes
                    // (3) when that many days (bits 1-31 of Dailysign) are signed.
                    GetActReward ask = Server.Parse<GetActReward>(body);
                    uint value = ask.Type == 1 ? Math.Min(Math.Max(state.Activity.Login, 1), 7) : ask.Value, score = 0;
                    string[] box = state.RewardTable.Values.FirstOrDefault(row => row[1] == ask.Type.ToString() && row[3] == value.ToString());
                    if (box == null) break;
                    if (ask.Type == 4)
                    {
                        foreach (MsgEvent e in state.Events.Values)
                            if (e.Num >= uint.Parse(state.EventTable[e.Id][2])) score += uint.Parse(state.EventTable[e.Id][3]);
                        if (value > score || value <= state.Data.EventReward) break;
                        state.Data.EventReward = value;
                        r.Add(new Reply(MsgId.ID_CurEventReward, new CurEventReward { Val = value }));
                    }
                    else if (ask.Type == 1 && !state.Activity.Loginreward) state.Activity.Loginreward = true;
                    else if (ask.Type == 3 && System.Numerics.BitOperations.PopCount(state.Activity.Dailysign >> 1) >= value && (state.Activity.Reward & (1u << (int)value)) == 0)
                        state.Activity.Reward |= 1u << (int)value;
                    else break;
                    PayReward(box, r);
                    r.Add(new Reply(MsgId.ID_Activity, state.Activity));
                    break;
                }
                case MsgId.ID_ActReward:
                {
                    // A done activity pays its experience (column 9) and items (10-15) once.
                    Act act;
                    if (!state.Acts.TryGetValue(Server.Parse<ActReward>(body).Id, out act) || act.State != 2) break;
                    string[] row = state.ActTable[act.Actid];
                    act.State = 3;
                    state.Data.Exp += uint.Parse(row[9]);
                    PayReward(row, r, 10, 15);
                    r.Add(new Reply(MsgId.ID_MsgModifyExp, new MsgModifyExp { Lv = state.Data.Lv, Exp = state.Data.Exp }));
                    r.Add(new Reply(MsgId.ID_Act, act));
                    break;
                }
                case MsgId.ID_Achive:
                case MsgId.ID_AllAchives:
                {
                    // Taking achievements: each reached one not taken yet pays its item (columns 5, 6) and points (7).
                    List<uint> ids = id == MsgId.ID_Achive ? new List<uint> { Server.Parse<Achive>(body).Aid } : Server.Parse<AllAchives>(body).Achieveids;
                    foreach (uint aid in ids)
                    {
                        string[] row;
                        if (state.AchTaken.Contains(aid) || !state.AchTable.TryGetValue(aid, out row) || !Reached(row)) continue;
                        state.AchTaken.Add(aid);
                        state.AchPoint += uint.Parse(row[7]);
                        PayReward(row, r, 5, 6);
                        r.Add(new Reply(MsgId.ID_Achive, new Achive { Aid = aid, Num = 1 }));
                    }
                    r.Add(new Reply(MsgId.ID_ACHPoint, new ACHPoint { Point = state.AchPoint }));
                    break;
                }
                case MsgId.ID_GMMsg:
                {
                    // GM commands "gold N", "silver N", "oil N" and "lv N" set that value; the answer says what was done.
                    string[] cmd = (Server.Parse<GMMsg>(body).Text ?? "").Trim().Split(' ');
                    uint n;
                    string done = "unknown command: " + string.Join(" ", cmd);
                    if (cmd.Length == 2 && uint.TryParse(cmd[1], out n))
                    {
                        bool known = true;
                        switch (cmd[0])
                        {
                            case "gold": state.Data.Gold = n; break;
                            case "silver": state.Data.Silver = n; break;
                            case "oil": state.Data.Oil = n; break;
                            case "lv": state.Data.Lv = n; break;
                            default: known = false; break;
                        }
                        if (known)
                        {
                            done = cmd[0] + " = " + n;
                            r.Add(new Reply(MsgId.ID_PlayerData, state.Data));
                            r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                        }
                    }
                    r.Add(new Reply(MsgId.ID_GMMsg, new GMMsg { Text = done }));
                    break;
                }
                case MsgId.ID_GrowUpPacket:
                {
                    // The growth pack of the level asked for (activityreward type 300, in order; bit i+1 of GiftBag marks
                    // row i taken), once the player has that level. The yellow-diamond packs need the QQ platform's
                    // membership, which is not here: they are never paid.
                    uint lv = Server.Parse<GrowUpPacket>(body).Lv;
                    List<string[]> growth = state.RewardTable.Values.Where(row => row[1] == "300").ToList();
                    int i = growth.FindIndex(row => row[3] == lv.ToString());
                    if (i < 0 || lv > state.Data.Lv || (state.Data.GiftBag >> (i + 1) & 1) != 0) break;
                    state.Data.GiftBag |= 1u << (i + 1);
                    PayReward(growth[i], r);
                    r.Add(new Reply(MsgId.ID_PlayerData, state.Data));
                    break;
                }
                case MsgId.ID_ModifySkill:
                {
                    // 1 starts training for the level's silver (Skill columns 4, 6); 2 ends it once its time is up; 3 ends
                    // it now for 10 gold per started minute left. An ended training raises the level.
                    ModifySkill ask = Server.Parse<ModifySkill>(body);
                    MsgSkill skill;
                    if (ask.Operate < 1 || ask.Operate > 3 || !state.Skills.TryGetValue(ask.Skillid, out skill) || !state.SkillTable[skill.Id].ContainsKey(skill.Lv + 1)) break;
                    string[] level = state.SkillTable[skill.Id][skill.Lv];
                    int left = int.Parse(level[6]) - (int)(Now() - skill.Cd);
                    if (ask.Operate == 1 && (skill.State != 0 || !Pay(uint.Parse(level[4]), false))) break;
                    if (ask.Operate == 2 && (skill.State != 1 || left > 0)) break;
                    if (ask.Operate == 3 && (skill.State != 1 || !Pay(left <= 0 ? 0 : (uint)((left - 1) / 60 + 1) * 10, true))) break;
                    if (ask.Operate == 1) { skill.State = 1; skill.Cd = Now(); }
                    else { skill.State = 0; skill.Cd = 0; skill.Lv++; }
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(new Reply(MsgId.ID_MsgSkill, skill));
                    break;
                }
                case MsgId.ID_VipRecharge:
                    // The client reports a payment; the billing service is not here and has no payment on record,
                    // so the VIP level and the gold paid in so far stay as they are.
                    r.Add(new Reply(MsgId.ID_VipRecharge, new VipRecharge { Lv = state.Data.Vip, Pay = state.Data.RechargeGold }));
                    break;
                case MsgId.ID_RaceResEncode:
                {
                    // The result comes in the client's packet cipher; the game's own routine decodes it.
                    byte[] coded = Server.Parse<RaceResEncode>(body).Value;
                    System.Reflection.MethodInfo crypt = typeof(CyleTra.MCSendHandler).GetMethod("crypt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    byte[] plain = (byte[])crypt.Invoke(new CyleTra.MCSendHandler(), new object[] { coded });
                    if (state.Race == null) break;
                    r.AddRange(Finish(Server.Parse<RaceMapResult>(plain), false));
                    break;
                }
                case MsgId.ID_MsgCarRemake:
                {
                    // Parts 1-5 (spoiler, n2o, wheel, engine, gearbox) go to the level sent, at the price of that
                    // level's module (CarTransform, Modules: money, 1 silver / 2 gold); the looks (6-11) are set as sent.
                    MsgCarRemake remake = Server.Parse<MsgCarRemake>(body);
                    MsgCar car;
                    if (!state.Cars.TryGetValue(remake.Carid, out car)) break;
                    if (remake.Part >= 1 && remake.Part <= 5)
                    {
                        string[] level;
                        if (!state.TransformTable.TryGetValue(remake.Carid + "/" + remake.Value, out level)) break;
                        int column = new[] { 0, 7, 4, 6, 3, 5 }[remake.Part];
                        string[] module = state.ModuleTable[uint.Parse(level[column])];
                        uint price = uint.Parse(module[3]);
                        bool gold = module[4] == "2";
                        if (!Pay(price, gold)) break;
                        r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                        Progress(2, 0, 0, r);
                        // The car tier's cool-down for that level (CarUpgradeCD column 1-5, seconds) adds to the player's.
                        string[] cds;
                        if (state.UpgradeCdTable.TryGetValue(uint.Parse(state.CarTable[remake.Carid][3]), out cds))
                        {
                            state.Data.UpgradeCd = Math.Max(state.Data.UpgradeCd, Now()) + uint.Parse(cds[Math.Min(5, Math.Max(1, int.Parse(remake.Value)))]);
                            r.Add(new Reply(MsgId.ID_CarUpCD, new CarUpCD { IsUp = state.Data.IsUp, Cd = state.Data.UpgradeCd }));
                        }
                    }
                    uint v;
                    uint.TryParse(remake.Value, out v);
                    // A look bought (cmd 3) costs what the client shows, once: a colour 500 silver, the others their row's
                    // money (column 2) in its currency (column 3: 1 silver, 2 gold); one the car already owns is free.
                    if (remake.Cmd == 3 && remake.Part >= 6 && remake.Part != 10)
                    {
                        uint owned = remake.Part == 7 ? car.Carsdb.PasterList : remake.Part == 8 ? car.Carsdb.WheelTypeList : remake.Part == 9 ? car.Carsdb.SpoilerList : remake.Part == 11 ? car.Carsdb.DialList : 0;
                        Dictionary<uint, string[]> table;
                        string[] look = null;
                        if (remake.Part == 7 ? state.PaintTables.TryGetValue(remake.Carid, out table) : state.LookTables.TryGetValue(remake.Part, out table)) table.TryGetValue(v, out look);
                        bool free = v > 0 && v <= 32 && (owned & (1u << (int)(v - 1))) != 0;
                        if (remake.Part != 6 && look == null) break;
                        if (!free && !Pay(remake.Part == 6 ? 500 : uint.Parse(look[2]), remake.Part != 6 && look[3] == "2")) break;
                        r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    }
                    MsgEquipt e = car.Equipt;
                    switch (remake.Part)
                    {
                        case 1: e.Spoiler = v; break;
                        case 2: e.N2o = v; break;
                        case 3: e.Wheel = v; break;
                        case 4: e.Engine = v; break;
                        case 5: e.GearboxManual = v; break;
                        case 6: e.Color = remake.Value; break;
                        case 7: e.Paster = v; break;
                        case 8: e.WheelType = v; break;
                        case 9: e.SpoilerType = v; break;
                        case 10: e.Licenseplate = remake.Value; break;
                        case 11: e.DialType = v; break;
                    }
                    // A bought look (cmd 3) joins the car's owned list, sent with the whole car before the change.
                    if (remake.Cmd == 3 && v > 0 && v <= 32)
                    {
                        uint bit = 1u << (int)(v - 1);
                        if (remake.Part == 7) car.Carsdb.PasterList |= bit;
                        if (remake.Part == 8) car.Carsdb.WheelTypeList |= bit;
                        if (remake.Part == 9) car.Carsdb.SpoilerList |= bit;
                        if (remake.Part == 11) car.Carsdb.DialList |= bit;
                        r.Add(new Reply(MsgId.ID_MsgCar, car));
                    }
                    r.Add(new Reply(MsgId.ID_MsgCarChange, new MsgCarChange { Carid = remake.Carid, Equipt = remake.Part, Value = remake.Value, UpgradeCd = state.Data.UpgradeCd, OperateType = remake.Cmd }));
                    break;
                }
                case MsgId.ID_CarExtendChange:
                {
                    // Tuning (Adjust: 2-5 maxima, 6 silver, 7 gold): normal raises each stat a quarter of its
                    // maximum, senior half, both capped; the gain waits in ExtendNew until saved.
                    CarExtendChange ask = Server.Parse<CarExtendChange>(body);
                    MsgCar car;
                    string[] adjust;
                    if (!state.Cars.TryGetValue(ask.Carid, out car) || !state.AdjustTable.TryGetValue(ask.Carid, out adjust)) break;
                    bool senior = ask.Moneytype == 2;
                    uint price = uint.Parse(adjust[senior ? 7 : 6]);
                    if (senior && state.Extern.AdvancedTiming > 0) { state.Extern.AdvancedTiming--; price = 0; }
                    if (!Pay(price, senior)) break;
                    ExtendVal saved = car.ExtendSave;
                    Func<int, int, int> raise = (now, max) => Math.Min(max, now + max / (senior ? 2 : 4)) - now;
                    car.ExtendNew = new ExtendVal
                    {
                        Cid = saved.Cid, Modelid = saved.Modelid,
                        Jisu = raise(saved.Jisu, int.Parse(adjust[2])), Jiasu = raise(saved.Jiasu, int.Parse(adjust[3])),
                        Zhuadili = raise(saved.Zhuadili, int.Parse(adjust[4])), Kongzhi = raise(saved.Kongzhi, int.Parse(adjust[5])),
                    };
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(new Reply(MsgId.ID_Extern, state.Extern));
                    r.Add(new Reply(MsgId.ID_CarExtendChange, new CarExtendChange { Carid = ask.Carid, Value = car.ExtendNew, Moneytype = ask.Moneytype }));
                    break;
                }
                case MsgId.ID_SaveExtendChange:
                {
                    SaveExtendChange ask = Server.Parse<SaveExtendChange>(body);
                    MsgCar car;
                    if (!state.Cars.TryGetValue(ask.Carid, out car)) break;
                    ExtendVal gain = car.ExtendNew;
                    car.ExtendSave = new ExtendVal { Cid = car.ExtendSave.Cid, Modelid = car.ExtendSave.Modelid, Jisu = car.ExtendSave.Jisu + gain.Jisu,
                        Jiasu = car.ExtendSave.Jiasu + gain.Jiasu, Zhuadili = car.ExtendSave.Zhuadili + gain.Zhuadili, Kongzhi = car.ExtendSave.Kongzhi + gain.Kongzhi };
                    car.ExtendNew = new ExtendVal { Cid = car.ExtendSave.Cid, Modelid = car.ExtendSave.Modelid };
                    r.Add(new Reply(MsgId.ID_SaveExtendChange, new SaveExtendChange { Carid = ask.Carid, Value = car.ExtendSave, Moneytype = 0 }));
                    break;
                }
                case MsgId.ID_ReqNumList:
                {
                    // Six plates to choose from; a normal list costs 2000 silver while the last one's hour has
                    // not passed, a special one 5 gold. A plate's viewkey is its text.
                    uint type = Server.Parse<ReqNumList>(body).Type;
                    bool cooling = state.Data.CarnumRefreshTime > Now();
                    uint price = type == 1 ? 5u : cooling ? 2000u : 0u;
                    if (!Pay(price, type == 1)) break;
                    if (type == 0) state.Data.CarnumRefreshTime = Now() + 3600;
                    AnsNumList list = new AnsNumList { Type = type, Nums = new List<CarNumber>() };
                    for (int i = 1; i <= 6; i++)
                    {
                        string plate = (type == 1 ? "VIP" : "R") + (state.Data.Cid % 1000).ToString("D3") + (++state.PlatesMade).ToString("D2");
                        list.Nums.Add(new CarNumber { Number = plate, Viewkey = Encoding.UTF8.GetBytes(plate) });
                    }
                    if (price > 0) r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(new Reply(MsgId.ID_AnsNumCD, new AnsNumCD { CdTime = state.Data.CarnumRefreshTime }));
                    r.Add(new Reply(MsgId.ID_AnsNumList, list));
                    break;
                }
                case MsgId.ID_BuyNumber:
                {
                    BuyNumber buy = Server.Parse<BuyNumber>(body);
                    MsgCar car;
                    if (!state.Cars.TryGetValue(buy.Carid, out car) || buy.Viewkey == null) break;
                    car.Equipt.Licenseplate = Encoding.UTF8.GetString(buy.Viewkey);
                    r.Add(new Reply(MsgId.ID_SetNumber, new SetNumber { Carid = buy.Carid, Number = car.Equipt.Licenseplate }));
                    break;
                }
                case MsgId.ID_RefreshNews:
                    r.Add(new Reply(MsgId.ID_ActionNewsList, new ActionNewsList { News = state.News }));
                    break;
                case MsgId.ID_MsgMoneyChange:
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    break;
                case MsgId.ID_ClearUpCD:
                {
                    // Ending the upgrade cool-down now: see RushCost.
                    if (!Pay(RushCost(state.Data.UpgradeCd), true)) break;
                    state.Data.UpgradeCd = 0;
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(new Reply(MsgId.ID_CarUpCD, new CarUpCD { IsUp = state.Data.IsUp, Cd = 0 }));
                    break;
                }
                case MsgId.ID_Say:
                {
                    // The one player's own message comes back as everyone would see it.
                    Say say = Server.Parse<Say>(body);
                    r.Add(new Reply(MsgId.ID_Say, new Say
                    {
                        Id = ++state.MessagesSent, Type = say.Type, Sid = state.Data.Cid, Sname = state.Data.Nickname, S = say.S,
                        Tid = say.Tid, Timestamp = Now(), Gender = state.Data.Gender,
                    }));
                    break;
                }
                case MsgId.ID_MsgFriendList:
                    r.Add(new Reply(MsgId.ID_MsgFriendList, new MsgFriendList { FriendList = new List<MsgFriend>(state.Friends.Values) }));
                    break;
                case MsgId.ID_RecomFrd:
                {
                    RecomFrd recom = new RecomFrd { Friend = new List<MsgFriend>() };
                    foreach (MsgFriend f in state.Others.Values) if (!state.Friends.ContainsKey(f.Fid)) recom.Friend.Add(f);
                    r.Add(new Reply(MsgId.ID_RecomFrd, recom));
                    break;
                }
                case MsgId.ID_AddFrd:
                case MsgId.ID_AddAllFrd:
                {
                    List<uint> ids = id == MsgId.ID_AddFrd ? new List<uint> { Server.Parse<AddFrd>(body).Fid } : Server.Parse<AddAllFrd>(body).Friendid;
                    ModifyFriends added = new ModifyFriends { Friend = new List<MsgFriend>() };
                    foreach (uint fid in ids)
                    {
                        MsgFriend f;
                        if (!state.Others.TryGetValue(fid, out f) || state.Friends.ContainsKey(fid)) continue;
                        state.Friends[fid] = f;
                        added.Friend.Add(f);
                    }
                    r.Add(new Reply(MsgId.ID_ModifyFriends, added));
                    break;
                }
                case MsgId.ID_DelFrd:
                {
                    uint fid = Server.Parse<DelFrd>(body).Fid;
                    if (state.Friends.Remove(fid)) r.Add(new Reply(MsgId.ID_DelFrd, new DelFrd { Fid = fid }));
                    break;
                }
                case MsgId.ID_Mails:
                    // The list holds no contents: the client asks ReadMail for a mail's content when it is opened.
                    r.Add(new Reply(MsgId.ID_Mails, new Mails { Maillist = state.Mails.Values.Select(m => { Mail head = Server.Parse<Mail>(Server.Serialize(m)); head.Content = ""; return head; }).ToList() }));
                    break;
                case MsgId.ID_ReadMail:
                case MsgId.ID_GetMailGoods:
                {
                    // Reading marks the mail read (State 2; 1 is unread); taking its goods (silver, item 1001) pays them once.
                    uint mailId = id == MsgId.ID_ReadMail ? Server.Parse<ReadMail>(body).Mailid : Server.Parse<GetMailGoods>(body).Mailid;
                    Mail mail;
                    if (!state.Mails.TryGetValue(mailId, out mail)) break;
                    mail.State = 2;
                    if (id == MsgId.ID_GetMailGoods && mail.IsGoodsExist)
                    {
                        state.Data.Silver += mail.Goods1Num;
                        mail.IsGoodsExist = false;
                        r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    }
                    r.Add(new Reply(MsgId.ID_Mail, mail));
                    r.Add(new Reply(MsgId.ID_MailUnread, Unread()));
                    break;
                }
                case MsgId.ID_DelMails:
                {
                    DelMails del = Server.Parse<DelMails>(body);
                    foreach (uint mailId in del.Mailids) state.Mails.Remove(mailId);
                    r.Add(new Reply(MsgId.ID_MailUnread, Unread()));
                    r.Add(new Reply(MsgId.ID_DelMails, new DelMails { Mailids = del.Mailids }));
                    break;
                }
                case MsgId.ID_BuyItem:
                {
                    // Shop row: 1 item, 2 sell type (1 silver), 4 price, 5 items per purchase.
                    BuyItem buy = Server.Parse<BuyItem>(body);
                    string[] row;
                    if (!state.ShopTable.TryGetValue(buy.Itemid, out row) || buy.Itemnum == 0) break;
                    uint item = uint.Parse(row[1]), cost = uint.Parse(row[4]) * buy.Itemnum;
                    bool silver = row[2] == "1";
                    if (!Pay(cost, !silver)) break;
                    r.Add(new Reply(MsgId.ID_MsgMoneyChange, Money()));
                    r.Add(new Reply(MsgId.ID_ModifyItem, new ModifyItem { Items = new List<MsgItem> { Give(item, uint.Parse(row[5]) * buy.Itemnum) } }));
                    break;
                }
                case MsgId.ID_MsgUseItem:
                {
                    // Using an item spends it; a fuel can (type 2) adds its value to the tank.
                    MsgUseItem use = Server.Parse<MsgUseItem>(body);
                    MsgItem held;
                    uint n = Math.Max(1u, use.Num);
                    if (!state.Items.TryGetValue(use.Itemid, out held) || held.Number < n) break;
                    string[] row;
                    if (state.ItemTable.TryGetValue(use.Itemid, out row) && row[5] == "2")
                    {
                        state.Data.Oil += uint.Parse(row[6]) * n;
                        r.Add(Oil());
                    }
                    r.Add(new Reply(MsgId.ID_ModifyItem, new ModifyItem { Items = new List<MsgItem> { Give(use.Itemid, 0, n) } }));
                    break;
                }
                case MsgId.ID_MsgDailyRandom:
                {
                    // Today's random race: one of the map races the player has reached, in one of the Cars table's cars, kept until the day changes.
                    uint today = Now() / 86400;
                    if (state.DailyRandom == null || state.DailyRandomDay != today)
                    {
                        List<uint> races = state.MapTable.Where(m => m.Value[3] == "1" && m.Key <= state.Data.RaceMap).Select(m => m.Key).ToList();
                        List<uint> cars = state.CarTable.Keys.ToList();
                        state.DailyRandom = new MsgDailyRandom { Raceid = races[random.Next(races.Count)], Carid = cars[random.Next(cars.Count)] };
                        state.DailyRandomDay = today;
                    }
                    r.Add(new Reply(MsgId.ID_MsgDailyRandom, state.DailyRandom));
                    break;
                }
                case MsgId.ID_LvRank:
                {
                    // The player, its friends and the other players, ranked by level.
                    List<LvRankMsg> all = new List<LvRankMsg> { new LvRankMsg { Cid = state.Data.Cid, Img = "", Vip = state.Data.Vip, Name = state.Data.Nickname, Lv = state.Data.Lv, Racemap = state.Data.RaceMap, Curcar = state.Data.Curcar } };
                    foreach (MsgFriend f in state.Friends.Values) all.Add(new LvRankMsg { Cid = f.Fid, Img = "", Name = f.Name, Lv = f.Lv, Racemap = 101011, Curcar = f.Carid });
                    foreach (MsgFriend f in state.Others.Values) if (!state.Friends.ContainsKey(f.Fid)) all.Add(new LvRankMsg { Cid = f.Fid, Img = "", Name = f.Name, Lv = f.Lv, Racemap = 101011, Curcar = f.Carid });
                    all.Sort((a, b) => b.Lv.CompareTo(a.Lv));
                    uint mine = 0;
                    for (int i = 0; i < all.Count; i++) { all[i].Number = (uint)i + 1; if (all[i].Cid == state.Data.Cid) mine = (uint)i + 1; }
                    r.Add(new Reply(MsgId.ID_LvRank, new LvRank { Myrank = mine, Rankmsg = all }));
                    break;
                }
                case MsgId.ID_SubmitTask:
                {
                    // A done task (state 2) is handed in for the task table's gold, silver and experience
                    // (columns 10-12) and its item (13, 14), and its next task (column 3) starts.
                    Task task;
                    string[] row;
                    uint taskId = Server.Parse<SubmitTask>(body).Id;
                    if (!state.Tasks.TryGetValue(taskId, out task) || task.State != 2 || !state.TaskTable.TryGetValue(taskId, out row)) break;
                    task.State = 3;
                    state.Tasks.Remove(taskId);
                    state.Data.Gold += uint.Parse(row[10]);
                    state.Data.Silver += uint.Parse(row[11]);
                    state.Data.Exp += uint.Parse(row[12]);
                    PayReward(row, r, 13, 14);
                    r.Add(new Reply(MsgId.ID_MsgModifyExp, new MsgModifyExp { Lv = state.Data.Lv, Exp = state.Data.Exp }));
                    r.Add(new Reply(MsgId.ID_Task, task));
                    uint next;
                    if (uint.TryParse(row[3], out next) && state.TaskTable.ContainsKey(next))
                    {
                        Task started = new Task { Cid = state.Data.Cid, Id = next, Type = 1, State = 1 };
                        state.Tasks[next] = started;
                        r.Add(new Reply(MsgId.ID_Task, started));
                    }
                    break;
                }
                case MsgId.ID_MsgAddItem:
                {
                    // The VIP gift, while Extern.IsGet says it can be taken (1); taking it clears that.
                    uint item = Server.Parse<MsgAddItem>(body).Itemid;
                    if (state.Data.Vip == 0 || state.Extern.IsGet != 1 || !state.ItemTable.ContainsKey(item)) break;
                    state.Extern.IsGet = 0;
                    r.Add(new Reply(MsgId.ID_ModifyItem, new ModifyItem { Items = new List<MsgItem> { Give(item, 1) } }));
                    r.Add(new Reply(MsgId.ID_Extern, state.Extern));
                    break;
                }
                case MsgId.ID_ReqSign:
                {
                    // Tip 10: signed in today, paying the everydayGift row of the next day; tip 11: already signed in today.
                    bool today = state.Activity.LastSign / 86400 == Now() / 86400;
                    string[] gift;
                    if (!today && state.SignTable.TryGetValue(state.Activity.Dailysign + 1, out gift))
                    {
                        PayReward(gift, r, 1, 2);
                        state.Activity.Dailysign++;
                        state.Activity.LastSign = Now();
                        state.Activity.Loginreward = true;
                    }
                    r.Add(new Reply(MsgId.ID_Activity, state.Activity));
                    r.Add(new Reply(MsgId.ID_Tip, new Tip { Id = today ? 11u : 10u }));
                    break;
                }
                case MsgId.ID_UpdatePlayerInfo:
                {
                    UpdatePlayerInfo info = Server.Parse<UpdatePlayerInfo>(body);
                    state.Data.Nickname = info.Nickname;
                    state.Data.Gender = info.Gender;
                    r.Add(new Reply(MsgId.ID_UpdatePlayerInfo, new UpdatePlayerInfo { Nickname = info.Nickname, Gender = info.Gender }));
                    break;
                }
                case MsgId.ID_GuideState:
                    state.Data.GuideState = Server.Parse<GuideState>(body).Value;
                    break;
                case MsgId.ID_GuideOver:
                    // A skipped guide is over: the Garage starts no stage again.
                    state.Data.GuideState = 7;
                    break;
                case MsgId.ID_GuideRecord:
                    break;
                case MsgId.ID_HeartBeat:
                    break;
                default:
                    Console.WriteLine("no handler for " + id);
                    break;
            }
            return r;
        }
    }
}
