using System;
using System.IO;
using System.Net;
using UnityEngine;

/// <summary>
/// The managers as CRGameStart adds them, in this process: the engine stand-in, the real config tables
/// from src/Resources, and packets fed through NetworkMgr's socket as the server's would arrive.
/// Loaded once: the game keeps its tables in statics.
/// </summary>
public static class Managers
{
    static GameObject host;

    public static GameObject Host
    {
        get
        {
            if (host) return host;
            Engine.Reset();
            Resources.root = Path.Combine(Session.Root, "src", "Resources");
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "car-test-managers");
            host = new GameObject("GameStart");
            host.AddComponent<NetworkMgr>();
            host.AddComponent<CRConfigManager>();
            for (int i = 0; i < 100 && !CRConfigManager.loadOK; i++) Engine.Frame();
            host.AddComponent<CRCarManager>();
            host.AddComponent<CRChatManager>();
            host.AddComponent<CRCarParkManager>();
            Engine.Frame();
            return host;
        }
    }

    /// <summary>A packet as MCSocket hands it to the packet handlers.</summary>
    public static void Receive(Msg.MsgId id, object message)
    {
        GameObject unused = Host;
        byte[] payload = GameServer.Server.Serialize(message);
        MemoryStream ms = new MemoryStream();
        ms.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)id)), 0, 2);
        ms.Write(payload, 0, payload.Length);
        ms.Position = 0;
        NetworkMgr.sock.ProcPacket(ms, payload.Length);
        Engine.Frame();
    }
}
