/*
 * Reads and writes a message of three unsigned integer fields, Operate, Skillid and MoneyType, in
 * the protocol buffers wire format through SilentOrbit's ProtocolParser. The convenience overloads
 * build or reuse an instance and pass the work to two stream readers: one reads to the end of the
 * stream, the other stops at a length prefix. Only the readers set the has flags, and Serialize
 * writes all three fields whatever those flags say.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class ModifySkill
	{
		public ModifySkill()
		{
		}

		public static ModifySkill Deserialize(System.IO.Stream stream)
		{
			ModifySkill instance = new ModifySkill();
			Deserialize(stream, instance);
			return instance;
		}
		public static ModifySkill DeserializeLengthDelimited(System.IO.Stream stream)
		{
			ModifySkill instance = new ModifySkill();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static ModifySkill Deserialize(byte[] buffer)
		{
			ModifySkill instance = new ModifySkill();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills the caller's instance rather than a new one, so fields absent from the buffer keep
		/// their earlier values and flags.
		/// </summary>
		public static ModifySkill Deserialize(byte[] buffer, ModifySkill instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static ModifySkill Deserialize(System.IO.Stream stream, ModifySkill instance)
		{
			// Consumes the stream up to its end, so a message read this way must be the last data
			// in the stream. A field seen twice keeps its last value.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					default:
						// Any key byte not matched below is decoded here, possibly over several
						// bytes, and its value is skipped. This includes a known field number sent
						// with another wire type.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					// Key byte 8 is field 1 with varint wire type, (1 << 3) | 0; likewise 16 and
					// 24 are fields 2 and 3.
					case 8:
						instance.Operate = ProtocolParser.ReadUInt32(stream);
						instance.hasOperate = true;
						continue;
					case 16:
						instance.Skillid = ProtocolParser.ReadUInt32(stream);
						instance.hasSkillid = true;
						continue;
					case 24:
						instance.MoneyType = ProtocolParser.ReadUInt32(stream);
						instance.hasMoneyType = true;
						continue;
				}
			}

			return instance;
		}
		
		public static ModifySkill DeserializeLengthDelimited(System.IO.Stream stream, ModifySkill instance)
		{
			// limit is the absolute end of this message: a prefix of 6, read when Position becomes
			// 1, gives limit 7. The stream must report Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while ((stream.Position < limit))
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.Operate = ProtocolParser.ReadUInt32(stream);
						instance.hasOperate = true;
						continue;
					case 16:
						instance.Skillid = ProtocolParser.ReadUInt32(stream);
						instance.hasSkillid = true;
						continue;
					case 24:
						instance.MoneyType = ProtocolParser.ReadUInt32(stream);
						instance.hasMoneyType = true;
						continue;
				}
			}
			// A field whose value runs past the prefixed length ends the loop with Position beyond
			// limit, and this check turns that into an error.
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, ModifySkill instance)
		{
			// Zero values are still written, two bytes each (key and one varint byte), so decoding
			// this output sets all three has flags.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Operate);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Skillid);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.MoneyType);
		}

		public static byte[] SerializeToBytes(ModifySkill instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public const int OperateFieldID = 1;

		uint _Operate;
		public uint Operate
		{
			get { return this._Operate; }
			set { this._Operate = value; }
		}
		public bool hasOperate;

		public const int SkillidFieldID = 2;

		uint _Skillid;
		public uint Skillid
		{
			get { return this._Skillid; }
			set { this._Skillid = value; }
		}
		public bool hasSkillid;

		public const int MoneyTypeFieldID = 3;

		uint _MoneyType;
		public uint MoneyType
		{
			get { return this._MoneyType; }
			set { this._MoneyType = value; }
		}
		public bool hasMoneyType;
	}
}
