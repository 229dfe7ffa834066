/*
 * Encodes and decodes a message holding four unsigned integers (Carid, Equipt, UpgradeCd,
 * OperateType) and one string (Value) in the protocol buffers wire format via SilentOrbit's
 * ProtocolParser. The byte-array and instance-less overloads all end in one of two stream readers:
 * one reads until the stream ends, the other stops at a length prefix. The readers set a has flag
 * for each field they meet, but Serialize does not consult those flags.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgCarChange
	{
		public MsgCarChange()
		{
		}

		public static MsgCarChange Deserialize(System.IO.Stream stream)
		{
			MsgCarChange instance = new MsgCarChange();
			Deserialize(stream, instance);
			return instance;
		}
		public static MsgCarChange DeserializeLengthDelimited(System.IO.Stream stream)
		{
			MsgCarChange instance = new MsgCarChange();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static MsgCarChange Deserialize(byte[] buffer)
		{
			MsgCarChange instance = new MsgCarChange();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reuses the given instance, so values and has flags from a previous decode survive for
		/// any field this buffer lacks.
		/// </summary>
		public static MsgCarChange Deserialize(byte[] buffer, MsgCarChange instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static MsgCarChange Deserialize(System.IO.Stream stream, MsgCarChange instance)
		{
			// Runs until ReadByte returns -1, taking the whole remaining stream as one message.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					default:
						// Fallback for keys not listed below. Field number 0 marks corrupt input;
						// any other field's payload is skipped according to its wire type.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 16:
						instance.Equipt = ProtocolParser.ReadUInt32(stream);
						instance.hasEquipt = true;
						continue;
					// 26 is field 3 with wire type 2, (3 << 3) | 2, a length-prefixed string. The
					// other cases use wire type 0 varints.
					case 26:
						instance.Value = ProtocolParser.ReadString(stream);
						instance.hasValue = true;
						continue;
					case 32:
						instance.UpgradeCd = ProtocolParser.ReadUInt32(stream);
						instance.hasUpgradeCd = true;
						continue;
					case 40:
						instance.OperateType = ProtocolParser.ReadUInt32(stream);
						instance.hasOperateType = true;
						continue;
				}
			}

			return instance;
		}
		
		public static MsgCarChange DeserializeLengthDelimited(System.IO.Stream stream, MsgCarChange instance)
		{
			// The length prefix plus the current Position gives the end offset: a prefix of 10,
			// read leaving Position at 1, sets limit 11.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while ((stream.Position < limit))
			{
				int keyByte = stream.ReadByte();
				// Inside the prefixed length, running out of bytes is an error rather than the end
				// of the message.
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
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 16:
						instance.Equipt = ProtocolParser.ReadUInt32(stream);
						instance.hasEquipt = true;
						continue;
					case 26:
						instance.Value = ProtocolParser.ReadString(stream);
						instance.hasValue = true;
						continue;
					case 32:
						instance.UpgradeCd = ProtocolParser.ReadUInt32(stream);
						instance.hasUpgradeCd = true;
						continue;
					case 40:
						instance.OperateType = ProtocolParser.ReadUInt32(stream);
						instance.hasOperateType = true;
						continue;
				}
			}
			// Position passes limit when the last field's value overruns the prefix, for example a
			// string longer than the bytes left.
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, MsgCarChange instance)
		{
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Carid);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Equipt);
            // A null Value omits field 3 entirely, so a decoder leaves hasValue false. An empty
            // string still writes key 26 and a zero length byte.
            if (instance.Value != null)
            {
                stream.WriteByte(26);
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Value));
            }
			// UpgradeCd and OperateType follow the string, keeping field numbers in ascending
			// order on the wire.
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.UpgradeCd);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt32(stream, instance.OperateType);
		}

		public static byte[] SerializeToBytes(MsgCarChange instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public const int CaridFieldID = 1;

		uint _Carid;
		public uint Carid
		{
			get { return this._Carid; }
			set { this._Carid = value; }
		}
		public bool hasCarid;

		public const int EquiptFieldID = 2;

		uint _Equipt;
		public uint Equipt
		{
			get { return this._Equipt; }
			set { this._Equipt = value; }
		}
		public bool hasEquipt;

		public const int ValueFieldID = 3;

		string _Value;
		public string Value
		{
			get { return this._Value; }
			set { this._Value = value; }
		}
		public bool hasValue;

		public const int UpgradeCdFieldID = 4;

		uint _UpgradeCd;
		public uint UpgradeCd
		{
			get { return this._UpgradeCd; }
			set { this._UpgradeCd = value; }
		}
		public bool hasUpgradeCd;

		public const int OperateTypeFieldID = 5;

		uint _OperateType;
		public uint OperateType
		{
			get { return this._OperateType; }
			set { this._OperateType = value; }
		}
		public bool hasOperateType;
	}
}
