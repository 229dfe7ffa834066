using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Msg;
using Xunit;

public class MessageTests
{
    static RspServer TwoServers()
    {
        RspServer rsp = new RspServer();
        // Port 70000 needs more than 16 bits. The non-ASCII name checks the string round trip, and
        // the second server leaves Usetgw unset so it reads back false.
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
        // The unknown fields come before the known data and must be skipped so both servers still
        // read.
        RspServer back = RspServer.Deserialize(unknown.Concat(known).ToArray());
        Assert.Equal(new[] { 1u, 300u }, back.Servers.Select(s => s.Sid));
    }

    [Fact]
    public void TruncatedBufferFails()
    {
        byte[] bytes = RspServer.SerializeToBytes(TwoServers());
        // Losing the last byte must throw, as must a length of 5 with only one byte behind it.
        Assert.ThrowsAny<IOException>(() => RspServer.Deserialize(bytes.Take(bytes.Length - 1).ToArray()));
        Assert.ThrowsAny<IOException>(() => RspServer.Deserialize(new byte[] { 0x22, 0x05, 0x61 }));
    }
}
