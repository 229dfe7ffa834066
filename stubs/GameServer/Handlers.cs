// Stand-in for the game server's logic: each request a job sends, answered with the messages the client waits for.
using System;
using System.Collections.Generic;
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

        static uint Now() { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

        public List<Reply> Handle(MsgId id, byte[] body)
        {
            List<Reply> r = new List<Reply>();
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
                    r.Add(new Reply(MsgId.ID_MsgServerTime, new MsgServerTime { Servertime = Now() }));
                    r.Add(new Reply(MsgId.ID_PlayerData, state.Data));
                    r.Add(new Reply(MsgId.ID_Extern, state.Extern));
                    r.Add(new Reply(MsgId.ID_Activity, state.Activity));
                    r.Add(new Reply(MsgId.ID_ItemsData, new ItemsData { Items = new List<MsgItem>(state.Items.Values) }));
                    r.Add(new Reply(MsgId.ID_CarsData, new CarsData { Car = new List<MsgCar>(state.Cars.Values) }));
                    break;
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
                case MsgId.ID_GuideRecord:
                case MsgId.ID_GuideOver:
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
