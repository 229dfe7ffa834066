/*
 * Tracks achievement progress and reward states, plus server-fed activity and car plate data, in
 * three singleton MonoBehaviours that register packet handlers with NetworkMgr in Start. InitData
 * waits for the config to load, then seeds every achievement as not done and builds the per-type
 * lists that later steps index into; reward lookups elsewhere rely on those entries. Progress
 * comes either from server records, which MsgAchive maps to an event type, or from the Achive
 * methods that count owned cars, skills and player data. Both paths go through AddMsgAchive, which
 * stores the value and has UpAchiveReward mark met achievements, and the shared static
 * dictionaries then feed counts, sorting and claim requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using VALDENOR.Car;

public class CRAchiveManager : MonoBehaviour
{
    public static CRAchiveManager instance;

    //ACHIVE
    public static Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, ObscuredUInt>> AchiveInfo = new Dictionary<ObscuredUInt, Dictionary<ObscuredUInt, ObscuredUInt>>(); 
    /// <summary>
    /// Groups achievement ids by their main type, which the code reading it treats as 1 to 4.
    /// UpAchiveReward re-sorts each list by reward state, so entries ready to claim come first.
    /// </summary>
    public static Dictionary<ObscuredUInt, List<ObscuredUInt>> typeAchives = new Dictionary<ObscuredUInt, List<ObscuredUInt>>();
    public static Dictionary<ObscuredUInt, ObscuredInt> AchiveReward = new Dictionary<ObscuredUInt, ObscuredInt>();   //1=can get, 2=not done, 3=get 
    /// <summary>
    /// Holds, for each main type, the count of achievements not in state 2. A type's count is
    /// stored at index type minus one, so main type 1 is index 0.
    /// </summary>
    public static ObscuredInt[] cntMainFinished = new ObscuredInt[4];
    /// <summary>
    /// Achievement point total, replaced whole by each ID_ACHPoint packet.
    /// </summary>
    public static ObscuredUInt mypoint = 0u;

    /// <summary>
    /// A second instance only logs an error and then takes over the static instance, so the last
    /// one to wake wins.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Debug.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
        }
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The handler is removed again in OnDestroy. Its reward lookups read AchiveReward entries
        // that InitData creates.
        NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
        StartCoroutine(InitData());
    }

    bool bInited;
    /// <summary>
    /// Waits one frame at a time until the config is loaded, then seeds each configured achievement
    /// in three ways: reward state 2, a zero progress entry in AchiveInfo under its event type and
    /// event id (an existing entry is kept), and its id in the list for its main type. Several
    /// achievements can share one (type, id) pair, and so one progress value, differing only in
    /// their threshold aENum.
    /// </summary>
    IEnumerator InitData()
    {
        while (!CRConfigManager.loadOK)
            yield return 0;

        // ACHIVE
        foreach (uint cid in CRConfigManager.mAchives.Keys)
        {
            AchiveReward[cid] = 2;
            var ach = CRConfigManager.mAchives[cid];
            if (!AchiveInfo.ContainsKey(ach.aEType))
            {
                Dictionary<ObscuredUInt, ObscuredUInt> eid_num = new Dictionary<ObscuredUInt, ObscuredUInt>();
                eid_num[ach.aEID] = 0u;
                AchiveInfo[ach.aEType] = eid_num;
            }
            else
            {
                if (!AchiveInfo[ach.aEType].ContainsKey(ach.aEID))
                    AchiveInfo[ach.aEType][ach.aEID] = 0u;
            }

            uint type = (uint)CRConfigManager.mAchives[cid].aMainType;
            if (!typeAchives.ContainsKey(type))
            {
                typeAchives.Add(type, new List<ObscuredUInt>());
            }
            typeAchives[type].Add(cid);
        }

        bInited = true;
    }

    void OnDestroy()
    {
        // NetworkMgr may already be gone during shutdown, so the Unity null check guards the
        // removal.
        if (NetworkMgr.instance)
            NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
    }

    /// <summary>
    /// Scans all configured achievements linearly and returns every id whose event type and event
    /// id both match. The result is an empty list when none match.
    /// </summary>
    public List<uint> GetAchID(uint eType, uint nValue)
    {
        List<uint> ids = new List<uint>();
        foreach (uint key in CRConfigManager.mAchives.Keys)
        {
            if ((uint)CRConfigManager.mAchives[key].aEType == eType
                && (uint)CRConfigManager.mAchives[key].aEID == nValue)
            {
                ids.Add(key);
            }
        }
        return ids;
    }

    /// <summary>
    /// Marks each achievement tied to (eType, eID) as met once the stored progress reaches its
    /// threshold. Example: thresholds 5 and 10 with progress 7 set the first to state 1 and leave
    /// the second at 2. A hint pops only when progress equals a threshold exactly, so a jump from 4
    /// to 7 marks it with no hint. A claimed state 3 is never set back to 1.
    /// </summary>
    public void UpAchiveReward(uint eType, uint eID, bool isHint)
    {
        List<uint> ids = GetAchID(eType, eID);
        uint aid = 0;
        for (int i = 0; i < ids.Count; i++)
        {
            uint cid = ids[i];
            var ach = CRConfigManager.mAchives[cid];
            if ((uint)ach.aENum <= (uint)AchiveInfo[eType][eID])
            {
                if (isHint && (uint)ach.aENum == (uint)AchiveInfo[eType][eID])
                {
                    aid = cid;
                    UI_HintMsg.instance.AchieveFinish(aid);
                }
                bool wasNotDone = AchiveReward[cid] == 2;
                if (AchiveReward[cid] != 3)
                    AchiveReward[cid] = 1;
                // This counter is raised only when a met achievement leaves not done (2), so
                // repeated updates do not count it again. RefrestAchieved
                // recomputes the counts from AchiveReward, which is why the packet handlers call
                // it after MsgAchive.
                if (wasNotDone)
                    cntMainFinished[(uint)CRConfigManager.mAchives[cid].aMainType - 1u]++;
            }
        }
        // After any update the four main type lists are re-sorted with Compare, putting state 1
        // first, then 2, then 3. An open achievement window then refreshes its counts.
        System.Comparison<ObscuredUInt> compareTo = new System.Comparison<ObscuredUInt>(Compare);
        typeAchives[1u].Sort(compareTo);
        typeAchives[2u].Sort(compareTo);
        typeAchives[3u].Sort(compareTo);
        typeAchives[4u].Sort(compareTo);

        if (UI_carAchieve.instance != null && UI_carAchieve.instance.isShow())
        {
            UI_carAchieve.instance.refreshMainCnt();
        }
    }

    /// <summary>
    /// Rebuilds cntMainFinished from scratch by counting, per main type, the entries whose state is
    /// 1 or 3. Index i reads typeAchives[i + 1]. Example: states 1, 2 and 3 in main type 2 give
    /// cntMainFinished[1] = 2.
    /// </summary>
    public void RefrestAchieved()
    {
        cntMainFinished[0] = 0;
        cntMainFinished[1] = 0;
        cntMainFinished[2] = 0;
        cntMainFinished[3] = 0;

        for (uint i = 0; i < 4; i++)
        {
            ObscuredInt count = 0;
            List<ObscuredUInt> typeAch = typeAchives[i + 1];
            for (int j = 0; j < typeAch.Count; j++)
            {
                if (AchiveReward[typeAch[j]] != 2)
                    count++;
            }
            cntMainFinished[i] = count;
        }
    }

    /// <summary>
    /// Shows the achievement button badge when at least one reward is in state 1 and hides it
    /// otherwise. The search stops at the first hit.
    /// </summary>
    private void checkNotify()
    {
        bool bCanGet = false;
        foreach (uint k in AchiveReward.Keys)
        {
            if (AchiveReward[k] == 1)
            {
                bCanGet = true;
                break;
            }
        }
        StartCoroutine(ToggleNotify(bCanGet));
    }

    IEnumerator ToggleNotify(bool bshow)
    {
        // because UI_carButtons.Awake happened later to call checkNotify
        while (UI_carButtons.instance == null)
        {
            // Polls once per frame until the button panel exists.
            yield return 0;
        }
        UI_carButtons.instance.toggleNotify(UI_carButtons.BtnIdx.Btn_Achive, bshow);
    }

    /// <summary>
    /// Orders ids by reward state, ascending. Ties compare equal, and List.Sort is not stable, so
    /// same-state entries may change order on each sort.
    /// </summary>
    int Compare(ObscuredUInt A, ObscuredUInt B)
    {
        return (int)AchiveReward[A] - (int)AchiveReward[B];
    }

    /// <summary>
    /// Handles the three achievement packets; any other id is ignored.
    /// </summary>
    protected virtual void PacketProc(int id, System.IO.Stream body)
    {
        switch((Msg.MsgId)id)
        {
            case Msg.MsgId.ID_Achives:
                { 
                    Msg.Achives msg = new Msg.Achives();
                    Msg.Achives.Deserialize(body, msg);

                    // A full list is applied with isHint false, so a sync shows no pop-ups.
                    // RefrestAchieved then replaces the counts built up during the loop.
                    foreach (Msg.Achive ac in msg.Alist)
                    {
                        MsgAchive(ac, false);
                    }

                    RefrestAchieved();
                }
            break;
            case Msg.MsgId.ID_Achive:
                { 
                    Msg.Achive msg = new Msg.Achive();
                    Msg.Achive.Deserialize(body, msg);

                    // A single update is applied with hints on, then the counts are rebuilt and
                    // listeners and the main screen are told.
                    MsgAchive(msg);

                    RefrestAchieved();

                    // Broadcast only when some listener has registered for this event name.
                    if (Messenger.eventTable.ContainsKey("AchieveServer"))
                    {
                        Messenger.Broadcast("AchieveServer", msg);
                    }

                    if(UI_carMain.instance)
                    UI_carMain.instance.CheckAchieve();
                }
            break;
            case Msg.MsgId.ID_ACHPoint:
            {
                 Msg.ACHPoint msg = new Msg.ACHPoint();
                 Msg.ACHPoint.Deserialize(body, msg);
                 mypoint = msg.Point;
                 if (UI_carAchieve.instance != null)
                     UI_carAchieve.instance.RefreshData();
            }
            break;
        }
    }

    /// <summary>
    /// Routes a server record by its id. Ids below 1000 are progress reports, with the id itself as
    /// event id and the event type taken from the id range: below 108 is 10, 108 to 111 is 11, 112
    /// to 419 is 12, 420 to 422 is 13, and any other is 14. Example: Aid 300 with Num 4 becomes
    /// AddMsgAchive(12, 300, 4). Ids of 1000 and up are claim records: a positive Num sets state 3,
    /// and zero changes nothing.
    /// </summary>
    public void MsgAchive(Msg.Achive oac, bool isHint = true)
    {
        if (oac.Aid < 1000)
        {
            uint type = 0;
            if (oac.Aid < 108)
            {
                type = 10;
            }
            else if (oac.Aid >= 108 && oac.Aid < 112)
            {
                type = 11;
            }
            else if (oac.Aid >= 112 && oac.Aid < 420)
            {
                type = 12;
            }
            else if (oac.Aid >= 420 && oac.Aid < 423)
            {
                type = 13;
            }
            else
            {
                type = 14;
            }
            AddMsgAchive(type, oac.Aid, oac.Num, isHint);
        }
        else
        {
            if (oac.Num > 0)
            {
                AchiveReward[oac.Aid] = 3;
            }
        }        
    }

    /// <summary>
    /// Overwrites, rather than adds to, the stored progress for (eType, eid), creating the type
    /// entry if it is missing, then re-evaluates rewards. An event id with no configured
    /// achievement is still stored but matches nothing in UpAchiveReward.
    /// </summary>
    public void AddMsgAchive(uint eType, uint eid, uint value, bool isHint = true)
    {
        if (!AchiveInfo.ContainsKey(eType))
        {
            AchiveInfo.Add(eType, new Dictionary<ObscuredUInt, ObscuredUInt>());
        }
        AchiveInfo[eType][eid] = value;
        UpAchiveReward(eType, eid, isHint);
    }

    /// <summary>
    /// Recomputes the progress that can be derived from current car, skill and player data. Each
    /// value goes through AddMsgAchive with hints on, so any threshold hit exactly pops up.
    /// </summary>
    public void AllBaseAchive()
    {
        Debuger.Log("AllBaseAchive");
        Achive21();
        Achive22();
        Achive23();
        Achive24();
        Achive30();
        Achive31();
        Achive32();
        Achive33();
        Achive34();
        Achive35();
        Achive36();
        Achive40();
        Achive41();
        Achive42();
        Achive43();
    }

    // 已开拥有车总数
    public void Achive21()
    {
        // Each owned car is reported as its own event id with value 1.
        foreach (uint id in CRCarManager.ownCars.Keys)
        {
            AddMsgAchive(21, id, 1);
        }
    }

    // 所有车系全开
    public void Achive22()
    {
        // Reports the total owned car count under event id 0.
        uint num = (uint)CRCarManager.ownCars.Count;
        AddMsgAchive(22, 0, num);
    }

    // 组车档次
    public void Achive23()
    {
        // Counts owned cars per tier and reports each tier present. Tiers with no cars are not
        // sent, so their stored values stay as they were. Example: tiers 1, 1, 3 send (23, 1, 2)
        // and (23, 3, 1).
        Dictionary<uint, uint> id_num = new Dictionary<uint, uint>();
        foreach (uint id in CRCarManager.ownCars.Keys)
        {
            var carCfg = CRConfigManager.cfg_Cars[id];
            int type = (int)carCfg.car_tier;
            if (id_num.ContainsKey((uint)type))
            {
                id_num[(uint)type] = id_num[(uint)type] + 1;
            }
            else
            {
                id_num[(uint)type] = 1;
            }
        }
        foreach (uint id in id_num.Keys)
        {
            AddMsgAchive(23, id, id_num[id]);
        }
    }

    // 众车集品牌
    public void Achive24()
    {
        // Same tally as Achive23, but keyed by brand.
        Dictionary<uint, uint> id_num = new Dictionary<uint, uint>();
        foreach (uint id in CRCarManager.ownCars.Keys)
        {
            var carCfg = CRConfigManager.cfg_Cars[id];
            uint type = (uint)carCfg.car_brand;
            if (id_num.ContainsKey(type))
            {
                id_num[type] = id_num[type] + 1;
            }
            else
            {
                id_num[type] = 1;
            }
        }
        foreach (uint id in id_num.Keys)
        {
            AddMsgAchive(24, id, id_num[id]);
        }
    }

    // 独特的套装
    public void Achive30()
    {
        // Counts the cars whose engine, gearbox, N2o, spoiler and wheel are all at level 5, under
        // event id 0.
        uint num = 0;
        foreach (var item in CRCarManager.ownCars.Values)
        {
            if (item.carData.Equipt.Engine == 5 &&
                item.carData.Equipt.GearboxManual == 5 &&
                item.carData.Equipt.N2o == 5 &&
                item.carData.Equipt.Spoiler == 5 &&
                item.carData.Equipt.Wheel == 5)
            {
                num++;
            }
        }
        AddMsgAchive(30, 0, num);
    }

    // 单项五级改装
    public void Achive31()
    {
        // All five keys start at zero, so every part slot is reported, including zero counts.
        Dictionary<uint, uint> id_num = new Dictionary<uint, uint>();
        id_num[1] = 0;
        id_num[2] = 0;
        id_num[3] = 0;
        id_num[4] = 0;
        id_num[5] = 0;
        foreach (var item in CRCarManager.ownCars.Values)
        {
            if (item.carData.Equipt.Engine == 5)
            {
                id_num[1]++;
            }
            else if (item.carData.Equipt.GearboxManual == 5)
            {
                id_num[2]++;
            }
            else if (item.carData.Equipt.Spoiler == 5)
            {
                id_num[3]++;
            }
            else if (item.carData.Equipt.N2o == 5)
            {
                id_num[4]++;
            }
            else if (item.carData.Equipt.Wheel == 5)
            {
                id_num[5]++;
            }
        }
        foreach (uint id in id_num.Keys)
        {
            AddMsgAchive(31, id, id_num[id]);
        }
    }

    //发动机大师
    public void Achive32()
    {
        // Counts are cumulative: a car with engine level 3 adds to ids 1, 2 and 3, so id n holds
        // the number of cars with engine at level n or higher. Achive33 to Achive36 repeat this
        // for gearbox, spoiler, wheel and N2o.
        Dictionary<uint, uint> id_num = new Dictionary<uint, uint>();
        id_num[1] = 0;
        id_num[2] = 0;
        id_num[3] = 0;
        id_num[4] = 0;
        id_num[5] = 0;
        foreach (var item in CRCarManager.ownCars.Values)
        {
            if (item.carData.Equipt.Engine >= 1)
                id_num[1]++;
            if (item.carData.Equipt.Engine >= 2)
                id_num[2]++;
            if (item.carData.Equipt.Engine >= 3)
                id_num[3]++;
            if (item.carData.Equipt.Engine >= 4)
                id_num[4]++;
            if (item.carData.Equipt.Engine >= 5)
                id_num[5]++;
        }
        foreach (uint id in id_num.Keys)
        {
            AddMsgAchive(32, id, id_num[id]);
        }
    }

    //变速箱大师
    public void Achive33()
    {
        Dictionary<uint, uint> id_num = new Dictionary<uint, uint>();
        id_num[1] = 0;
        id_num[2] = 0;
        id_num[3] = 0;
        id_num[4] = 0;
        id_num[5] = 0;
        foreach (var item in CRCarManager.ownCars.Values)
        {
            if (item.carData.Equipt.GearboxManual >= 1)
                id_num[1]++;
            if (item.carData.Equipt.GearboxManual >= 2)
                id_num[2]++;
            if (item.carData.Equipt.GearboxManual >= 3)
                id_num[3]++;
            if (item.carData.Equipt.GearboxManual >= 4)
                id_num[4]++;
            if (item.carData.Equipt.GearboxManual >= 5)
                id_num[5]++;
        }
        foreach (uint id in id_num.Keys)
        {
            AddMsgAchive(33, id, id_num[id]);
        }
    }

    //尾翼大师
    public void Achive34()
    {
        Dictionary<uint, uint> id_num = new Dictionary<uint, uint>();
        id_num[1] = 0;
        id_num[2] = 0;
        id_num[3] = 0;
        id_num[4] = 0;
        id_num[5] = 0;
        foreach (var item in CRCarManager.ownCars.Values)
        {
            if (item.carData.Equipt.Spoiler >= 1)
                id_num[1]++;
            if (item.carData.Equipt.Spoiler >= 2)
                id_num[2]++;
            if (item.carData.Equipt.Spoiler >= 3)
                id_num[3]++;
            if (item.carData.Equipt.Spoiler >= 4)
                id_num[4]++;
            if (item.carData.Equipt.Spoiler >= 5)
                id_num[5]++;
        }
        foreach (uint id in id_num.Keys)
        {
            AddMsgAchive(34, id, id_num[id]);
        }
    }

    //车轮大师
    public void Achive35()
    {
        Dictionary<uint, uint> id_num = new Dictionary<uint, uint>();
        id_num[1] = 0;
        id_num[2] = 0;
        id_num[3] = 0;
        id_num[4] = 0;
        id_num[5] = 0;
        foreach (var item in CRCarManager.ownCars.Values)
        {
            if (item.carData.Equipt.Wheel >= 1)
                id_num[1]++;
            if (item.carData.Equipt.Wheel >= 2)
                id_num[2]++;
            if (item.carData.Equipt.Wheel >= 3)
                id_num[3]++;
            if (item.carData.Equipt.Wheel >= 4)
                id_num[4]++;
            if (item.carData.Equipt.Wheel >= 5)
                id_num[5]++;
        }
        foreach (uint id in id_num.Keys)
        {
            AddMsgAchive(35, id, id_num[id]);
        }
    }

    //氮气大师
    public void Achive36()
    {
        Dictionary<uint, uint> id_num = new Dictionary<uint, uint>();
        id_num[1] = 0;
        id_num[2] = 0;
        id_num[3] = 0;
        id_num[4] = 0;
        id_num[5] = 0;
        foreach (var item in CRCarManager.ownCars.Values)
        {
            if (item.carData.Equipt.N2o >= 1)
                id_num[1]++;
            if (item.carData.Equipt.N2o >= 2)
                id_num[2]++;
            if (item.carData.Equipt.N2o >= 3)
                id_num[3]++;
            if (item.carData.Equipt.N2o >= 4)
                id_num[4]++;
            if (item.carData.Equipt.N2o >= 5)
                id_num[5]++;
        }
        foreach (uint id in id_num.Keys)
        {
            AddMsgAchive(36, id, id_num[id]);
        }
    }

    public void Achive40() 
    {
        // Reports (40, 10, 1) only when exactly four skills are at level 10 or higher. Otherwise
        // nothing is sent and the stored value stays.
        int num = 0;
        foreach (var item in CRSkillManager.mSkillData.Values)
        {
            if (item.data.Lv >= 10)
            {
                num++;
            }
        }
        if (num == 4)
        {
            AddMsgAchive(40, 10, 1);
        }
    }

    public void Achive41()
    {
        // Each skill's level is reported under its skill id.
        foreach (var item in CRSkillManager.mSkillData.Values)
        {
            AddMsgAchive(41, item.data.Id, item.data.Lv);
        }
    }

    public void Achive42()
    {
        // Reports the player level under event id 0.
        AddMsgAchive(42, 0, CRPlayerManager.mPlayerData.Lv);
    }

    public void Achive43()
    {
        // Reports value 1 for every id from 101011 up to, but not including, the player's RaceMap.
        // When RaceMap is 101011 or less, the loop sends nothing.
        for (uint id = 101011; id < CRPlayerManager.mPlayerData.RaceMap; id++)
        {
            AddMsgAchive(43, id, 1);
        }
    }

    // All Can Get Archs
    public List<uint> GetAllCanAchieves()
    {
        // Collects every id in state 1, in dictionary enumeration order.
        List<uint> list = new List<uint>();
        foreach (uint k in AchiveReward.Keys)
        {
            if (AchiveReward[k] == 1)
            {
                list.Add(k);
            }
        }
        return list;
    }

    /// <summary>
    /// Logs the count and sends the whole list as one request. Local reward states are left
    /// unchanged here.
    /// </summary>
    public void SendGetAllCanAchieves(List<uint> list)
    {
        print(list.Count);
        NetworkMgr.m_pSend.SEND_CG_REQ_ALLACHIEVES(list);
    }
}

/// <summary>
/// Keeps the day's system activity ids and the latest stage record per activity id, both filled
/// only from server packets.
/// </summary>
public class CRActivityManager : MonoBehaviour
{
    public static CRActivityManager instance;

    public static List<ObscuredUInt> TodayActIDs = new List<ObscuredUInt>();
    public static Dictionary<uint, Msg.Act> NowActStages = new Dictionary<uint, Msg.Act>();

    void Awake()
    {
        if (instance != null)
        {
            Debug.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
        }
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
    }

    protected virtual void PacketProc(int id, System.IO.Stream body)
    {
        switch ((Msg.MsgId)id)
        {
            case Msg.MsgId.ID_AllSysAct:
                {
                    Msg.AllSysAct msg = new Msg.AllSysAct();
                    Msg.AllSysAct.Deserialize(body, msg);
                    // The list is cleared first, so each ID_AllSysAct replaces it whole.
                    TodayActIDs.Clear();
                    for (int i = 0; i < msg.Sysacts.Count; i++)
                    {
                        TodayActIDs.Add(msg.Sysacts[i]);
                    }
                }
                break;
            case Msg.MsgId.ID_AllUserAct:
                {
                    Msg.AllUserAct msg = new Msg.AllUserAct();
                    Msg.AllUserAct.Deserialize(body, msg);
                    // Records are merged by Actid rather than cleared first, so activities missing
                    // from this packet keep their earlier record.
                    for (int i = 0; i < msg.Acts.Count; i++)
                    {
                        NowActStages[msg.Acts[i].Actid] = msg.Acts[i];
                    }
                    
                }
                break;
            case Msg.MsgId.ID_Act:
                {
                    Msg.Act msg = new Msg.Act();
                    Msg.Act.Deserialize(body, msg);
                    NowActStages[msg.Actid] = msg;
                    if (Messenger.eventTable.ContainsKey("EvChange"))
                    {
                        Messenger.Broadcast("EvChange", msg);
                    }
                    // State 2 refreshes the main screen activity marker and shows a finish hint
                    // for that activity.
                    if (msg.State == 2)
                    {
                        UI_carMain.instance.SetActPoint();
                        UI_HintMsg.instance.ActivityFinish(msg.Actid);
                    }
                }
                break;
        }
    }

}

/// <summary>
/// Holds the latest plate number offer list, its type and the refresh cooldown from the server, and
/// applies a chosen number to a car.
/// </summary>
public class CRCarMakeManager : MonoBehaviour
{
    public static CRCarMakeManager instance;

    public static uint nowNumType = 0;
    public static List<Msg.CarNumber> nowGetNums = new List<Msg.CarNumber>();
    public static uint numCD = 0;
    void Awake()
    {
        if (instance != null)
        {
            Debuger.LogError(GetType().ToString() + " more than one! at GameObject:" + gameObject);
        }
        instance = this;
        Debuger.Log("CRPlayerManager start");
    }

    // Use this for initialization
    void Start()
    {
        NetworkMgr.instance.AddDelegatePacketProc(PacketProc);
    }

    void OnDestroy()
    {
        if (NetworkMgr.instance)
            NetworkMgr.instance.DelDelegatePacketProc(PacketProc);
    }

    protected virtual void PacketProc(int id, System.IO.Stream body)
    {
        switch ((Msg.MsgId)id)
        {
            case Msg.MsgId.ID_AnsNumList:
                {
                    Msg.AnsNumList msg = new Msg.AnsNumList();
                    Msg.AnsNumList.Deserialize(body, msg);
                    nowNumType = msg.Type;
                    // Replaces the stored reference with the packet's list, then notifies
                    // listeners through UpNumList.
                    nowGetNums = msg.Nums;
                    Messenger.Broadcast("UpNumList");
                }
                break;
            case Msg.MsgId.ID_AnsNumCD:
                {
                    Msg.AnsNumCD msg = new Msg.AnsNumCD();
                    Msg.AnsNumCD.Deserialize(body, msg);
                    // The cooldown is kept both here and on the player data.
                    numCD = msg.CdTime;
                    Messenger.Broadcast("UpNumCD");
                    CRPlayerManager.mPlayerData.CarnumRefreshTime = msg.CdTime;//设置终端刷新时间
                }
                break;
            case Msg.MsgId.ID_SetNumber:
                {
                    Msg.SetNumber msg = new Msg.SetNumber();
                    Msg.SetNumber.Deserialize(body, msg);
                    // Writes the new plate to the owned car's stored equipment, then to the
                    // displayed car model.
                    CRCarManager.ownCars[msg.Carid].carData.Equipt.Licenseplate = msg.Number;
                    CRCarManager.showCar.setLicenseplate(msg.Number);
                }
                break;
        }
    }

}
