/*
 * Maps a fifteen-field record to and from protocol buffer bytes, using field numbers 1 to 15 as
 * given by the FieldID constants. Thirteen fields are unsigned varints, and IsDirty and IsNew are
 * bools. Each Deserialize overload ends in one of two loops: the plain one reads until the stream
 * ends, and the length-delimited one reads a size prefix and stops after that many bytes. Both
 * loops set the matching has flag for each field they read and skip unknown keys. Serialize writes
 * all fifteen fields in field order, whatever the flags say.
 */
using System;

namespace Msg
{
	public class Extern
	{
		public uint Cid { get; set; }
		public uint IsGet { get; set; }
		public uint BuyOil { get; set; }
		public uint AdvancedTiming { get; set; }
		public uint RefreshTime { get; set; }
		public uint MaxQuickStart { get; set; }
		public uint MaxDailyTime { get; set; }
		public uint MaxAddDaily { get; set; }
		public uint MaxLadderTime { get; set; }
		public uint QuickStartCd { get; set; }
		/// <summary>
		/// These two are the only bool properties. They are read with ReadBool and written with
		/// WriteBool under fields 11 and 12.
		/// </summary>
		public bool IsDirty { get; set; }
		public bool IsNew { get; set; }
		public uint RandomRaceid { get; set; }
		public uint RandomCarid { get; set; }
		public uint AddLadderNum { get; set; }
		/// <summary>
		/// Field numbers stop at 15, the largest whose key still fits in one byte (15 &lt;&lt; 3 =
		/// 120). That is why every case in the loops can match a single raw byte.
		/// </summary>
		public const int CidFieldID = 1;
		public const int IsGetFieldID = 2;
		public const int BuyOilFieldID = 3;
		public const int AdvancedTimingFieldID = 4;
		public const int RefreshTimeFieldID = 5;
		public const int MaxQuickStartFieldID = 6;
		public const int MaxDailyTimeFieldID = 7;
		public const int MaxAddDailyFieldID = 8;
		public const int MaxLadderTimeFieldID = 9;
		public const int QuickStartCdFieldID = 10;
		public const int IsDirtyFieldID = 11;
		public const int IsNewFieldID = 12;
		public const int RandomRaceidFieldID = 13;
		public const int RandomCaridFieldID = 14;
		public const int AddLadderNumFieldID = 15;

		/// <summary>
		/// Each has flag turns true when its field is read and is never reset by this class.
		/// Serialize does not consult them.
		/// </summary>
		public bool hasCid;
		public bool hasIsGet;
		public bool hasBuyOil;
		public bool hasAdvancedTiming;
		public bool hasRefreshTime;
		public bool hasMaxQuickStart;
		public bool hasMaxDailyTime;
		public bool hasMaxAddDaily;
		public bool hasMaxLadderTime;
		public bool hasQuickStartCd;
		public bool hasIsDirty;
		public bool hasIsNew;
		public bool hasRandomRaceid;
		public bool hasRandomCarid;
		public bool hasAddLadderNum;

		public Extern()
		{

		}

		/// <summary>
		/// Reads the whole stream into a new instance. Any bytes after this message would be parsed
		/// as more of its fields.
		/// </summary>
		public static Extern Deserialize(System.IO.Stream stream)
		{
			var instance = new Extern();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Use this for a message framed by a varint length, such as one entry among several on the
		/// same stream.
		/// </summary>
		public static Extern DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new Extern();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static Extern Deserialize(byte[] buffer)
		{
			var instance = new Extern();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reuses the given instance. Values from the buffer overwrite matching properties, while
		/// properties not present keep what they held.
		/// </summary>
		public static Extern Deserialize(byte[] buffer, Extern instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// The switch compares the raw key byte instead of decoding a varint key first. If a field
		/// appears twice, the later value overwrites the earlier one.
		/// </summary>
		public static Extern Deserialize(System.IO.Stream stream, Extern instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				// End of stream is the normal end of a message here. An empty stream therefore
				// yields an instance with every has flag false and every value at its default.
				if (keyByte==-1)
					break;
				switch(keyByte)
				{
					case 8:
						instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.IsGet = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasIsGet = true;
						continue;
					case 24:
						instance.BuyOil = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasBuyOil = true;
						continue;
					case 32:
						instance.AdvancedTiming = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasAdvancedTiming = true;
						continue;
					case 40:
						instance.RefreshTime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasRefreshTime = true;
						continue;
					case 48:
						instance.MaxQuickStart = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMaxQuickStart = true;
						continue;
					case 56:
						instance.MaxDailyTime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMaxDailyTime = true;
						continue;
					case 64:
						instance.MaxAddDaily = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMaxAddDaily = true;
						continue;
					case 72:
						instance.MaxLadderTime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMaxLadderTime = true;
						continue;
					case 80:
						instance.QuickStartCd = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasQuickStartCd = true;
						continue;
					// 88 is field 11 (11 << 3 | 0). Its varint is read as a bool rather than a
					// uint.
					case 88:
						instance.IsDirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsDirty = true;
						continue;
					case 96:
						instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 104:
						instance.RandomRaceid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasRandomRaceid = true;
						continue;
					case 112:
						instance.RandomCarid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasRandomCarid = true;
						continue;
					// 120 = 15 << 3 is the last one-byte key. A field numbered 16 or above would
					// arrive as a multi-byte key and fall through to the skip path.
					case 120:
						instance.AddLadderNum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasAddLadderNum = true;
						continue;
				}

				// ReadKey decodes the rest of the key, starting from the byte already read. Field
				// 0 cannot appear in valid data, so it is treated as corrupt input rather than
				// skipped.
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				// Skipping by wire type lets data that carries fields this class does not know
				// still load.
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static Extern DeserializeLengthDelimited(System.IO.Stream stream, Extern instance)
		{
			// Reads the length prefix, then turns it into an absolute end position. The stream
			// must therefore expose Position.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// The limit is checked before each key. Being past it means the last value
				// extended beyond the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				
				// Unlike the plain loop, running out of bytes here is an error, because the prefix
				// promised more data.
				int keyByte = stream.ReadByte();
				if (keyByte==-1)
					throw new System.IO.EndOfStreamException();

				switch(keyByte)
				{
					case 8:
						instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.IsGet = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasIsGet = true;
						continue;
					case 24:
						instance.BuyOil = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasBuyOil = true;
						continue;
					case 32:
						instance.AdvancedTiming = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasAdvancedTiming = true;
						continue;
					case 40:
						instance.RefreshTime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasRefreshTime = true;
						continue;
					case 48:
						instance.MaxQuickStart = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMaxQuickStart = true;
						continue;
					case 56:
						instance.MaxDailyTime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMaxDailyTime = true;
						continue;
					case 64:
						instance.MaxAddDaily = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMaxAddDaily = true;
						continue;
					case 72:
						instance.MaxLadderTime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMaxLadderTime = true;
						continue;
					case 80:
						instance.QuickStartCd = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasQuickStartCd = true;
						continue;
					case 88:
						instance.IsDirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsDirty = true;
						continue;
					case 96:
						instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 104:
						instance.RandomRaceid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasRandomRaceid = true;
						continue;
					case 112:
						instance.RandomCarid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasRandomCarid = true;
						continue;
					case 120:
						instance.AddLadderNum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasAddLadderNum = true;
						continue;
				}

				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Writes fields 1 to 15 in order, each as its key byte followed by its value. Zero and
		/// false values are still written, so with every value zero the output is 30 bytes, two per
		/// field.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, Extern instance)
		{
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);
			stream.WriteByte(16);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.IsGet);
			stream.WriteByte(24);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.BuyOil);
			stream.WriteByte(32);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.AdvancedTiming);
			stream.WriteByte(40);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.RefreshTime);
			stream.WriteByte(48);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.MaxQuickStart);
			stream.WriteByte(56);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.MaxDailyTime);
			stream.WriteByte(64);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.MaxAddDaily);
			stream.WriteByte(72);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.MaxLadderTime);
			stream.WriteByte(80);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.QuickStartCd);
			stream.WriteByte(88);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsDirty);
			stream.WriteByte(96);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);
			stream.WriteByte(104);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.RandomRaceid);
			stream.WriteByte(112);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.RandomCarid);
			stream.WriteByte(120);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.AddLadderNum);
		}

		/// <summary>
		/// ToArray returns only the bytes written, not the memory stream's spare capacity.
		/// </summary>
		public static byte[] SerializeToBytes(Extern instance)
		{
			using(var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
