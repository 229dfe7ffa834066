/*
 * Encodes and decodes a two-field protocol buffer message holding the unsigned Chapter (field 1)
 * and Level (field 2), both varints. The two stream readers share the same switch on key bytes and
 * differ only in where they stop: at the end of the stream, or at a byte count read first.
 * Serialize emits both fields every time, so its output is never empty.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgRaceRank
	{
		public MsgRaceRank()
		{
		}
	
		public uint Chapter { get; set; }
	
		public uint Level { get; set; }
	
		public const int ChapterFieldID = 1;
		public bool hasChapter;
		public const int LevelFieldID = 2;
		/// <summary>
		/// The has flags are set only by the readers when a field is seen; Serialize does not
		/// consult them.
		/// </summary>
		public bool hasLevel;
	
		public static MsgRaceRank Deserialize(Stream stream)
		{
			MsgRaceRank instance = new MsgRaceRank();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static MsgRaceRank DeserializeLengthDelimited(Stream stream)
		{
			MsgRaceRank instance = new MsgRaceRank();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static MsgRaceRank Deserialize(byte[] buffer)
		{
			MsgRaceRank instance = new MsgRaceRank();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static MsgRaceRank Deserialize(byte[] buffer, MsgRaceRank instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static MsgRaceRank Deserialize(Stream stream, MsgRaceRank instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					case 8:
						instance.Chapter = ProtocolParser.ReadUInt32(stream);
						instance.hasChapter = true;
						continue;
					// 16 is field 2 with the varint wire type (2 << 3 | 0). If a key repeats, the
					// later value replaces the earlier one.
					case 16:
						instance.Level = ProtocolParser.ReadUInt32(stream);
						instance.hasLevel = true;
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
	
			return instance;
		}
	
		public static MsgRaceRank DeserializeLengthDelimited(Stream stream, MsgRaceRank instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Reaching the end of the stream before the declared length is used up means the
				// input was cut short, so this path throws rather than returning a partial
				// message.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.Chapter = ProtocolParser.ReadUInt32(stream);
						instance.hasChapter = true;
						continue;
					case 16:
						instance.Level = ProtocolParser.ReadUInt32(stream);
						instance.hasLevel = true;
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
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
	
			return instance;
		}
		
		
	
		public static void Serialize(Stream stream, MsgRaceRank instance)
		{
		    // Example: Chapter 3 and Level 300 produce 08 03 10 AC 02, since 300 needs two varint
		    // bytes (0xAC, then 0x02).
		    stream.WriteByte(0x8);
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Chapter);
		    stream.WriteByte(0x10);
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Level);	}
	
		public static byte[] SerializeToBytes(MsgRaceRank instance)
		{
			// ToArray copies only the bytes written, unlike GetBuffer.
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
