/*
 * Defines four message classes that convert between objects and the protocol buffers wire format
 * using the SilentOrbit ProtocolParser helpers. Each class has Deserialize overloads that read a
 * whole stream or byte array, DeserializeLengthDelimited overloads that first read a varint byte
 * count, Serialize that writes fields in ascending field order, and SerializeToBytes that wraps
 * Serialize in a MemoryStream. The deserializers match expected single-byte keys directly and send
 * every other key to ProtocolParser.ReadKey. They reject field 0 and skip unrecognized fields. A
 * hasX flag only records that deserialization met that field, and Serialize never reads these
 * flags.
 */
using System;
using System.Text;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	/// <summary>
	/// Message with field numbers 1 to 8: four uint fields, one bool and three strings, each with a
	/// FieldID constant and a has flag.
	/// </summary>
	public class RaceMapStart
	{
		/// <summary>
		/// Field numbers on the wire; a key byte is the field number shifted left three bits plus
		/// the wire type, so TypeFieldID 1 with varint type 0 gives key 8 and ValueFieldID 3 with
		/// length-delimited type 2 gives 26.
		/// </summary>
		public const int TypeFieldID = 1;
		public const int IdFieldID = 2;
		public const int ValueFieldID = 3;
		public const int CaridFieldID = 4;
		public const int QuickgameFieldID = 5;
		public const int PlayernameFieldID = 6;
		public const int FigureurlFieldID = 7;
		public const int GenderFieldID = 8;

		/// <summary>
		/// Set to true by the deserializers when the matching field is read; nothing in this class
		/// clears them, and Serialize ignores them.
		/// </summary>
		public bool hasType;
		public bool hasId;
		public bool hasValue;
		public bool hasCarid;
		public bool hasQuickgame;
		public bool hasPlayername;
		public bool hasFigureurl;
		public bool hasGender;

		public RaceMapStart() {}

		/// <summary>
		/// Reads until the stream ends, so the stream must hold this one message and nothing after
		/// it.
		/// </summary>
		public static RaceMapStart Deserialize(Stream stream)
		{
			RaceMapStart instance = new RaceMapStart();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the message body, and stops at the end of that body
		/// rather than at the end of the stream.
		/// </summary>
		public static RaceMapStart DeserializeLengthDelimited(Stream stream)
		{
			RaceMapStart instance = new RaceMapStart();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Wraps the buffer in a MemoryStream so the whole array is parsed as one message.
		/// </summary>
		public static RaceMapStart Deserialize(byte[] buffer)
		{
			RaceMapStart instance = new RaceMapStart();
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Fills an existing instance: fields absent from the buffer keep their former values and
		/// has flags, so reusing one object can mix data from two messages.
		/// </summary>
		public static RaceMapStart Deserialize(byte[] buffer, RaceMapStart instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static RaceMapStart Deserialize(Stream stream, RaceMapStart instance)
		{
			// Reads one field per pass; end of stream at a key boundary ends the message, because
			// this form carries no length prefix.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// Fast path for the expected keys, each of which fits in one byte, e.g. 50 is
				// field 6 (6<<3 = 48) plus wire type 2. If a field appears twice, the later value
				// overwrites the earlier one.
				switch (keyByte)
				{
					// Varint wire type: ReadUInt32 decodes base-128 groups, low bits first, e.g.
					// bytes 172, 2 give 44 + 2*128 = 300.
					case 8:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					case 16:
						instance.Id = ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
						continue;
					// Length-delimited: ReadString reads a varint byte count, then that many UTF-8
					// bytes.
					case 26:
						instance.Value = ProtocolParser.ReadString(stream);
						instance.hasValue = true;
						continue;
					case 32:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 40:
						instance.Quickgame = ProtocolParser.ReadBool(stream);
						instance.hasQuickgame = true;
						continue;
					case 50:
						instance.Playername = ProtocolParser.ReadString(stream);
						instance.hasPlayername = true;
						continue;
					case 58:
						instance.Figureurl = ProtocolParser.ReadString(stream);
						instance.hasFigureurl = true;
						continue;
					case 64:
						instance.Gender = ProtocolParser.ReadUInt32(stream);
						instance.hasGender = true;
						continue;
				}
				// Any other byte starts a key that ReadKey decodes in full, reading more bytes if
				// the varint continues. Field 0 is never valid in protocol buffers, so it means
				// the stream is corrupt or misaligned.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
				{
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				}
				// Unknown fields are skipped by their wire type, so messages that carry extra
				// fields still parse.
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static RaceMapStart DeserializeLengthDelimited(Stream stream, RaceMapStart instance)
		{
			// The prefix is the body length in bytes; adding Position turns it into an absolute
			// end offset, so the stream must support Position. Example: prefix 5 read when
			// Position is 10 gives limit 15.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Reaching limit exactly is the normal exit. Going beyond it means a field value
				// ran across the boundary.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Running out of data before limit is an error here, unlike in Deserialize, where
				// end of stream ends the message.
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				switch (keyByte)
				{
					case 8:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					case 16:
						instance.Id = ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
						continue;
					case 26:
						instance.Value = ProtocolParser.ReadString(stream);
						instance.hasValue = true;
						continue;
					case 32:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 40:
						instance.Quickgame = ProtocolParser.ReadBool(stream);
						instance.hasQuickgame = true;
						continue;
					case 50:
						instance.Playername = ProtocolParser.ReadString(stream);
						instance.hasPlayername = true;
						continue;
					case 58:
						instance.Figureurl = ProtocolParser.ReadString(stream);
						instance.hasFigureurl = true;
						continue;
					case 64:
						instance.Gender = ProtocolParser.ReadUInt32(stream);
						instance.hasGender = true;
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
				{
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Writes every numeric field, even when it is zero, but leaves out null strings; all keys
		/// are one byte and go out in field order. No length prefix is written, so the output suits
		/// Deserialize rather than DeserializeLengthDelimited.
		/// </summary>
		public static void Serialize(Stream stream, RaceMapStart instance)
		{
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Type);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Id);
			if (instance.Value != null)
			{
				stream.WriteByte(26);
				// WriteBytes writes the UTF-8 byte count as a varint and then the bytes, the form
				// ReadString reads back.
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Value));
			}
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.Carid);
			// The bool goes out as a varint under key 40, which is field 5 shifted left three bits
			// with wire type 0.
			stream.WriteByte(40);
			ProtocolParser.WriteBool(stream, instance.Quickgame);
			if (instance.Playername != null)
			{
				stream.WriteByte(50);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Playername));
			}
			if (instance.Figureurl != null)
			{
				stream.WriteByte(58);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Figureurl));
			}
			stream.WriteByte(64);
			ProtocolParser.WriteUInt32(stream, instance.Gender);
		}

		/// <summary>
		/// Returns a new array holding exactly the bytes Serialize wrote, because ToArray copies
		/// only the written length.
		/// </summary>
		public static byte[] SerializeToBytes(RaceMapStart instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Backing fields start at the type default (0, false or null); Serialize leaves out a null
		/// string field.
		/// </summary>
		private uint _Type = default(uint);
		public uint Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private uint _Id = default(uint);
		public uint Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		private string _Value = default(string);
		public string Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
		private uint _Carid = default(uint);
		public uint Carid
		{
			get { return _Carid; }
			set { _Carid = value; }
		}
		private bool _Quickgame = default(bool);
		public bool Quickgame
		{
			get { return _Quickgame; }
			set { _Quickgame = value; }
		}
		private string _Playername = default(string);
		public string Playername
		{
			get { return _Playername; }
			set { _Playername = value; }
		}
		private string _Figureurl = default(string);
		public string Figureurl
		{
			get { return _Figureurl; }
			set { _Figureurl = value; }
		}
		private uint _Gender = default(uint);
		public uint Gender
		{
			get { return _Gender; }
			set { _Gender = value; }
		}
	}
	
	/// <summary>
	/// Message with nineteen fields: seventeen uint, one string (Operate) and one bool
	/// (QuickStart). Fields 16 to 19 need two-byte keys, which shapes both the deserializers and
	/// Serialize.
	/// </summary>
	public class RaceMapResult
	{
		public const int TimeFieldID = 1;
		public const int Time2FieldID = 2;
		public const int BestFieldID = 3;
		public const int AllbestFieldID = 4;
		public const int TurnFieldID = 5;
		public const int ShowawardFieldID = 6;
		public const int BaseawardFieldID = 7;
		public const int ExtraawardFieldID = 8;
		public const int MoneyFieldID = 9;
		public const int ExpFieldID = 10;
		public const int ResultFieldID = 11;
		public const int OperateFieldID = 12;
		public const int Useno2FieldID = 13;
		public const int MyrankFieldID = 14;
		public const int TypeFieldID = 15;
		/// <summary>
		/// Field numbers 16 and above shift to 128 or more, past the one-byte varint range, so
		/// their keys take two bytes; 16&lt;&lt;3 = 128 is written as 128, 1.
		/// </summary>
		public const int StartFieldID = 16;
		public const int ShiftFieldID = 17;
		public const int RaceidFieldID = 18;
		public const int QuickStartFieldID = 19;

		public bool hasTime;
		public bool hasTime2;
		public bool hasBest;
		public bool hasAllbest;
		public bool hasTurn;
		public bool hasShowaward;
		public bool hasBaseaward;
		public bool hasExtraaward;
		public bool hasMoney;
		public bool hasExp;
		public bool hasResult;
		public bool hasOperate;
		public bool hasUseno2;
		public bool hasMyrank;
		public bool hasType;
		public bool hasStart;
		public bool hasShift;
		public bool hasRaceid;
		public bool hasQuickStart;

		public RaceMapResult() {}

		public static RaceMapResult Deserialize(Stream stream)
		{
			RaceMapResult instance = new RaceMapResult();
			Deserialize(stream, instance);
			return instance;
		}

		public static RaceMapResult DeserializeLengthDelimited(Stream stream)
		{
			RaceMapResult instance = new RaceMapResult();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RaceMapResult Deserialize(byte[] buffer)
		{
			RaceMapResult instance = new RaceMapResult();
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static RaceMapResult Deserialize(byte[] buffer, RaceMapResult instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// Same loop as RaceMapStart.Deserialize, with a second switch for keys that ReadKey
		/// decodes.
		/// </summary>
		public static RaceMapResult Deserialize(Stream stream, RaceMapResult instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// Single-byte keys for fields 1 to 15: case 16 here is field 2 (2<<3), not field
				// 16, and 98 is field 12 with wire type 2 (96 + 2).
				switch (keyByte)
				{
					case 8:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 16:
						instance.Time2 = ProtocolParser.ReadUInt32(stream);
						instance.hasTime2 = true;
						continue;
					case 24:
						instance.Best = ProtocolParser.ReadUInt32(stream);
						instance.hasBest = true;
						continue;
					case 32:
						instance.Allbest = ProtocolParser.ReadUInt32(stream);
						instance.hasAllbest = true;
						continue;
					case 40:
						instance.Turn = ProtocolParser.ReadUInt32(stream);
						instance.hasTurn = true;
						continue;
					case 48:
						instance.Showaward = ProtocolParser.ReadUInt32(stream);
						instance.hasShowaward = true;
						continue;
					case 56:
						instance.Baseaward = ProtocolParser.ReadUInt32(stream);
						instance.hasBaseaward = true;
						continue;
					case 64:
						instance.Extraaward = ProtocolParser.ReadUInt32(stream);
						instance.hasExtraaward = true;
						continue;
					case 72:
						instance.Money = ProtocolParser.ReadUInt32(stream);
						instance.hasMoney = true;
						continue;
					case 80:
						instance.Exp = ProtocolParser.ReadUInt32(stream);
						instance.hasExp = true;
						continue;
					case 88:
						instance.Result = ProtocolParser.ReadUInt32(stream);
						instance.hasResult = true;
						continue;
					case 98:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
					case 104:
						instance.Useno2 = ProtocolParser.ReadUInt32(stream);
						instance.hasUseno2 = true;
						continue;
					case 112:
						instance.Myrank = ProtocolParser.ReadUInt32(stream);
						instance.hasMyrank = true;
						continue;
					case 120:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
				}
				// An unmatched byte may be the first byte of a two-byte key, e.g. 128 followed by
				// 1 for field 16, so ReadKey decodes the whole key and the switch dispatches on
				// the field number.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new IOException("Invalid field id: 0, something went wrong in the stream");
					case 16:
						// Fields 16 to 19 are read only when they arrive as varints.
						if (key.WireType == Wire.Varint)
						{
							instance.Start = ProtocolParser.ReadUInt32(stream);
							instance.hasStart = true;
						}
						break;
					case 17:
						if (key.WireType == Wire.Varint)
						{
							instance.Shift = ProtocolParser.ReadUInt32(stream);
							instance.hasShift = true;
						}
						break;
					case 18:
						if (key.WireType == Wire.Varint)
						{
							instance.Raceid = ProtocolParser.ReadUInt32(stream);
							instance.hasRaceid = true;
						}
						break;
					case 19:
						if (key.WireType == Wire.Varint)
						{
							instance.QuickStart = ProtocolParser.ReadBool(stream);
							instance.hasQuickStart = true;
						}
						break;
					default:
						// Other fields, including higher-numbered ones with multi-byte keys, are
						// skipped by wire type.
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}

		/// <summary>
		/// Same bounded loop as RaceMapStart.DeserializeLengthDelimited, with RaceMapResult's
		/// two-stage field dispatch; a value that ends past limit is caught by the overshoot check
		/// on the next pass.
		/// </summary>
		public static RaceMapResult DeserializeLengthDelimited(Stream stream, RaceMapResult instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				switch (keyByte)
				{
					case 8:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 16:
						instance.Time2 = ProtocolParser.ReadUInt32(stream);
						instance.hasTime2 = true;
						continue;
					case 24:
						instance.Best = ProtocolParser.ReadUInt32(stream);
						instance.hasBest = true;
						continue;
					case 32:
						instance.Allbest = ProtocolParser.ReadUInt32(stream);
						instance.hasAllbest = true;
						continue;
					case 40:
						instance.Turn = ProtocolParser.ReadUInt32(stream);
						instance.hasTurn = true;
						continue;
					case 48:
						instance.Showaward = ProtocolParser.ReadUInt32(stream);
						instance.hasShowaward = true;
						continue;
					case 56:
						instance.Baseaward = ProtocolParser.ReadUInt32(stream);
						instance.hasBaseaward = true;
						continue;
					case 64:
						instance.Extraaward = ProtocolParser.ReadUInt32(stream);
						instance.hasExtraaward = true;
						continue;
					case 72:
						instance.Money = ProtocolParser.ReadUInt32(stream);
						instance.hasMoney = true;
						continue;
					case 80:
						instance.Exp = ProtocolParser.ReadUInt32(stream);
						instance.hasExp = true;
						continue;
					case 88:
						instance.Result = ProtocolParser.ReadUInt32(stream);
						instance.hasResult = true;
						continue;
					case 98:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
					case 104:
						instance.Useno2 = ProtocolParser.ReadUInt32(stream);
						instance.hasUseno2 = true;
						continue;
					case 112:
						instance.Myrank = ProtocolParser.ReadUInt32(stream);
						instance.hasMyrank = true;
						continue;
					case 120:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new IOException("Invalid field id: 0, something went wrong in the stream");
					case 16:
						if (key.WireType == Wire.Varint)
						{
							instance.Start = ProtocolParser.ReadUInt32(stream);
							instance.hasStart = true;
						}
						break;
					case 17:
						if (key.WireType == Wire.Varint)
						{
							instance.Shift = ProtocolParser.ReadUInt32(stream);
							instance.hasShift = true;
						}
						break;
					case 18:
						if (key.WireType == Wire.Varint)
						{
							instance.Raceid = ProtocolParser.ReadUInt32(stream);
							instance.hasRaceid = true;
						}
						break;
					case 19:
						if (key.WireType == Wire.Varint)
						{
							instance.QuickStart = ProtocolParser.ReadBool(stream);
							instance.hasQuickStart = true;
						}
						break;
					default:
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}

		/// <summary>
		/// Writes all nineteen fields in field order and leaves out only a null Operate. Fields 16
		/// to 19 use precomputed two-byte varint keys: 17&lt;&lt;3 = 136 gives 136, 1; 18&lt;&lt;3
		/// = 144 gives 144, 1; 19&lt;&lt;3 = 152 gives 152, 1.
		/// </summary>
		public static void Serialize(Stream stream, RaceMapResult instance)
		{
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Time);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Time2);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Best);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.Allbest);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt32(stream, instance.Turn);
			stream.WriteByte(48);
			ProtocolParser.WriteUInt32(stream, instance.Showaward);
			stream.WriteByte(56);
			ProtocolParser.WriteUInt32(stream, instance.Baseaward);
			stream.WriteByte(64);
			ProtocolParser.WriteUInt32(stream, instance.Extraaward);
			stream.WriteByte(72);
			ProtocolParser.WriteUInt32(stream, instance.Money);
			stream.WriteByte(80);
			ProtocolParser.WriteUInt32(stream, instance.Exp);
			stream.WriteByte(88);
			ProtocolParser.WriteUInt32(stream, instance.Result);
			if (instance.Operate != null)
			{
				stream.WriteByte(98);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Operate));
			}
			stream.WriteByte(104);
			ProtocolParser.WriteUInt32(stream, instance.Useno2);
			stream.WriteByte(112);
			ProtocolParser.WriteUInt32(stream, instance.Myrank);
			stream.WriteByte(120);
			ProtocolParser.WriteUInt32(stream, instance.Type);
			// Key for field 16 as a varint: 128 has the continuation bit set and zero low bits,
			// and the following 1 adds 1*128, giving 128 = 16<<3.
			stream.Write(new byte[] { 128, 1 }, 0, 2);
			ProtocolParser.WriteUInt32(stream, instance.Start);
			stream.Write(new byte[] { 136, 1 }, 0, 2);
			ProtocolParser.WriteUInt32(stream, instance.Shift);
			stream.Write(new byte[] { 144, 1 }, 0, 2);
			ProtocolParser.WriteUInt32(stream, instance.Raceid);
			stream.Write(new byte[] { 152, 1 }, 0, 2);
			ProtocolParser.WriteBool(stream, instance.QuickStart);
		}

		public static byte[] SerializeToBytes(RaceMapResult instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		private uint _Time = default(uint);
		public uint Time
		{
			get { return _Time; }
			set { _Time = value; }
		}
		private uint _Time2 = default(uint);
		public uint Time2
		{
			get { return _Time2; }
			set { _Time2 = value; }
		}
		private uint _Best = default(uint);
		public uint Best
		{
			get { return _Best; }
			set { _Best = value; }
		}
		private uint _Allbest = default(uint);
		public uint Allbest
		{
			get { return _Allbest; }
			set { _Allbest = value; }
		}
		private uint _Turn = default(uint);
		public uint Turn
		{
			get { return _Turn; }
			set { _Turn = value; }
		}
		private uint _Showaward = default(uint);
		public uint Showaward
		{
			get { return _Showaward; }
			set { _Showaward = value; }
		}
		private uint _Baseaward = default(uint);
		public uint Baseaward
		{
			get { return _Baseaward; }
			set { _Baseaward = value; }
		}
		private uint _Extraaward = default(uint);
		public uint Extraaward
		{
			get { return _Extraaward; }
			set { _Extraaward = value; }
		}
		private uint _Money = default(uint);
		public uint Money
		{
			get { return _Money; }
			set { _Money = value; }
		}
		private uint _Exp = default(uint);
		public uint Exp
		{
			get { return _Exp; }
			set { _Exp = value; }
		}
		private uint _Result = default(uint);
		public uint Result
		{
			get { return _Result; }
			set { _Result = value; }
		}
		private string _Operate = default(string);
		public string Operate
		{
			get { return _Operate; }
			set { _Operate = value; }
		}
		private uint _Useno2 = default(uint);
		public uint Useno2
		{
			get { return _Useno2; }
			set { _Useno2 = value; }
		}
		private uint _Myrank = default(uint);
		public uint Myrank
		{
			get { return _Myrank; }
			set { _Myrank = value; }
		}
		private uint _Type = default(uint);
		public uint Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private uint _Start = default(uint);
		public uint Start
		{
			get { return _Start; }
			set { _Start = value; }
		}
		private uint _Shift = default(uint);
		public uint Shift
		{
			get { return _Shift; }
			set { _Shift = value; }
		}
		private uint _Raceid = default(uint);
		public uint Raceid
		{
			get { return _Raceid; }
			set { _Raceid = value; }
		}
		/// <summary>
		/// Sent and read as a varint with WriteBool and ReadBool, like Quickgame in RaceMapStart.
		/// </summary>
		private bool _QuickStart = default(bool);
		public bool QuickStart
		{
			get { return _QuickStart; }
			set { _QuickStart = value; }
		}
	}
	
	/// <summary>
	/// Message holding one byte array as field 1; the bytes are stored and sent as they are, with
	/// no decoding in this class.
	/// </summary>
	public class RaceResEncode
	{
		public const int ValueFieldID = 1;

		public bool hasValue;

		public RaceResEncode() {}

		public static RaceResEncode Deserialize(Stream stream)
		{
			RaceResEncode instance = new RaceResEncode();
			Deserialize(stream, instance);
			return instance;
		}

		public static RaceResEncode DeserializeLengthDelimited(Stream stream)
		{
			RaceResEncode instance = new RaceResEncode();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RaceResEncode Deserialize(byte[] buffer)
		{
			RaceResEncode instance = new RaceResEncode();
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static RaceResEncode Deserialize(byte[] buffer, RaceResEncode instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static RaceResEncode Deserialize(Stream stream, RaceResEncode instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				// 10 is field 1 with wire type 2; ReadBytes reads a varint length and returns that
				// many bytes.
				if (keyByte == 10)
				{
					instance.Value = ProtocolParser.ReadBytes(stream);
					instance.hasValue = true;
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
				{
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Bounded form; an empty body (prefix 0) returns at once and leaves Value and hasValue as
		/// they were.
		/// </summary>
		public static RaceResEncode DeserializeLengthDelimited(Stream stream, RaceResEncode instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				if (keyByte == 10)
				{
					instance.Value = ProtocolParser.ReadBytes(stream);
					instance.hasValue = true;
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
				{
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// A null Value writes nothing, giving an empty message. An empty array still writes key 10
		/// and length 0.
		/// </summary>
		public static void Serialize(Stream stream, RaceResEncode instance)
		{
			if (instance.Value != null)
			{
				stream.WriteByte(10);
				ProtocolParser.WriteBytes(stream, instance.Value);
			}
		}

		public static byte[] SerializeToBytes(RaceResEncode instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Holds the array reference as assigned or read; the setter stores the reference without
		/// copying it.
		/// </summary>
		private byte[] _Value = default(byte[]);
		public byte[] Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
	}
	
	/// <summary>
	/// Message with a single uint field 1, whose key byte is 8.
	/// </summary>
	public class CurrentMap
	{
		public const int IdFieldID = 1;

		public bool hasId;

		public CurrentMap() {}

		public static CurrentMap Deserialize(Stream stream)
		{
			CurrentMap instance = new CurrentMap();
			Deserialize(stream, instance);
			return instance;
		}

		public static CurrentMap DeserializeLengthDelimited(Stream stream)
		{
			CurrentMap instance = new CurrentMap();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CurrentMap Deserialize(byte[] buffer)
		{
			CurrentMap instance = new CurrentMap();
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		public static CurrentMap Deserialize(byte[] buffer, CurrentMap instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
			{
				Deserialize(ms, instance);
			}
			return instance;
		}

		/// <summary>
		/// An empty stream gives Id 0 with hasId false, which lets callers tell a missing id from
		/// an explicit zero.
		/// </summary>
		public static CurrentMap Deserialize(Stream stream, CurrentMap instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				if (keyByte == 8)
				{
					instance.Id = ProtocolParser.ReadUInt32(stream);
					instance.hasId = true;
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
				{
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static CurrentMap DeserializeLengthDelimited(Stream stream, CurrentMap instance)
		{
			// Body length prefix; for Id 300 the body is key 8 plus varint bytes 172, 2, so the
			// prefix is 3.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
					{
						break;
					}
					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					throw new EndOfStreamException();
				}
				if (keyByte == 8)
				{
					instance.Id = ProtocolParser.ReadUInt32(stream);
					instance.hasId = true;
					continue;
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
				{
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		/// <summary>
		/// Always writes the id, even when it is 0, so a default instance serializes to the two
		/// bytes 8, 0.
		/// </summary>
		public static void Serialize(Stream stream, CurrentMap instance)
		{
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Id);
		}

		public static byte[] SerializeToBytes(CurrentMap instance)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// Defaults to 0; hasId stays false until a deserializer reads field 1.
		/// </summary>
		private uint _Id = default(uint);
		public uint Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
	}
}
