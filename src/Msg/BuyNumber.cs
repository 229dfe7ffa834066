/*
 * Reads and writes a three-field message in protocol buffer wire format through ProtocolParser:
 * two unsigned values and an optional byte array. Every Deserialize overload ends in one of two
 * stream readers. The plain reader runs until the stream ends. The length-delimited reader reads a
 * varint size first and stops exactly at that offset. Serialize writes fields in order 1, 2, 3,
 * always emitting Type and Carid even when they are zero, and emitting Viewkey only when it is
 * non-null.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{	
	public class BuyNumber
	{
		public const int TypeFieldID = 1;

        public uint Type { get; set; }
        /// <summary>
        /// The has flags record only what the last deserialization saw. Serialize never consults
        /// them.
        /// </summary>
        public bool hasType;
        
		
		public const int CaridFieldID = 2;
        
        public uint Carid { get; set; }
        public bool hasCarid;
		
		public const int ViewkeyFieldID = 3;

        public byte[] Viewkey { get; set; }
        public bool hasViewkey;

        public BuyNumber()
		{
		}

        public static BuyNumber Deserialize(Stream stream)
        {
            BuyNumber instance = new BuyNumber( );
            Deserialize(stream, instance);
            return instance;
        }
        
		public static BuyNumber DeserializeLengthDelimited(Stream stream)
		{
			BuyNumber instance = new BuyNumber();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static BuyNumber Deserialize(byte[] buffer)
		{
			BuyNumber instance = new BuyNumber();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static BuyNumber Deserialize(byte[] buffer, BuyNumber instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

        /// <summary>
        /// Unknown keys are skipped, and a repeated scalar key overwrites the earlier value. Fields
        /// missing from the input keep the instance's earlier values, including a Viewkey array
        /// from a previous read.
        /// </summary>
        public static BuyNumber Deserialize(Stream stream, BuyNumber instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                case 8:
                    instance.Type = ProtocolParser.ReadUInt32(stream);
                    instance.hasType = true;
                    continue;
                // Key byte 16 is field 2 with varint wire type, since (2 << 3) | 0 = 16.
                case 16:
                    instance.Carid = ProtocolParser.ReadUInt32(stream);
                    instance.hasCarid = true;
                    continue;
                // Key byte 26 is field 3 with length-delimited wire type, since (3 << 3) | 2 = 26.
                // It is read as a varint length followed by that many raw bytes.
                case 26:
                    instance.Viewkey = ProtocolParser.ReadBytes(stream);
                    instance.hasViewkey = true;
                    continue;
                default:
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new IOException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }
        public static BuyNumber DeserializeLengthDelimited(Stream stream, BuyNumber instance)
        {
            // The end offset is the decoded length plus the position after the prefix. For
            // example, a body of 4 bytes whose prefix ends at position 10 gives limit 14.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly on the limit is the only normal exit. Overshooting means a
                // field straddled the boundary.
                if (stream.Position >= limit) {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new InvalidOperationException("Read past max limit");
                }
                // Inside a declared length, running out of input is an error rather than a normal
                // end.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                    instance.Type = ProtocolParser.ReadUInt32(stream);
                    instance.hasType = true;
                    continue;
                case 16:
                    instance.Carid = ProtocolParser.ReadUInt32(stream);
                    instance.hasCarid = true;
                    continue;
                case 26:
                    instance.Viewkey = ProtocolParser.ReadBytes(stream);
                    instance.hasViewkey = true;
                    continue;
                default:
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new IOException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }

        public static void Serialize(Stream stream, BuyNumber instance)
        {
            // Type and Carid are written even when zero, so a receiver cannot tell zero from
            // unset.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, instance.Type);
            stream.WriteByte(16);
            ProtocolParser.WriteUInt32(stream, instance.Carid);
            // A null Viewkey is left out, so after a round trip hasViewkey stays false. An empty
            // array is still written as a zero-length field.
            if (instance.Viewkey != null)
            {
                stream.WriteByte(26);
                ProtocolParser.WriteBytes(stream, instance.Viewkey);
            }
        }

        public static byte[] SerializeToBytes(BuyNumber instance)
        {
            using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
        }
    }
}
