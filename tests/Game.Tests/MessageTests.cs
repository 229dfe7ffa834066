/*
 * Checks RspServer encoding and decoding in memory, covering unknown fields and truncated input,
 * and NetworkMgr's socket reading a large burst of length-prefixed frames from a loopback peer.
 * The socket test uses the managers built once by Managers.Host and cleans up after itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Msg;
using Xunit;

public class MessageTests
{
    /// <summary>
    /// The second entry holds values that need more than one byte, including a port above 65535,
    /// and leaves Usetgw unset so it must read back false.
    /// </summary>
    static RspServer TwoServers()
    {
        RspServer rsp = new RspServer();
        rsp.Servers = new List<ServerInfo>
        {
            new ServerInfo { Ip = "127.0.0.1", Port = 9100, Sid = 1, Sname = "一区", State = 2, Usetgw = true },
            new ServerInfo { Ip = "127.0.0.1", Port = 70000, Sid = 300, Sname = "two", State = 0 },
        };
        return rsp;
    }

    [Fact]
    public void NestedRepeatedMessageReadsBackEqual()
    {
        RspServer back = RspServer.Deserialize(RspServer.SerializeToBytes(TwoServers()));
        Assert.True(back.hasServers);
        Assert.Equal(2, back.Servers.Count);
        Assert.Equal("一区", back.Servers[0].Sname);
        Assert.True(back.Servers[0].Usetgw);
        Assert.Equal(70000u, back.Servers[1].Port);
        Assert.Equal(300u, back.Servers[1].Sid);
        Assert.False(back.Servers[1].Usetgw);
    }

    [Fact]
    public void UnknownFieldsOfEveryWireTypeAreSkipped()
    {
        byte[] known = RspServer.SerializeToBytes(TwoServers());
        byte[] unknown = {
            0x98, 0x01, 0xAC, 0x02,            // field 19 varint, two-byte key
            0x22, 0x03, 0x61, 0x62, 0x63,      // field 4 length-delimited
            0x29, 1, 2, 3, 4, 5, 6, 7, 8,      // field 5 fixed64
            0x35, 1, 2, 3, 4,                  // field 6 fixed32
        };
        // The unknown fields come first, so the reader must skip each one by its wire type and
        // still reach the first known key; both Sids prove both servers survived.
        RspServer back = RspServer.Deserialize(unknown.Concat(known).ToArray());
        Assert.Equal(new[] { 1u, 300u }, back.Servers.Select(s => s.Sid));
    }

    [Fact]
    public void TruncatedBufferFails()
    {
        byte[] bytes = RspServer.SerializeToBytes(TwoServers());
        // Both inputs end mid-field: the full message minus its last byte, and a length-delimited
        // field that claims 5 bytes but carries 1. ThrowsAny also accepts IOException subtypes.
        Assert.ThrowsAny<IOException>(() => RspServer.Deserialize(bytes.Take(bytes.Length - 1).ToArray()));
        Assert.ThrowsAny<IOException>(() => RspServer.Deserialize(new byte[] { 0x22, 0x05, 0x61 }));
    }
}

public class SocketTests
{
    [Fact]
    public void AFloodOfFramesReachesTheHandlersWholeAndInOrder()
    {
        // 50,000 frames of 6 bytes: past the 40 KB receive buffer, and more frames than a thread's stack
        // holds as one nested call each. Each body is an id no handler takes and a 2-byte count.
        const int frames = 50000;
        Assert.True(Managers.Host);
        System.Collections.Generic.List<int> got = new System.Collections.Generic.List<int>();
        // Reads the 2-byte count big-endian, matching the order in which the frames are written.
        VALDENOR.Car.PacketProc count = (id, body) => { if (id == 65000) got.Add(body.ReadByte() << 8 | body.ReadByte()); };
        NetworkMgr.instance.AddDelegatePacketProc(count);
        System.Net.Sockets.TcpListener server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        server.Start();
        try
        {
            NetworkMgr.sock.Connect("127.0.0.1", ((System.Net.IPEndPoint)server.LocalEndpoint).Port, NetworkMgr.instance.GameConnected, false);
            using (System.Net.Sockets.Socket peer = server.AcceptSocket())
            {
                byte[] all = new byte[frames * 6];
                for (int i = 0; i < frames; i++)
                {
                    // Each frame is a 2-byte big-endian length of 4 (byte 0 stays zero), then id
                    // 65000, then i's low 16 bits; frame 300, for example, ends 0x01, 0x2C.
                    all[i * 6 + 1] = 4;
                    all[i * 6 + 2] = 65000 >> 8; all[i * 6 + 3] = 65000 & 0xff;
                    all[i * 6 + 4] = (byte)((i & 0xffff) >> 8); all[i * 6 + 5] = (byte)i;
                }
                peer.Send(all);
                // The game's frames start once the receiving side has read what arrived (or has stopped to wait).
                System.Diagnostics.Stopwatch quiet = System.Diagnostics.Stopwatch.StartNew();
                while (quiet.Elapsed.TotalSeconds < 2 && (NetworkMgr.sock.GetSocket().Available > 0 || quiet.Elapsed.TotalSeconds < 0.2))
                    System.Threading.Thread.Sleep(10);
                while (got.Count < frames && quiet.Elapsed.TotalSeconds < 60) NetworkMgr.sock.Proc();
            }
        }
        finally
        {
            // Removing the handler and resetting the shared socket keep this test's state out of
            // later tests, even when it fails.
            NetworkMgr.instance.DelDelegatePacketProc(count);
            NetworkMgr.sock.Reset();
            server.Stop();
        }
        // Comparing the whole sequence shows that no frame was lost or split and that order held
        // across buffer refills.
        Assert.Equal(Enumerable.Range(0, frames).Select(i => i & 0xffff), got);
    }
}
