/*
 * Reads and writes a race-start message: Chapter, Level and Type as unsigned integers in protocol
 * buffer fields 1 to 3, and Rival and Operate as strings in fields 4 and 5. Parsing walks key
 * bytes, storing each known field with its has-flag and skipping others via ProtocolParser; the
 * length-delimited variant reads a varint size first and must end exactly on it. Serialization
 * always writes the three integers and writes each string only when it is not null.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using MsgEnum;

namespace Msg
{	
	public class MsgStartRace
	{
		public const int ChapterFieldID = 1;
		public const int LevelFieldID = 2;
		public const int TypeFieldID = 3;
		public const int RivalFieldID = 4;
		public const int OperateFieldID = 5;
		public uint Chapter { get; set; }
		public uint Level { get; set; }
		public uint Type { get; set; }
		/// <summary>
		/// Null until read or assigned; a null Rival is omitted on write, while an empty one is
		/// written with length 0.
		/// </summary>
		public string Rival { get; set; }
		public string Operate { get; set; }
		public bool hasChapter;
		public bool hasLevel;
		public bool hasType;
		public bool hasRival;
		public bool hasOperate;
		
		public MsgStartRace()
		{
		}
		
		public static MsgStartRace Deserialize(Stream stream)
		{
			MsgStartRace instance = new MsgStartRace();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgStartRace DeserializeLengthDelimited(Stream stream)
		{
			MsgStartRace instance = new MsgStartRace();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MsgStartRace Deserialize(byte[] buffer)
		{
			MsgStartRace instance = new MsgStartRace();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Nothing on the instance is cleared first, so this merges the buffer's fields over the
		/// existing values.
		/// </summary>
		public static MsgStartRace Deserialize(byte[] buffer, MsgStartRace instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgStartRace Deserialize(Stream stream, MsgStartRace instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    // Without a length prefix, running out of bytes is how the message ends, not
				    // an error.
				    break;
				}
				
				switch (keyByte)
				{
                    case 8:
						instance.Chapter = ProtocolParser.ReadUInt32(stream);
						instance.hasChapter = true;
						continue;
					case 16:
						instance.Level = ProtocolParser.ReadUInt32(stream);
						instance.hasLevel = true;
						continue;
					case 24:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					// Keys 34 and 42 are fields 4 and 5 with wire type 2: a varint length, then
					// UTF-8 text.
					case 34:
						instance.Rival = ProtocolParser.ReadString(stream);
						instance.hasRival = true;
						continue;
					case 42:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						// A zero field number cannot come from valid input, so parsing fails
						// instead of skipping an undefined value.
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		public static MsgStartRace DeserializeLengthDelimited(Stream stream, MsgStartRace instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// Exactly at the limit ends the message; past it throws, since a field read more
				// bytes than the prefix declared.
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
				    // Inside a prefixed message, running out of bytes before the limit means
				    // truncated input.
				    throw new System.IO.EndOfStreamException();
				}
				
				switch (keyByte)
				{
                    case 8:
						instance.Chapter = ProtocolParser.ReadUInt32(stream);
						instance.hasChapter = true;
						continue;
					case 16:
						instance.Level = ProtocolParser.ReadUInt32(stream);
						instance.hasLevel = true;
						continue;
					case 24:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					case 34:
						instance.Rival = ProtocolParser.ReadString(stream);
						instance.hasRival = true;
						continue;
					case 42:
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
		
		
		public static void Serialize(Stream stream, MsgStartRace instance)
		{
			stream.WriteByte(0x8);
			ProtocolParser.WriteUInt32(stream, instance.Chapter);
			stream.WriteByte(0x10);
			ProtocolParser.WriteUInt32(stream, instance.Level);
			stream.WriteByte(0x18);
			ProtocolParser.WriteUInt32(stream, instance.Type);
			if(instance.Rival != null)
			{
				// 0x22 and 0x2a below are the length-delimited keys for fields 4 and 5, matching
				// cases 34 and 42 in the readers.
				stream.WriteByte(0x22);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Rival));
			}
			if(instance.Operate != null)
			{
				stream.WriteByte(0x2a);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Operate));
			}
		}
		
		public static byte[] SerializeToBytes(MsgStartRace instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
