/*
 * Reads and writes the protocol buffer encoding of a message that holds a repeated ServerInfo
 * field numbered 1. The byte-array and plain stream overloads all call the stream reader, which
 * reads records until the stream ends. DeserializeLengthDelimited first reads a length prefix and
 * stops exactly at that byte count. Both readers append to an existing Servers list, creating it
 * if null, and set hasServers once any entry is read. Serialize writes each entry as a tag, a
 * length and the nested bytes, and SerializeToBytes returns that output as an array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
    public class RspServer
    {
        public const int ServersFieldID = 1;

        /// <summary>
        /// Set true by both readers when at least one Servers entry is decoded; Serialize does not
        /// check it.
        /// </summary>
        public bool hasServers;

        public RspServer() {}

        public List<ServerInfo> Servers { get; set; }

        public static RspServer Deserialize(Stream stream)
        {
            RspServer instance = new RspServer();
            Deserialize(stream, instance);
            return instance;
        }

        public static RspServer DeserializeLengthDelimited(Stream stream)
        {
            RspServer instance = new RspServer();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RspServer Deserialize(byte[] buffer)
        {
            RspServer instance = new RspServer();
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static RspServer Deserialize(byte[] buffer, RspServer instance)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static RspServer Deserialize(Stream stream, RspServer instance)
        {
            // Entries are appended, so a reused instance gains entries on top of its existing list
            // rather than having it replaced.
            if (instance.Servers == null)
                instance.Servers = new List<ServerInfo>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                // 10 is the key for field 1 with wire type 2 (1 << 3 | 2), so each such key starts
                // one length-prefixed ServerInfo entry.
                if (keyByte == 10)
                {
                    instance.Servers.Add(ServerInfo.DeserializeLengthDelimited(stream));
                    instance.hasServers = true;
                    continue;
                }

                // Any other key is decoded fully and its value skipped, so unknown fields are
                // ignored; field number 0 is never valid and aborts the read.
                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new IOException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static RspServer DeserializeLengthDelimited(Stream stream, RspServer instance)
        {
            if (instance.Servers == null)
                instance.Servers = new List<ServerInfo>();
            long limit = ProtocolParser.ReadUInt32(stream);
            // The limit is an absolute position: a prefix of 5 read when the stream is left at
            // position 1 gives a limit of 6. The stream must therefore support Position.
            limit += stream.Position;
            while (true)
            {
                // Reaching the limit exactly ends the message; going past it means a nested entry
                // ran beyond the declared length.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    throw new InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                if (keyByte == 10)
                {
                    instance.Servers.Add(ServerInfo.DeserializeLengthDelimited(stream));
                    instance.hasServers = true;
                    continue;
                }

                Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                    throw new IOException("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static void Serialize(Stream stream, RspServer instance)
        {
            // A null list writes nothing, and so does an empty list.
            if (instance.Servers != null)
            {
                foreach (ServerInfo server in instance.Servers)
                {
                    stream.WriteByte((byte)10);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        ServerInfo.Serialize(ms, server);
                        uint length = (uint)ms.Length;
                        ProtocolParser.WriteUInt32(stream, length);
                        // GetBuffer can be longer than the data, so only length bytes are written,
                        // which avoids the copy that ToArray makes.
                        stream.Write(ms.GetBuffer(), 0, (int)length);
                    }
                }
            }
        }

        public static byte[] SerializeToBytes(RspServer instance)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }
}
