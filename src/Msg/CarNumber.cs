/*
 * Reads and writes a message with a text field and a byte-array field, both length-delimited in
 * protocol buffer wire format. AnsNumList calls the length-delimited reader for each of its list
 * entries, so that reader's limit check is what stops one entry from running into the next.
 * Serialize writes each field only when it is non-null, so an instance with neither field set
 * serializes to zero bytes.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{	
	public class CarNumber
	{
		public const int NumberFieldID = 1;
		public string Number { get; set; }
		/// <summary>
		/// Set on read when field 1 appears. Serialize decides by a null check, not by this flag.
		/// </summary>
		public bool hasNumber;
		
		public const int ViewkeyFieldID = 2;

        public byte[] Viewkey { get; set; }
        public bool hasViewkey;

        public CarNumber()
		{
		}

        public static CarNumber Deserialize(Stream stream)
        {
            CarNumber instance = new CarNumber( );
            Deserialize(stream, instance);
            return instance;
        }
        
		public static CarNumber DeserializeLengthDelimited(Stream stream)
		{
			CarNumber instance = new CarNumber();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static CarNumber Deserialize(byte[] buffer)
		{
			CarNumber instance = new CarNumber();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static CarNumber Deserialize(byte[] buffer, CarNumber instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

        /// <summary>
        /// Reads until the stream ends, so this reader fits only a buffer holding a single message.
        /// Fields missing from the input keep the instance's earlier values.
        /// </summary>
        public static CarNumber Deserialize(Stream stream, CarNumber instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                // Key byte 10 is field 1 with length-delimited wire type, since (1 << 3) | 2 = 10.
                // ReadString reads the length prefix and decodes that many bytes as text.
                case 10:
                    instance.Number = ProtocolParser.ReadString(stream);
                    instance.hasNumber = true;
                    continue;
                // Key byte 18 is field 2 with length-delimited wire type, since (2 << 3) | 2 = 18.
                // It is read as raw bytes.
                case 18:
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
        public static CarNumber DeserializeLengthDelimited(Stream stream, CarNumber instance)
        {
            // Absolute end of this entry: the varint length plus the position after the prefix.
            // For example, prefix 7 ending at position 20 gives limit 27.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Only an exact hit on the limit ends the entry normally. Overshooting throws
                // instead of silently consuming the following data.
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
                case 10:
                    instance.Number = ProtocolParser.ReadString(stream);
                    instance.hasNumber = true;
                    continue;
                case 18:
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

        public static void Serialize(Stream stream, CarNumber instance)
        {
            if (instance.Number != null)
            {
                stream.WriteByte(10);
                // The string is converted to UTF-8 and written with a length prefix, the same
                // layout ReadString expects. The prefix counts bytes, not characters: three
                // two-byte UTF-8 characters give prefix 6.
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Number));
            }
            if (instance.Viewkey != null)
            {
                stream.WriteByte(18);
                // The array is written as given, with its byte count as the prefix. A zero-length
                // array still produces a key and a prefix of 0.
                ProtocolParser.WriteBytes(stream, instance.Viewkey);
            }
        }

        public static byte[] SerializeToBytes(CarNumber instance)
        {
            using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
        }
    }
}
