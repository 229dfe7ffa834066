/*
 * Carries four unsigned integers, Gold, Silver, Money and Score, encoded as protocol buffers
 * varint fields 1 to 4 through SilentOrbit's ProtocolParser. Callers decode from a byte array or a
 * stream, either to the end of the stream or within a length prefix, and encode with Serialize or
 * SerializeToBytes. Decoding records which fields appeared in the has flags, while encoding writes
 * all four fields.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgMoneyChange
	{
		public MsgMoneyChange()
		{
		}

		public static MsgMoneyChange Deserialize(System.IO.Stream stream)
		{
			MsgMoneyChange instance = new MsgMoneyChange();
			Deserialize(stream, instance);
			return instance;
		}
		public static MsgMoneyChange DeserializeLengthDelimited(System.IO.Stream stream)
		{
			MsgMoneyChange instance = new MsgMoneyChange();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static MsgMoneyChange Deserialize(byte[] buffer)
		{
			MsgMoneyChange instance = new MsgMoneyChange();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Decoding onto an existing instance only overwrites the fields present in the buffer.
		/// </summary>
		public static MsgMoneyChange Deserialize(byte[] buffer, MsgMoneyChange instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static MsgMoneyChange Deserialize(System.IO.Stream stream, MsgMoneyChange instance)
		{
			// The loop ends only at end of stream; each iteration handles one key and its value.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					default:
						// Covers unknown field numbers and known numbers sent with an unexpected
						// wire type. Both are skipped, and field 0 is rejected.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					// Key bytes 8, 16, 24 and 32 are (field << 3) with wire type 0 for fields 1 to
					// 4.
					case 8:
						instance.Gold = ProtocolParser.ReadUInt32(stream);
						instance.hasGold = true;
						continue;
					case 16:
						instance.Silver = ProtocolParser.ReadUInt32(stream);
						instance.hasSilver = true;
						continue;
					case 24:
						instance.Money = ProtocolParser.ReadUInt32(stream);
						instance.hasMoney = true;
						continue;
					case 32:
						instance.Score = ProtocolParser.ReadUInt32(stream);
						instance.hasScore = true;
						continue;
				}
			}

			return instance;
		}
		
		public static MsgMoneyChange DeserializeLengthDelimited(System.IO.Stream stream, MsgMoneyChange instance)
		{
			// Converts the relative length prefix to an absolute stop position; for example, a
			// prefix of 8 with Position 1 gives limit 9. The stream must support Position.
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
						instance.Gold = ProtocolParser.ReadUInt32(stream);
						instance.hasGold = true;
						continue;
					case 16:
						instance.Silver = ProtocolParser.ReadUInt32(stream);
						instance.hasSilver = true;
						continue;
					case 24:
						instance.Money = ProtocolParser.ReadUInt32(stream);
						instance.hasMoney = true;
						continue;
					case 32:
						instance.Score = ProtocolParser.ReadUInt32(stream);
						instance.hasScore = true;
						continue;
				}
			}
			// Throws when the final varint crossed limit rather than ending on it.
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, MsgMoneyChange instance)
		{
			// All four values are written with no check of the has flags. Four zeros make 8 bytes:
			// 8, 0, 16, 0, 24, 0, 32, 0.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Gold);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Silver);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Money);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.Score);
		}

		public static byte[] SerializeToBytes(MsgMoneyChange instance)
		{
			// ToArray returns only the written bytes, not the stream's spare capacity.
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public const int GoldFieldID = 1;

		uint _Gold;
		public uint Gold
		{
			get { return this._Gold; }
			set { this._Gold = value; }
		}
		public bool hasGold;

		public const int SilverFieldID = 2;

		uint _Silver;
		public uint Silver
		{
			get { return this._Silver; }
			set { this._Silver = value; }
		}
		public bool hasSilver;

		public const int MoneyFieldID = 3;

		uint _Money;
		public uint Money
		{
			get { return this._Money; }
			set { this._Money = value; }
		}
		public bool hasMoney;

		public const int ScoreFieldID = 4;

		uint _Score;
		public uint Score
		{
			get { return this._Score; }
			set { this._Score = value; }
		}
		public bool hasScore;

	}
}
