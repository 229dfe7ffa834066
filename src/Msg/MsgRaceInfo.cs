/*
 * Serializes a message with two unsigned integers, Raceid and Besttime, and a string, Operate, as
 * protocol buffer fields 1, 2 and 3. Both readers dispatch on each key byte, filling the matching
 * property and its has-flag, and skip unknown keys; the length-delimited one stops at a prefixed
 * byte count. On write the integers are always emitted and the string only when it is not null.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using MsgEnum;

namespace Msg
{	
	public class MsgRaceInfo
	{
		public const int RaceidFieldID = 1;
		public const int BesttimeFieldID = 2;
		public const int OperateFieldID = 3;
		public uint Raceid { get; set; }
		public uint Besttime { get; set; }
		/// <summary>
		/// Stays null unless read from the stream or set by the caller; a null value is left out of
		/// the serialized bytes.
		/// </summary>
		public string Operate { get; set; }
		public bool hasRaceid;
		public bool hasBesttime;
		public bool hasOperate;
		
		public MsgRaceInfo()
		{
		}
		
		public static MsgRaceInfo Deserialize(Stream stream)
		{
			MsgRaceInfo instance = new MsgRaceInfo();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgRaceInfo DeserializeLengthDelimited(Stream stream)
		{
			MsgRaceInfo instance = new MsgRaceInfo();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MsgRaceInfo Deserialize(byte[] buffer)
		{
			MsgRaceInfo instance = new MsgRaceInfo();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgRaceInfo Deserialize(byte[] buffer, MsgRaceInfo instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgRaceInfo Deserialize(Stream stream, MsgRaceInfo instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    break;
				}
				
				switch (keyByte)
				{
                    case 8:
						instance.Raceid = ProtocolParser.ReadUInt32(stream);
						instance.hasRaceid = true;
						continue;
					case 16:
						instance.Besttime = ProtocolParser.ReadUInt32(stream);
						instance.hasBesttime = true;
						continue;
					// Key 26 is field 3 with wire type 2, so the string arrives as a varint byte
					// length followed by UTF-8 bytes.
					case 26:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						// Protocol buffers reserve field number 0, so a key decoding to it means
						// the input is corrupt and reading stops with an error.
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		public static MsgRaceInfo DeserializeLengthDelimited(Stream stream, MsgRaceInfo instance)
		{
			// The length is read as a 32-bit varint and widened, so the limit arithmetic is done
			// in long.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
				    if (stream.Position == limit)
        				break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    throw new System.IO.EndOfStreamException();
				}
				
				switch (keyByte)
				{
                    case 8:
						instance.Raceid = ProtocolParser.ReadUInt32(stream);
						instance.hasRaceid = true;
						continue;
					case 16:
						instance.Besttime = ProtocolParser.ReadUInt32(stream);
						instance.hasBesttime = true;
						continue;
					case 26:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		
		public static void Serialize(Stream stream, MsgRaceInfo instance)
		{
			stream.WriteByte(0x8);
			ProtocolParser.WriteUInt32(stream, instance.Raceid);
			stream.WriteByte(0x10);
			ProtocolParser.WriteUInt32(stream, instance.Besttime);
			// An empty but non-null string is still written, as key 0x1a and length 0, and reads
			// back as an empty string with hasOperate set.
			if(instance.Operate != null)
			{
				stream.WriteByte(0x1a);
				// The string is encoded to UTF-8 and WriteBytes puts the byte count in front,
				// which ReadString relies on.
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Operate));
			}
		}
		
		public static byte[] SerializeToBytes(MsgRaceInfo instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
