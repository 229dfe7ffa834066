/*
 * Builds the client's outgoing server requests and frames them for the socket. Each public SEND_
 * method fills one Msg message object, serializes it into a fresh stream from GetStream and passes
 * that stream with a MsgId to Send. Send Base64-encodes the body, puts a 4-byte header in front of
 * it (2-byte big-endian length, then 2-byte big-endian message id) and queues the frame on
 * NetworkMgr.sock. Requests with no body go through the shared empty zeroms stream, so they
 * produce a header-only frame. The race-result request adds a step: the serialized result is
 * XOR-encrypted by crypt and wrapped in RaceResEncode before the same framing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using Msg;


namespace CyleTra
{
    /// <summary>
    /// Keeps no per-request state; each send builds its own stream and frame buffer, and the only
    /// fields are the empty zeroms stream and the static key settings used by crypt.
    /// </summary>
    public class MCSendHandler
    {
        /// <summary>
        /// Shared by every bodiless Send call. Send only reads its Length, so it must stay empty;
        /// any bytes written into it would be attached to every parameterless request.
        /// </summary>
        private MemoryStream zeroms = new MemoryStream();
        //客户端自己的加密算法
        private static int CODESIZE = 256;
        //加密数据，作为和服务器间约定的一种方式
        private static string enkey = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Turns source into an equal-length array by XORing each byte with a keystream drawn from
        /// a 256-entry permutation that is seeded from enkey. The keystream depends only on byte
        /// position, so running crypt on its own output returns the original bytes.
        /// </summary>
        private byte[] crypt(byte[] source)
        {
            // s is the permutation state. It is rebuilt from scratch on every call, so no
            // keystream position carries over between messages.
            int[] s = new int[CODESIZE];
            // k holds one key character code per state slot.
            int[] k = new int[CODESIZE];
            // The modulo below divides by this length to wrap around the key.
            int klen = enkey.Length;
            // Fills s with the identity 0..255 and fills k with the key's character codes repeated
            // cyclically. For example, a 4-character key lands in k[0..3], again in k[4..7], and
            // so on.
            for (int i = 0; i < CODESIZE; i++)
            {
                s[i] = i;
                // Stores the char's numeric code. Codes above 255 still work because only the sum
                // taken modulo 256 is used.
                k[i] = enkey[i % klen];
            }
            // j is shared by both loops. It is not reset after key scheduling, so its final value
            // there is the starting point of the output loop.
            int j = 0;
            // Key-scheduling pass. Each slot i is swapped with slot j, where j accumulates s[i]
            // plus the key code. The % CODESIZE keeps j within 0..255.
            for (int i = 0; i < CODESIZE; i++)
            {
                j = (j + s[i] + k[i]) % CODESIZE;
                int temp = s[i];
                s[i] = s[j];
                s[j] = temp;
            }
            // Records each keystream value, one per source byte. Only ret leaves the method.
            int[] keystream = new int[source.Length];
            int a, i22;
            a = i22 = 0;
            int c;
            // len is unsigned and compared against the int Length. For an empty source the loop
            // never runs and an empty array is returned.
            uint len = 0;
            byte[] ret = new byte[source.Length];
            len = 0;
            // Output loop, producing one keystream value per source byte. The permutation keeps
            // being shuffled as it goes, so equal plaintext bytes at different positions are XORed
            // with different values.
            while (len < source.Length)
            {
                // i22 runs 1, 2, ..., 255, 0, 1, ..., wrapping every 256 bytes.
                i22 = (i22 + 1) % CODESIZE;
                // j advances by the current value at s[j], not by s[i22]. After this step, slots
                // i22 and j are swapped.
                j = (j + s[j]) % CODESIZE;
                int temp = s[j];
                s[j] = s[i22];
                s[i22] = temp;
                // The sum of the two swapped entries, reduced modulo 256, picks the slot whose
                // value becomes the keystream byte. For example, if s[i22]=200 and s[j]=100, c is
                // 44 and s[44] is used.
                c = (s[i22] + s[j]) % CODESIZE;
                keystream[len] = s[c];
                // Every entry of s lies in 0..255, so the XOR result fits in a byte with no bits
                // lost.
                ret[len] = (byte)(source[len] ^ keystream[len]);
                len++;
            }
            // The result has exactly source.Length bytes. Callers can rely on the encrypted size
            // matching the serialized size.
            return ret;
        }

        /************************************************************************/
        /* 所有的发包方法                                                       */
        /************************************************************************/
        /// <summary>
        /// 获取消息流
        /// </summary>
        private MemoryStream GetStream()
        {
            // A new empty stream per request, so one message's serialized bytes never leak into
            // the next.
            MemoryStream temp = new MemoryStream();
            return temp;
        }
        /// <summary>
        /// Sends just the 4-byte header: zeroms has length 0, so no body is attached.
        /// </summary>
        public void Send(MsgId id)
        {
            Send(id, zeroms);
        }
        /// <summary>
        /// Frames one message. The serialized body becomes Base64 text, the 2-byte length and
        /// 2-byte id are written in front of it, and 4 + body length bytes are queued on the
        /// socket.
        /// </summary>
        public void Send(MsgId id, MemoryStream body)
        {
            byte[] cdata;//缓存包体
            int blen = 0;
            //序列化包体
            byte[] info = null;
            //试用base64编码处理消息序列化后的字符串
            if (body.Length > 0)
            {
                // Base64 output is ASCII, so UTF-8 encoding yields one byte per character and the
                // body grows to 4*ceil(n/3) bytes. For example, a 10-byte message becomes 16 bytes
                // and a 20-byte frame. ToArray copies the whole stream regardless of its Position.
                string tmpstr = System.Convert.ToBase64String(body.ToArray());
                info = Encoding.UTF8.GetBytes(tmpstr);
                blen = info.Length;//包体长度
            }
            // The buffer is never smaller than 1024 bytes. The count passed to AddSendData below
            // covers only the header plus body, so the zero-filled tail beyond it is not part of
            // the frame.
            cdata = new byte[Math.Max(1024, 4 + blen)];
            //包体长度
            byte[] bytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(blen << 16));
            // Bytes 0-1 hold the body length, high byte first. Shifting left 16 moves the value
            // into the high half. After HostToNetworkOrder and BitConverter, the first two bytes
            // are that high half in big-endian order on either host byte order. For example, blen
            // 300 (0x012C) gives 0x01, 0x2C. Lengths above 65535 lose their upper bits.
            Array.Copy(bytes, 0, cdata, 0, 2);
            //消息号
            bytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)id << 16));
            // Bytes 2-3 carry the message id using the same shift-and-swap, so only the id's low
            // 16 bits reach the wire.
            Array.Copy(bytes, 0, cdata, 2, 2);
            // With blen 0 there is nothing to copy, and the frame is the bare 4-byte header.
            if (blen > 0)//数据长度大于0
            {
                //拷贝数据到发送帧
                Array.Copy(info, 0, cdata, 4, blen);
            }
            // Hands the frame to the shared socket object. The buffer is freshly allocated each
            // call, so queued frames do not share storage.
            NetworkMgr.sock.AddSendData(cdata, 4 + blen);
        }

        /***********************************************************************/
        /* 所有的发包方法                                                      */
        /***********************************************************************/

        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="id">服务器身份标示</param>
        public void SEND_CG_REQ_SERVER(uint id)
        {
            // Sid carries the caller's server identifier. This follows the same fill, serialize
            // and send pattern as every request below.
            ReqServer temp = new ReqServer();
            temp.Sid = id;

            MemoryStream ms = GetStream();
            ReqServer.Serialize(ms, temp);
            Send(MsgId.ID_ReqServer, ms);

        }

        /// <summary>
        /// 发慢OP 登陆
        /// </summary>
        /// <param name="OpenID"></param>
        /// <param name="OpenKey"></param>
        public void SEND_CG_REQ_LOGIN(string OpenID, string OpenKey)
        {
            // Login combines the caller's OpenID and key with platform values read from
            // WebManager's static fields at call time, so whatever those fields hold at that
            // moment is what gets sent.
            Msg.Login temp = new Msg.Login();
            temp.Openid = OpenID;
            temp.AccessToken = OpenKey;
            temp.Pf = WebManager.pf;
            temp.Pfkey = WebManager.pfkey;
            temp.Invkey = WebManager.invkey;
            temp.Itime = WebManager.itime;
            temp.Iopenid = WebManager.iopenid;
            temp.Source = WebManager.source;
            temp.AppCustom = WebManager.app_custom;
            // This path always sends login type 1.
            temp.Logintype = 1;


            MemoryStream ms = GetStream();
            Msg.Login.Serialize(ms, temp);
            Send(Msg.MsgId.ID_Login, ms);
        }




        public void SEND_CG_REQ_OIL_CHANGE(uint cmd, uint moneyType)
        {
            ModifyOil temp = new ModifyOil();
            temp.Cmd = cmd;
            // The moneyType argument travels in the message's Value field.
            temp.Value = moneyType;
            MemoryStream ms = GetStream();
            ModifyOil.Serialize(ms, temp);
            Send(MsgId.ID_ModifyOil, ms);
        }
        //修改氧气传输协议
        public void SEND_CG_REQ_NO2_CHANGE(uint moneyType, uint value)
        {
            MsgModifyNo2 temp = new MsgModifyNo2();
            // The moneyType argument is carried in Cmd.
            temp.Cmd = moneyType;
            //不想修改协议，所以先用一个参数固定为1
            temp.Value = 1;
            MemoryStream ms = GetStream();
            MsgModifyNo2.Serialize(ms, temp);
            Send(MsgId.ID_MsgModifyNo2, ms);
        }

        /// <summary>
        /// 购买汽车
        /// </summary>
        /// <param name="carid">汽车编号</param>
        /// <param name="Moneytype">0gmv|1barrel</param>
        public void SEND_CG_REQ_BUY_CAR(uint carid, uint Moneytype)
        {
            // Money receives the currency choice, 0 or 1 as listed in the doc comment above.
            MsgBuyCar temp = new MsgBuyCar();
            temp.Carid = carid;
            temp.Money = Moneytype;
            MemoryStream ms = GetStream();
            MsgBuyCar.Serialize(ms, temp);
            Send(MsgId.ID_MsgBuyCar, ms);
        }

        /// <summary>
        /// 整车编码
        /// </summary>
        /// <param name="carid"></param>
        public void SEND_CG_REQ_CHANGER_CAR(uint carid)
        {
            MsgCurrentCar temp = new MsgCurrentCar();
            temp.Carid = carid;
            MemoryStream ms = GetStream();
            MsgCurrentCar.Serialize(ms, temp);
            Send(MsgId.ID_MsgCurrentCar, ms);

        }
        /// <summary>
        /// 改装轮胎
        /// </summary>
        /// <param name="carid"></param>
        /// <param name="cmd"></param>
        /// <param name="part"></param>
        /// <param name="value"></param>
        public void SEND_CG_REQ_CAR_REMAKE(uint carid,uint cmd, uint part, string value)
        {
            MsgCarRemake temp = new MsgCarRemake();
            temp.Carid = carid;
            temp.Cmd = cmd;
            temp.Part = part;
            temp.Value = value;
            temp.Money = 1; //1为Barrel，2为Gv
            MemoryStream ms = GetStream();
            MsgCarRemake.Serialize(ms, temp);
            Send(MsgId.ID_MsgCarRemake, ms);
        }
        /// <summary>
        /// 修改技能
        /// </summary>
        /// <param name="skillid">修改技能的Id</param>
        /// <param name="cmd">带上的技能是类型（用于技术改造）</param>
        public void SEND_CG_REQ_SKILL_MODIFY(uint skillid, uint cmd, uint money_type)
        {
            ModifySkill temp = new ModifySkill();
            // The cmd argument is sent as Operate, alongside the skill id and currency type.
            temp.Operate = cmd;
            temp.Skillid = skillid;
            temp.MoneyType = money_type;
            MemoryStream ms = GetStream();
            ModifySkill.Serialize(ms, temp);
            Send(MsgId.ID_ModifySkill, ms);
        }

        /// <summary>
        /// 维修汽车
        /// </summary>
        /// <param name="carid">选中一键维修的汽车的id</param>
        public void SEND_CG_REQ_CAR_REPAIR(uint carid)
        {
            MsgModifyCarRepair temp = new MsgModifyCarRepair();
            temp.Carid = carid;
            MemoryStream ms = GetStream();
            MsgModifyCarRepair.Serialize(ms, temp);
            Send(MsgId.ID_MsgModifyCarRepair, ms);
        }

        /// <summary>
        /// 猎杀/漂移 初始数据请求
        /// </summary>
        /// <param name="section">选择的章节</param>
        public void SEND_CG_REQ_GAME_SECTION(uint section)
        {
            MsgMapData temp = new MsgMapData();
            // The chapter number is sent in the Tier field.
            temp.Tier = section;
            MemoryStream ms = GetStream();
            MsgMapData.Serialize(ms, temp);
            Send(MsgId.ID_MsgMapData, ms);
        }


        /// <summary>
        /// 猎杀/漂移排名
        /// </summary>
        /// <param name="section"></param>
        /// <param name="trackid"></param>
        public void SEND_CG_REQ_GAME_RANK(uint section, uint trackid)
        {
            MsgRaceRank temp = new MsgRaceRank();
            // Chapter and Level receive the section and track numbers.
            temp.Chapter = section;
            temp.Level = trackid;
            MemoryStream ms = GetStream();
            MsgRaceRank.Serialize(ms, temp);
            Send(MsgId.ID_MsgRaceRank, ms);
        }


        /// <summary>
        /// 猎杀/漂移
        /// </summary>
        /// <param name="time">单位毫秒</param>
        /// <param name="result">单位为amount 服务器做判断</param>
        public void SEND_CG_REQ_GAME_RESULT(uint time, uint result, string operate, uint no2)
        {
            MsgRaceResult temp = new MsgRaceResult();
            // Time is in milliseconds. Operate is a free-form string passed through unchanged.
            temp.Time = time;
            temp.Result = result;
            temp.Operate = operate;
            temp.Useno2 = no2;
            MemoryStream ms = GetStream();
            MsgRaceResult.Serialize(ms, temp);
            Send(MsgId.ID_MsgRaceResult, ms);
        }

        /// <summary>
        /// 车牌展示列表
        /// </summary>
        /// <param name="type">请求列表类型0玩家自己车辆|1系统配置车牌</param>
        public void SEND_CG_REQ_NUMLIST(uint type)
        {
            // Type 0 or 1 selects which plate list the server returns.
            Msg.ReqNumList temp = new ReqNumList();
            temp.Type = type;
            MemoryStream ms = GetStream();
            Msg.ReqNumList.Serialize(ms, temp);
            Send(MsgId.ID_ReqNumList, ms);
        }

        /// <summary>
        /// 购买车牌
        /// </summary>
        /// <param name="type">0系统|1玩家</param>
        /// <param name="viewkey">当购买玩家车牌时有效对方昵称加密数据</param>
        /// <param name="carid">当购买系统车牌时有效车辆Id</param>
        public void SEND_CG_REQ_BUYNUM(uint type, byte[] viewkey, uint carid)
        {
            Msg.BuyNumber temp = new BuyNumber();
            temp.Type = type;
            // The byte array is assigned as-is; only one of Viewkey or Carid matters, depending on
            // type.
            temp.Viewkey = viewkey;
            temp.Carid = carid;
            MemoryStream ms = GetStream();
            Msg.BuyNumber.Serialize(ms, temp);
            Send(MsgId.ID_BuyNumber, ms);
        }


        ///发送挑战好友协议
        public void SEND_CG_REQ_DARE_FRIEND(uint section,uint trackid,string friendID)
        {
            MsgDareFriend temp = new MsgDareFriend();
            // Same chapter/level pair as the rank request, plus the friend's id string.
            temp.Chapter = section;
            temp.Level = trackid;
            temp.Friendid = friendID;
            MemoryStream ms = GetStream();
            MsgDareFriend.Serialize(ms, temp);
            Send(MsgId.ID_MsgDareFriend, ms);
        }

        /// <summary>
        /// 添加道具到背包
        /// </summary>
        /// <param name="id"></param>
        public void SEND_CG_REQ_add_item(uint id)
        {
            MsgAddItem temp = new MsgAddItem();
            // Adds a single item by id; there is no count field.
            temp.Itemid = id;
            MemoryStream ms = GetStream();
            MsgAddItem.Serialize(ms, temp);
            Send(MsgId.ID_MsgAddItem, ms);
        }

        /// <summary>
        /// 使用道具
        /// </summary>
        public void SEND_CG_REQ_USE_ITEM(uint id,uint num)
        {
            MsgUseItem temp = new MsgUseItem();
            temp.Itemid = id;
            // Num is the quantity to consume.
            temp.Num = num;
            MemoryStream ms = GetStream();
            MsgUseItem.Serialize(ms, temp);
            Send(MsgId.ID_MsgUseItem, ms);
        }

        /// <summary>
        /// 签到
        /// </summary>
        public void SEND_CG_REQ_SIGN(uint sDay)
        {
            Msg.ReqSign temp = new ReqSign();
            // Day is the sign-in day being claimed.
            temp.Day = sDay;
            MemoryStream ms = GetStream();
            Msg.ReqSign.Serialize(ms, temp);
            Send(MsgId.ID_ReqSign, ms);
        }
        /// <summary>
        /// 访问好友
        /// </summary>
        /// <param name="openid"></param>
        public void SEND_CG_REQ_VISIT_FRIEND(string openid)
        {
            Msg.VisitFriend temp = new VisitFriend();
            // Identifies the friend by OpenID string rather than a numeric id.
            temp.Openid = openid;
            MemoryStream ms = GetStream();
            Msg.VisitFriend.Serialize(ms, temp);
            Send(MsgId.ID_VisitFriend, ms);
        }
        public void SEND_CG_REQ_VISIT_REPAIR(uint openid, uint CarID)
        {
        }

        /// <summary>
        /// 购买道具
        /// </summary>
        /// <param name="id"></param>
        public void SEND_CG_REQ_BUY_ITEM(uint id,uint num)
        {
            BuyItem temp = new BuyItem();
            // Itemnum is the quantity to buy.
            temp.Itemid = id;
            temp.Itemnum = num;
            MemoryStream ms = GetStream();
            Msg.BuyItem.Serialize(ms, temp);
            Send(MsgId.ID_BuyItem, ms);
        }
        /// <summary>
        /// 获取活动奖励
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        public void SEND_CG_REQ_GETACTREWARD(uint type, uint value)
        {
            GetActReward temp = new GetActReward();
            // Type picks the activity and Value its reward entry, as far as the server interprets
            // them.
            temp.Type = type;
            temp.Value = value;
            MemoryStream ms = GetStream();
            Msg.GetActReward.Serialize(ms, temp);
            Send(MsgId.ID_GetActReward, ms);
        }
        /// <summary>
        /// 获取最新资讯
        /// </summary>
        public void SEND_CG_REQ_REFRESHNEWS()
        {
            // A request with no body, sent as a header-only frame.
            Send(MsgId.ID_RefreshNews);
        }
        /// <summary>
        /// 竞速模式START 包
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        public void SEND_CG_REQ_RACE_START(CarRaceType type, uint id)
        {
            // Each shorter overload forwards to the next with defaults: an empty value string, car
            // id 0 and Quickgame false. All of them end in the five-argument version.
            SEND_CG_REQ_RACE_START(type, id, string.Empty, 0);
        }
        public void SEND_CG_REQ_RACE_START(CarRaceType type, uint id, string value)
        {
            SEND_CG_REQ_RACE_START(type, id, value, 0);
        }
        public void SEND_CG_REQ_RACE_START(CarRaceType type, uint id, string value, uint carid)
        {
            SEND_CG_REQ_RACE_START(type, id, value, carid,false);
        }
        /// <summary>
        /// Flat is sent as the Quickgame flag. type is cast to uint for the Type field.
        /// </summary>
        public void SEND_CG_REQ_RACE_START(CarRaceType type, uint id, string value, uint carid,bool Flat)
        {
            RaceMapStart temp = new RaceMapStart();
            temp.Id = id;
            temp.Type = (uint)type;
            temp.Value = value;
            temp.Carid = carid;
            temp.Quickgame = Flat;
            MemoryStream ms = GetStream();
            Msg.RaceMapStart.Serialize(ms, temp);
            Send(MsgId.ID_RaceMapStart, ms);
        }

        /// <summary>
        /// 竞速模式 比赛结果包 -- 纯的基本参数
        /// </summary>
        /// <param name="time"></param>
        /// <param name="result"></param>
        /// <param name="operate"></param>
        /// <param name="no2"></param>
        /// <param name="pstart">起步NO2剩余百分比</param>
        /// <param name="pshift">换挡NO2剩余百分比</param>
        /// <param name="turn">转弯NO2剩余百分比</param>
        public void SEND_CG_REQ_RACE_RESULT(uint time, uint result, string operate, uint no2,
                                            uint pstart, uint pshift, uint turn)
        {
            // Builds the plain race result. Type is fixed at 0, and Start, Shift and Turn carry
            // the remaining NO2 percentages at each phase.
            RaceMapResult temp = new RaceMapResult();
            temp.Time = time;
            temp.Result = result;
            temp.Operate = operate;
            temp.Useno2 = no2;
            // Every result sent through this method has Type 0.
            temp.Type = 0;
            temp.Start = pstart;
            temp.Shift = pshift;
            temp.Turn = turn;
            MemoryStream ms = GetStream();
            Msg.RaceMapResult.Serialize(ms, temp);

            //加密过程
            byte[] bytes = ms.ToArray();
            // The serialized RaceMapResult bytes are encrypted and placed in RaceResEncode.Value.
            // The server receives only the wrapper, under ID_RaceResEncode.
            Msg.RaceResEncode tres = new RaceResEncode();
            // crypt returns exactly as many bytes as were serialized.
            tres.Value = crypt(bytes);
            // Flush on a MemoryStream does nothing; the rewind on the next line is what lets the
            // stream be reused.
            ms.Flush();
            // Rewinding makes the wrapper serialization write over the plain result from the start
            // of the same stream.
            ms.Position = 0;
            Msg.RaceResEncode.Serialize(ms, tres);


            // Send Base64-encodes and frames the wrapper exactly like any other message.
            Send(MsgId.ID_RaceResEncode, ms);
        }

        /// <summary>
        /// 排位赛请求排名包
        /// </summary>
        /// <param name="type"></param>
        public void SEND_CG_REQ_LADDERRANK(uint type)
        {
            LadderRank temp = new LadderRank();
            // Type selects which ladder ranking is requested.
            temp.Type = type;
            MemoryStream ms = GetStream();
            Msg.LadderRank.Serialize(ms, temp);
            Send(MsgId.ID_LadderRank, ms);
        }

        /// <summary>
        /// 发送充值消息
        /// </summary>
        /// <param name="num"></param>
        public void SEND_CG_REQ_RECHARGE_MONEY(uint num)
        {
            RechargeMoney temp = new RechargeMoney();
            // Num is the recharge amount as given by the caller.
            temp.Num = num;
            MemoryStream ms = GetStream();
            Msg.RechargeMoney.Serialize(ms, temp);
            Send(MsgId.ID_RechargeMoney, ms);
        }


        /// <summary>
        /// 发送获取排行榜消息
        /// </summary>
        public void SEND_CG_REQ_DAILYRANKLIST(uint tier)
        {
            Msg.DailyRankList temp = new DailyRankList();
            // Asks for the rank list of the given tier.
            temp.Tier = tier;
            MemoryStream ms = GetStream();
            Msg.DailyRankList.Serialize(ms, temp);
            Send(MsgId.ID_DailyRankList, ms);
        }


        /// <summary>
        /// 发送防沉迷消息
        /// </summary>
        public void SEND_CG_REQ_PREVENT_INDULGE(uint state)
        {
            Msg.PreventIndulge temp = new PreventIndulge();
            MemoryStream ms = GetStream();
            // State is set after the stream is created; the order does not matter, because
            // serialization happens afterwards.
            temp.State = state;
            Msg.PreventIndulge.Serialize(ms, temp);
            Send(MsgId.ID_PreventIndulge, ms);
        }


        /// <summary>
        /// 发送消除冷却时间
        /// </summary>
        public void SEND_CG_REQ_UP_CD_CLEAR(uint type)
        {
            Msg.CarUpCD temp = new CarUpCD();
            MemoryStream ms = GetStream();
            // Type selects which cooldown to clear.
            temp.Type = type;
            Msg.CarUpCD.Serialize(ms, temp);
            Send(MsgId.ID_CarUpCD, ms);
        }

        /// <summary>
        /// 发送邀请好友数量
        /// </summary>
        public void SEND_CG_REQ_INVITE_FRIEND_NUM(uint num)
        {
            Msg.InviteFriend temp = new InviteFriend();
            MemoryStream ms = GetStream();
            // Reports the caller's invite count to the server.
            temp.Num = num;
            Msg.InviteFriend.Serialize(ms, temp);
            Send(MsgId.ID_InviteFriend, ms);
        }


        /// <summary>
        /// 发送购买钻石消息
        /// </summary>
        /// <param name="itemID">车辆ID/道具的ID</param>
        /// <param name="type">1:车辆，2：道具</param>
        public void SEND_CG_REQ_BUY_RMBITEM(uint itemID,uint type)
        {
            // Switches the loading UI into its buying state before the request is built, so it
            // happens even though the reply comes later.
            UI_carUILoading.instance.SetBuy();
            Msg.RMBPay temp = new RMBPay();
            MemoryStream ms = GetStream();
            temp.Itemid = itemID;
            temp.Itemtype = type;
            string itemName = string.Empty;
            // Type 1 looks the name up in the car table. Type 2 goes through the shop table to an
            // item id and then to the item table. Any other type leaves the name empty.
            if (type == 1)
            {
                itemName = CRConfigManager.cfg_Cars[itemID].car_name;
            }
            else if (type == 2)
            {
                // The shop entry's itemID is cast to uint before being used as the key into
                // cfg_item.
                uint itemid = (uint)CRConfigManager.cfg_shopItem[itemID].itemID;
                itemName = CRConfigManager.cfg_item[itemid].name;
            }

            // The display name is URL-encoded before it is stored in Itemmeta.
            string deal = Util.UrlEncode(itemName);
            //utf-8编码
            temp.Itemmeta = deal;

            Msg.RMBPay.Serialize(ms, temp);
            Send(MsgId.ID_RMBPay, ms);
        }

        /// <summary>
        /// 发送获取成就消息
        /// </summary>
        /// <param name="aid">成就ID</param>
        public void SEND_CG_REQ_ACHIVEMENT(uint aid)
        {
            Msg.Achive temp = new Achive();
            MemoryStream ms = GetStream();
            // Aid is the achievement to claim.
            temp.Aid = aid;
            Msg.Achive.Serialize(ms, temp);
            Send(MsgId.ID_Achive, ms);
        }

        /// <summary>
        /// 发送GM命令消息
        /// </summary>
        /// <param name="text">文本命令</param>
        public void SEND_CG_REQ_GMMSG(string text)
        {
            Msg.GMMsg temp = new GMMsg();
            MemoryStream ms = GetStream();
            // The command text is passed through unchanged.
            temp.Text = text;
            Msg.GMMsg.Serialize(ms, temp);
            Send(MsgId.ID_GMMsg, ms);
        }


        /// <summary>
        /// 发送成长基金消息
        /// </summary>
        /// <param name="lv"></param>
        public void SEND_CG_REQ_GROW_UP_PACKET(uint lv)
        {
            Msg.GrowUpPacket temp = new GrowUpPacket();
            MemoryStream ms = GetStream();
            // Lv is the growth-fund level being claimed.
            temp.Lv = lv;
            Msg.GrowUpPacket.Serialize(ms, temp);
            Send(MsgId.ID_GrowUpPacket, ms);
        }




        /// <summary>
        /// 发送更改已装备售卖属性
        /// </summary>
        /// <param name="carID"></param>
        /// <param name="mType"></param>
        public void SEND_CG_REQ_CAREXTEND(uint carID,uint mType)
        {
            Msg.CarExtendChange temp = new CarExtendChange();
            MemoryStream ms = GetStream();
            temp.Carid = carID;
            // Moneytype pairs the car with the sale currency setting.
            temp.Moneytype = mType;
            Msg.CarExtendChange.Serialize(ms, temp);
            Send(MsgId.ID_CarExtendChange, ms);
        }

        /// <summary>
        /// 发送更改未装备售卖属性
        /// </summary>
        /// <param name="carID"></param>
        public void SEND_CG_REQ_SAVE_EXTEND(uint carID)
        {
            Msg.SaveExtendChange temp = new SaveExtendChange();
            MemoryStream ms = GetStream();
            // Only the car id is sent for the unequipped case.
            temp.Carid = carID;
            Msg.SaveExtendChange.Serialize(ms, temp);
            Send(MsgId.ID_SaveExtendChange, ms);
        }





        /// <summary>
        /// 获取车位数据
        /// </summary>
        /// <param name="openid"></param>
        public void SEND_CG_REQ_CAR_PARK(uint openid)
        {
            Msg.CarParkData temp = new CarParkData();
            MemoryStream ms = GetStream();
            // The openid argument is numeric here and is sent in the Cid field.
            temp.Cid = openid;
            Msg.CarParkData.Serialize(ms, temp);
            Send(MsgId.ID_CarParkData, ms);
        }


        /// <summary>
        /// 停车
        /// </summary>
        /// <param name="carid"></param>
        /// <param name="slot"></param>
        public void SEND_CG_REQ_CAR_STOP(uint carid, uint slot)
        {
            Msg.CarStop temp = new CarStop();
            MemoryStream ms = GetStream();
            temp.Carid = carid;
            // Slot is the parking position for the car.
            temp.Slot = slot;
            Msg.CarStop.Serialize(ms, temp);
            Send(MsgId.ID_CarStop, ms);
        }


        /// <summary>
        /// 解除封印
        /// </summary>
        /// <param name="slot"></param>
        public void SEND_CG_REQ_CAR_SEAL(uint slot)
        {
            Msg.CarSeal temp = new CarSeal();
            MemoryStream ms = GetStream();
            // Slot identifies the parking slot to unseal.
            temp.Slot = slot;
            Msg.CarSeal.Serialize(ms, temp);
            Send(MsgId.ID_CarSeal, ms);
        }


        /// <summary>
        /// 打回
        /// </summary>
        /// <param name="id"></param>
        public void SEND_CG_REQ_CAR_BACK(uint id)
        {
            Msg.CarBack temp = new CarBack();
            MemoryStream ms = GetStream();
            // Id identifies the entry to send back.
            temp.Id = id;
            Msg.CarBack.Serialize(ms, temp);
            Send(MsgId.ID_CarBack, ms);
        }


        /// <summary>
        /// 举报
        /// </summary>
        /// <param name="slot"></param>
        public void SEND_CG_REQ_CAR_REPORT(uint slot)
        {
            Msg.CarReport temp = new CarReport();
            MemoryStream ms = GetStream();
            // Slot identifies the parking slot being reported.
            temp.Slot = slot;
            Msg.CarReport.Serialize(ms, temp);
            Send(MsgId.ID_CarReport, ms);
        }

        /// <summary>
        /// 积分兑换物品
        /// </summary>
        /// <param name="id"></param>
        public void SEND_CG_REQ_SCORE_ITEM(uint id)
        {
            Msg.TradeScoreItem temp = new TradeScoreItem();
            MemoryStream ms = GetStream();
            // Id is the reward entry to exchange points for.
            temp.Id = id;
            Msg.TradeScoreItem.Serialize(ms, temp);
            Send(MsgId.ID_TradeScoreItem, ms);
        }

        /// <summary>
        /// 读邮件
        /// </summary>
        /// <param name="id"></param>
        public void SEND_ReadMail(uint id)
        {
            Msg.ReadMail temp = new ReadMail();
            // Marks a single mail read by id.
            temp.Mailid = id;
            MemoryStream ms = GetStream();
            Msg.ReadMail.Serialize(ms, temp);
            Send(MsgId.ID_ReadMail, ms);
        }

        /// <summary>
        /// 领邮件
        /// </summary>
        /// <param name="id"></param>
        public void SEND_GetMailGoods(uint id)
        {
            Msg.GetMailGoods temp = new GetMailGoods();
            // Claims the attachments of a single mail.
            temp.Mailid = id;
            MemoryStream ms = GetStream();
            Msg.GetMailGoods.Serialize(ms, temp);
            Send(MsgId.ID_GetMailGoods, ms);
        }

        /// <summary>
        /// 删除邮件
        /// </summary>
        /// <param name="ids"></param>
        public void SEND_DelMails(List<uint> ids)
        {
            Msg.DelMails temp = new DelMails();
            // The caller's list is handed to the message and serialized as it is at the Serialize
            // call.
            temp.Mailids = ids;
            MemoryStream ms = GetStream();
            Msg.DelMails.Serialize(ms, temp);
            Send(MsgId.ID_DelMails, ms);
        }


        /// <summary>
        /// 发送聊天消息
        /// </summary>
        /// <param name="cType">聊天类型</param>
        /// <param name="tID">发送目标OpenID</param>
        /// <param name="tMsg">发送信息</param>
        public void SEND_CG_REQ_SAY(uint cType, uint tID, string tMsg)
        {
            Msg.Say temp = new Say();
            // Type selects the chat channel, Tid the target and S the text.
            temp.Type = cType;
            temp.Tid = tID;
            temp.S = tMsg;
            MemoryStream ms = GetStream();
            Msg.Say.Serialize(ms, temp);
            Send(MsgId.ID_Say, ms);
        }

        /// <summary>
        /// 发送进入游戏请求
        /// </summary>
        public void SEND_CG_REQ_ENTERGAME(byte[] token)
        {
            Msg.EnterGame temp = new EnterGame();
            // The token bytes are sent as given.
            temp.Token = token;
            MemoryStream ms = GetStream();
            Msg.EnterGame.Serialize(ms, temp);
            Send(MsgId.ID_EnterGame, ms);
        }


        /// <summary>
        /// 发送所有成就数据请求
        /// </summary>
        public void SEND_CG_REQ_ALLACHIEVES(List<uint> list)
        {
            Msg.AllAchives temp = new AllAchives();
            // Sends the caller's list of achievement ids.
            temp.Achieveids = list;
            MemoryStream ms = GetStream();
            Msg.AllAchives.Serialize(ms, temp);
            Send(MsgId.ID_AllAchives, ms);
        }

        /// <summary>
        /// 发送删除好友信息
        /// </summary>
        /// <param name="fid"></param>
        public void SEND_CG_REQ_DELFRIEND(uint fid)
        {
            DelFrd temp = new DelFrd();
            // Fid is the friend to remove.
            temp.Fid = fid;
            MemoryStream ms = GetStream();
            Msg.DelFrd.Serialize(ms, temp);
            Send(MsgId.ID_DelFrd, ms);
        }
        /// <summary>
        /// 发送赠送好友信息
        /// </summary>
        /// <param name="fid"></param>
        public void SEND_CG_REQ_GIFTFRIEND(uint fid)
        {
            Msg.FrdRequest temp = new FrdRequest();
            // The gift request puts the friend id in Friendopenid.
            temp.Friendopenid = fid;
            MemoryStream ms = GetStream();
            Msg.FrdRequest.Serialize(ms, temp);
            Send(MsgId.ID_FrdRequest, ms);
        }
        /// <summary>
        /// 发送添加好友信息
        /// </summary>
        /// <param name="fid"></param>
        public void SEND_CG_REQ_ADDFRIEND(uint fid)
        {
            Msg.AddFrd temp = new AddFrd();
            // Adds a single friend.
            temp.Fid = fid;
            MemoryStream ms = GetStream();
            Msg.AddFrd.Serialize(ms, temp);
            Send(MsgId.ID_AddFrd, ms);
        }


        /// <summary>
        /// 发送添加好友信息
        /// </summary>
        /// <param name="allIDs"></param>
        public void SEND_CG_REQ_ADDALLFRIEND(List<uint> allIDs)
        {
            Msg.AddAllFrd temp = new AddAllFrd();
            // The bulk version takes the whole id list in a single message.
            temp.Friendid = allIDs;
            MemoryStream ms = GetStream();
            Msg.AddAllFrd.Serialize(ms, temp);
            Send(MsgId.ID_AddAllFrd, ms);
        }

        /// <summary>
        /// 发送提交任务请求
        /// </summary>
        /// <param name="tID"></param>
        public void SEND_CG_REQ_SUBMITTASK(uint tID)
        {
            Msg.SubmitTask temp = new SubmitTask();
            // Id is the task being handed in.
            temp.Id = tID;
            MemoryStream ms = GetStream();
            Msg.SubmitTask.Serialize(ms, temp);
            Send(MsgId.ID_SubmitTask, ms);
        }


        /// <summary>
        /// 发送修改昵称请求
        /// </summary>
        /// <param name="nName"></param>
        public void SEND_CG_REQ_UPDATE_PLAYERINFO(string nName,uint sex)
        {
            Msg.UpdatePlayerInfo temp = new UpdatePlayerInfo();
            // Nickname and gender are sent together in one update.
            temp.Nickname = nName;
            temp.Gender = sex;
            MemoryStream ms = GetStream();
            Msg.UpdatePlayerInfo.Serialize(ms, temp);
            Send(MsgId.ID_UpdatePlayerInfo, ms);
        }

        /// <summary>
        /// 发送更新头像请求
        /// </summary>
        /// <param name="icoStr"></param>
        public void SEND_CG_REQ_UPDATE_FAVICON(string icoStr)
        {
            Msg.UpdateFavicon temp = new UpdateFavicon();
            // The avatar value is sent as a plain string.
            temp.Favicon = icoStr;
            MemoryStream ms = GetStream();
            Msg.UpdateFavicon.Serialize(ms, temp);
            Send(MsgId.ID_UpdateFavicon, ms);
        }

        /// <summary>
        /// 获取对当前章节的排行榜前10的信息
        /// </summary>
        public void SEND_CG_REQ_GET_TIERRANK_TOPTEN(uint tier)
        {
            // Builds exactly the same DailyRankList message and id as SEND_CG_REQ_DAILYRANKLIST,
            // so the server cannot tell the two calls apart.
            Msg.DailyRankList temp = new DailyRankList();
            temp.Tier = tier;
            MemoryStream ms = GetStream();
            Msg.DailyRankList.Serialize(ms, temp);
            Send(MsgId.ID_DailyRankList, ms);
        }

        /// <summary>
        /// 发送请求guide阶段Step请求
        /// </summary>
        /// <param name="value"></param>
        public void SEND_CG_REQ_GET_GUIDESTAGE(uint value)
        {
            // Logs the stage value before sending.
            Debuger.Log("#############------------>value=" + value);
            Msg.GuideState temp = new GuideState();
            temp.Value = value;
            MemoryStream ms = GetStream();
            Msg.GuideState.Serialize(ms, temp);
            Send(MsgId.ID_GuideState, ms);
        }

        /// <summary>
        /// 发送VIP充值
        /// </summary>
        /// <param name="money"></param>
        public void SEND_CG_REQ_REQ_VIPRECHARGE(uint money)
        {
            Msg.VipRecharge temp = new VipRecharge();
            // Pay carries the money amount.
            temp.Pay = money;
            MemoryStream ms = GetStream();
            Msg.VipRecharge.Serialize(ms, temp);
            Send(MsgId.ID_VipRecharge, ms);
        }

        /// <summary>
        /// 获取当前关卡赛道最佳时间 及 是否已经领取宝箱
        /// </summary>
        public void SEND_CG_REQ_RACEBESTINFO(uint bigIndex,uint smallIndex)
        {
            // The two-argument overload asks for best time and chest status via MsgRaceBest, with
            // the tier and level sent as given.
            Msg.MsgRaceBest temp = new MsgRaceBest();
            temp.Tier = bigIndex;
            temp.Level = smallIndex;

            MemoryStream ms = GetStream();
            Msg.MsgRaceBest.Serialize(ms,temp);
            Send(MsgId.ID_MsgRaceBest,ms);
        }

        /// <summary>
        ///领取奖励走这个接口
        /// </summary>
        public void SEND_CG_REQ_RACEBESTINFO(uint giftID)
        {
            // The one-argument overload of the same name sends a RaceGift claim under ID_RaceGift
            // instead; the argument count alone decides which message goes out.
            Msg.RaceGift temp = new RaceGift();
            temp.Itemid = giftID;

            MemoryStream ms = GetStream();
            Msg.RaceGift.Serialize(ms, temp);
            Send(MsgId.ID_RaceGift, ms);
        }

        /// <summary>
        /// 领取活动展现给玩家的奖励信息
        /// </summary>
        /// <param name="aID"></param>
        public void SEND_CG_REQ_ACTREWARD(uint aID)
        {
            Msg.ActReward temp = new ActReward();
            // Id identifies the activity reward to show.
            temp.Id = aID;

            MemoryStream ms = GetStream();
            Msg.ActReward.Serialize(ms, temp);
            Send(MsgId.ID_ActReward, ms);
        }
        /// <summary>
        /// 向服务器发送新手评级
        /// </summary>
        /// <param name="record"></param>
        public void SEND_CG_GuideRecord(uint record)
        {
            Msg.GuideRecord temp = new GuideRecord();
            // Sends the tutorial rating value in Val.
            temp.Val = record;
            MemoryStream ms = GetStream();
            Msg.GuideRecord.Serialize(ms, temp);
            Send(MsgId.ID_GuideRecord, ms);
        }

        /// <summary>
        /// 向服务器发送无参数的Msgid消息
        /// </summary>
        /// <param name="id"></param>
        public void SEND_CG_REQ_MSGID(MsgId id)
        {
            // Sends any id as a header-only frame; it suits only messages the server accepts
            // without a body.
            Send(id);
        }
    }
}
