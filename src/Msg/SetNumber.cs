/*
 * Reads and writes a message pairing an unsigned identifier with a text value in protocol buffer
 * wire format, through ProtocolParser. The convenience overloads create an instance or wrap a byte
 * array in a MemoryStream, then call one of two stream readers. Those readers differ only in
 * stopping at the end of the stream or at a varint-declared length. Serialize writes the
 * identifier unconditionally and the text only when it is non-null.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{	
	public class SetNumber
	{
		public const int CaridFieldID = 1;
        
        public uint Carid { get; set; }
        /// <summary>
        /// The has flags report what the last read found. Serialize does not use them.
        /// </summary>
        public bool hasCarid;
		
		public const int NumberFieldID = 2;
		public string Number { get; set; }
		public bool hasNumber;

        public SetNumber()
		{
		}

        public static SetNumber Deserialize(Stream stream)
        {
            SetNumber instance = new SetNumber( );
            Deserialize(stream, instance);
            return instance;
        }
        
		public static SetNumber DeserializeLengthDelimited(Stream stream)
		{
			SetNumber instance = new SetNumber();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static SetNumber Deserialize(byte[] buffer)
		{
			SetNumber instance = new SetNumber();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static SetNumber Deserialize(byte[] buffer, SetNumber instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

        /// <summary>
        /// Reads until the stream ends, so any bytes after the message would be parsed as more
        /// fields. Fields missing from the input keep their earlier values.
        /// </summary>
        public static SetNumber Deserialize(Stream stream, SetNumber instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                case 8:
                    instance.Carid = ProtocolParser.ReadUInt32(stream);
                    instance.hasCarid = true;
                    continue;
                // Key byte 18 is field 2 with length-delimited wire type, since (2 << 3) | 2 = 18.
                // ReadString decodes the prefixed bytes as text.
                case 18:
                    instance.Number = ProtocolParser.ReadString(stream);
                    instance.hasNumber = true;
                    continue;
                default:
                    // Keys outside the two known fields are decoded and skipped by wire type. A
                    // field number of 0 can only come from corrupt input.
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new IOException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }
        public static SetNumber DeserializeLengthDelimited(Stream stream, SetNumber instance)
        {
            // The absolute end offset is the varint length plus the position just after it. For
            // example, prefix 5 read from position 0 gives limit 6.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Stopping exactly on the limit ends the message. Landing past it means a field
                // crossed the declared boundary.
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
                    instance.Carid = ProtocolParser.ReadUInt32(stream);
                    instance.hasCarid = true;
                    continue;
                case 18:
                    instance.Number = ProtocolParser.ReadString(stream);
                    instance.hasNumber = true;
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

        public static void Serialize(Stream stream, SetNumber instance)
        {
            // Carid is always emitted, even when 0.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, instance.Carid);
            if (instance.Number != null)
            {
                stream.WriteByte(18);
                // A null Number is left out, so hasNumber stays false after a round trip. An empty
                // string is still sent with prefix 0.
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Number));
            }
        }

        public static byte[] SerializeToBytes(SetNumber instance)
        {
            using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
        }
    }
}
