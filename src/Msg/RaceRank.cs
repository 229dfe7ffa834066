/*
 * Encodes and decodes one ranking entry as a protocol buffer message with seven fields: four
 * strings (Openid, Nickname, Headurl and Operate in fields 1, 2, 3 and 7) and three unsigned
 * varints (Yellowlv, Time and Index in fields 4 to 6). AnsRaceRank reads each entry through
 * DeserializeLengthDelimited and writes it through Serialize inside its own length frame. Strings
 * are written only when non-null, while the three numbers are always written.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class RaceRank
	{
		public RaceRank()
		{
		}
	
		/// <summary>
		/// Strings stay null unless the input contains their field. A null string is left out of
		/// the output entirely, whereas an empty string is still written with its key.
		/// </summary>
		public string Openid { get; set; }
	
		public string Nickname { get; set; }
	
		public string Headurl { get; set; }
	
		public uint Yellowlv { get; set; }
	
		public uint Time { get; set; }
	
		public uint Index { get; set; }
	
		public string Operate { get; set; }
	
		public const int OpenidFieldID = 1;
		public bool hasOpenid;
		public const int NicknameFieldID = 2;
		public bool hasNickname;
		public const int HeadurlFieldID = 3;
		public bool hasHeadurl;
		public const int YellowlvFieldID = 4;
		public bool hasYellowlv;
		public const int TimeFieldID = 5;
		public bool hasTime;
		public const int IndexFieldID = 6;
		public bool hasIndex;
		public const int OperateFieldID = 7;
		public bool hasOperate;
	
		public static RaceRank Deserialize(Stream stream)
		{
			RaceRank instance = new RaceRank();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static RaceRank DeserializeLengthDelimited(Stream stream)
		{
			RaceRank instance = new RaceRank();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static RaceRank Deserialize(byte[] buffer)
		{
			RaceRank instance = new RaceRank();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static RaceRank Deserialize(byte[] buffer, RaceRank instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static RaceRank Deserialize(Stream stream, RaceRank instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					// String keys use wire type 2: 10, 18, 26 and 58 are fields 1, 2, 3 and 7
					// shifted left three bits with 2 added, e.g. 7 << 3 | 2 = 58.
					case 10:
						instance.Openid = ProtocolParser.ReadString(stream);
						instance.hasOpenid = true;
						continue;
					case 18:
						instance.Nickname = ProtocolParser.ReadString(stream);
						instance.hasNickname = true;
						continue;
					case 26:
						instance.Headurl = ProtocolParser.ReadString(stream);
						instance.hasHeadurl = true;
						continue;
					// 32, 40 and 48 are fields 4, 5 and 6 with the varint wire type (field << 3).
					// Only keys that fit in one byte, fields up to 15, can be matched directly
					// like this.
					case 32:
						instance.Yellowlv = ProtocolParser.ReadUInt32(stream);
						instance.hasYellowlv = true;
						continue;
					case 40:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 48:
						instance.Index = ProtocolParser.ReadUInt32(stream);
						instance.hasIndex = true;
						continue;
					case 58:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
					default:
						// A key byte with the high bit set continues into further bytes. ReadKey
						// takes the byte already read and decodes the rest.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
	
			return instance;
		}
	
		public static RaceRank DeserializeLengthDelimited(Stream stream, RaceRank instance)
		{
			// AnsRaceRank uses this for each Friend entry. The read stops at the entry's end, so
			// the outer loop resumes at its next key.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 10:
						instance.Openid = ProtocolParser.ReadString(stream);
						instance.hasOpenid = true;
						continue;
					case 18:
						instance.Nickname = ProtocolParser.ReadString(stream);
						instance.hasNickname = true;
						continue;
					case 26:
						instance.Headurl = ProtocolParser.ReadString(stream);
						instance.hasHeadurl = true;
						continue;
					case 32:
						instance.Yellowlv = ProtocolParser.ReadUInt32(stream);
						instance.hasYellowlv = true;
						continue;
					case 40:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 48:
						instance.Index = ProtocolParser.ReadUInt32(stream);
						instance.hasIndex = true;
						continue;
					case 58:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
			// A nested string or number that crosses the declared end leaves Position beyond
			// limit. It is reported here instead of being silently accepted.
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
	
			return instance;
		}
		
		
	
		public static void Serialize(Stream stream, RaceRank instance)
		{
		    if(instance.Openid != null)
		    {
		        stream.WriteByte(0xa);
		        // Strings are encoded as UTF-8 to match ReadString on the decoding side, so the
		        // length covers bytes rather than characters, and non-ASCII characters take more
		        // than one byte each.
		        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Openid));
		    }		    if(instance.Nickname != null)
		    {
		        stream.WriteByte(0x12);
		        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Nickname));
		    }		    if(instance.Headurl != null)
		    {
		        stream.WriteByte(0x1a);
		        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Headurl));
		    }		    stream.WriteByte(0x20);
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Yellowlv);
		    stream.WriteByte(0x28);
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Time);
		    stream.WriteByte(0x30);
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Index);
		    if(instance.Operate != null)
		    {
		        stream.WriteByte(0x3a);
		        ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Operate));
		    }	}
	
		public static byte[] SerializeToBytes(RaceRank instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
