/*
 * Reads and writes a message holding one unsigned cooldown value in protocol buffer wire format,
 * with ProtocolParser doing the varint coding. The convenience overloads either create a new
 * instance or wrap a byte array in a MemoryStream, then pass the work to one of two stream
 * readers. Deserialize reads until the stream ends. DeserializeLengthDelimited first reads a
 * varint byte count and stops exactly there. Serialize always writes the field, and
 * SerializeToBytes gathers that output into a new array.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{	
	public class AnsNumCD
	{
		public const int CdTimeFieldID = 1;

        /// <summary>
        /// 冷却时间 秒为单位
        /// </summary>
        public uint CdTime { get; set; }
        /// <summary>
        /// Only deserialization sets this, and only when field 1 appears. Serialize ignores it and
        /// always writes CdTime, so a default of 0 is still sent.
        /// </summary>
        public bool hasCdTime;

        public AnsNumCD()
		{
		}

        public static AnsNumCD Deserialize(Stream stream)
        {
            AnsNumCD instance = new AnsNumCD( );
            Deserialize(stream, instance);
            return instance;
        }
        
		public static AnsNumCD DeserializeLengthDelimited(Stream stream)
		{
			AnsNumCD instance = new AnsNumCD();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static AnsNumCD Deserialize(byte[] buffer)
		{
			AnsNumCD instance = new AnsNumCD();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static AnsNumCD Deserialize(byte[] buffer, AnsNumCD instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

        /// <summary>
        /// Reads keys until ReadByte returns -1, so the message must be the last data in the
        /// stream. A field seen twice keeps its later value, and fields missing from the input keep
        /// what the instance already held.
        /// </summary>
        public static AnsNumCD Deserialize(Stream stream, AnsNumCD instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                // Key byte 8 is field 1 with varint wire type, since (1 << 3) | 0 = 8.
                case 8:
                    instance.CdTime = ProtocolParser.ReadUInt32(stream);
                    instance.hasCdTime = true;
                    continue;
                default:
                    // Any other key, including keys longer than one byte, is decoded by ReadKey
                    // and its payload skipped by wire type, so unknown fields are tolerated.
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new IOException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }
        public static AnsNumCD DeserializeLengthDelimited(Stream stream, AnsNumCD instance)
        {
            // The varint prefix gives the body length, and adding the position just after the
            // prefix gives the absolute end. For example, prefix 2 read from position 0 leaves the
            // stream at 1, so the limit is 3.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on the limit ends the message. Landing past it means a field ran
                // across the boundary.
                if (stream.Position >= limit) {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                    instance.CdTime = ProtocolParser.ReadUInt32(stream);
                    instance.hasCdTime = true;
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

        public static void Serialize(Stream stream, AnsNumCD instance)
        {
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, instance.CdTime);
        }

        public static byte[] SerializeToBytes(AnsNumCD instance)
        {
            using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
        }
    }
}
