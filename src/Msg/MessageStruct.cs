/*
 * Converts a set of small message classes to and from the Protocol Buffers wire format, using
 * ProtocolParser to read and write varints, strings and keys and to skip values. Each class pairs
 * public properties with has-flags that its readers set whenever they meet a field. Each class
 * also has field-number constants matching the key bytes it reads and writes. Every class has two
 * stream readers: one consumes the stream to its end, the other first reads a varint byte count
 * and stops exactly there, which is how DisCountData embeds its items. The byte-array and
 * fresh-instance overloads all funnel into those two readers, and SerializeToBytes wraps Serialize
 * in a MemoryStream.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Msg
{
	/// <summary>
	/// Holds a repeated list of DiscountItem messages under field 1. On the wire each element gets
	/// its own tag 10 and length-prefixed body, so an empty list produces zero bytes.
	/// </summary>
	public class DisCountData
	{
		/// <summary>
		/// Stays null on a new instance until a Deserialize overload creates it; Serialize treats
		/// null the same as an empty list.
		/// </summary>
		public List<DiscountItem> Items { get; set; }
		/// <summary>
		/// Default constructor
		/// </summary>
		public DisCountData()
		{
		}
		/// <summary>
		/// Reads fields until the stream ends, so the stream must hold exactly one message and
		/// nothing after it.
		/// </summary>
		public static DisCountData Deserialize(System.IO.Stream stream)
		{
			var instance = new DisCountData();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count before the fields, as written for nested or framed messages;
		/// the instance overload below checks that bound.
		/// </summary>
		public static DisCountData DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new DisCountData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// The whole array is taken as one unframed message; an empty array yields an instance with
		/// an empty Items list and hasItems false.
		/// </summary>
		public static DisCountData Deserialize(byte[] buffer)
		{
			var instance = new DisCountData();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Merges into the given instance rather than replacing it: items read are appended to any
		/// already in Items.
		/// </summary>
		public static DisCountData Deserialize(byte[] buffer, DisCountData instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DisCountData Deserialize(System.IO.Stream stream, DisCountData instance)
		{
			// The list is created only if missing, so a reused instance keeps its earlier items
			// and new ones are appended after them.
			if(instance.Items == null)
				instance.Items = new List<DiscountItem>();
			while (true)
			{
				// ReadByte returns -1 only at end of stream, which is the normal finish for an
				// unframed message rather than an error.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// A key byte holds (field number << 3) | wire type, so 10 is field 1 with wire
				// type 2 (length-delimited). Keys for field numbers up to 15 fit in one byte, so a
				// single-byte match covers every known field here.
				switch (keyByte)
				{
					case 10:
                        // The element's own length prefix is read inside
                        // DiscountItem.DeserializeLengthDelimited, which pairs with the prefix
                        // Serialize writes after each tag 10.
                        instance.Items.Add(DiscountItem.DeserializeLengthDelimited(stream));
                        instance.hasItems = true;
                        continue;
					default:
                        // Any other byte starts a key that ReadKey completes, reading further
                        // varint bytes for field numbers above 15. SkipKey then passes over the
                        // value by its wire type, so fields this class does not handle are
                        // tolerated. Field 1 sent with another wire type, such as byte 8, also
                        // lands here and is skipped rather than added to Items.
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static DisCountData DeserializeLengthDelimited(System.IO.Stream stream, DisCountData instance)
		{
			if(instance.Items == null)
				instance.Items = new List<DiscountItem>();
			// The prefix is a byte count, and adding the position reached after reading it gives
			// the absolute end. Example: prefix byte 05 read at position 10 leaves Position at 11,
			// so limit is 16. The stream must be able to report Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on limit ends the message. Overshooting means a value ran past
				// the declared length, and that is reported rather than accepted.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;

					throw new InvalidOperationException("Read past max limit");
				}
				// Unlike the unframed reader, end of stream here is an error, because the length
				// prefix promised more bytes.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
                        instance.Items.Add(DiscountItem.DeserializeLengthDelimited(stream));
                        instance.hasItems = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, DisCountData instance)
		{
			// Null and empty lists both write nothing, and a reader of that output sees hasItems
			// false.
			if(instance.Items != null)
			{
				foreach(var element in instance.Items)
				{
					// Each element is written as tag 10 plus its own length prefix. A list of
					// three items therefore produces three separate tag-length-body groups.
					stream.WriteByte(10);
					// The element is serialized into a scratch MemoryStream first because its byte
					// length must be written before its body. Example: a 3-byte body is emitted as
					// 0A 03 followed by those 3 bytes.
					using(var ms = new MemoryStream())
					{
						DiscountItem.Serialize(ms, element);
						var _data_ = ms.ToArray();
						ProtocolParser.WriteUInt32(stream, (uint)_data_.Length);
						stream.Write(_data_, 0, _data_.Length);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the unframed encoding with no outer length prefix, matching what
		/// Deserialize(byte[]) expects.
		/// </summary>
		public static byte[] SerializeToBytes(DisCountData instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        /// <summary>
        /// Set by both readers once at least one element is read, and never cleared by them.
        /// Serialize ignores it and goes by Items alone.
        /// </summary>
        public bool hasItems;

        /// <summary>
        /// The key byte 10 used in the readers and in Serialize is built from this number as 1
        /// &lt;&lt; 3 | 2.
        /// </summary>
        public const int ItemsFieldID = 1;
	}
	
	/// <summary>
	/// Single unsigned field State under field 1, sent as a varint with key byte 8.
	/// </summary>
	public class PreventIndulge
	{
		public UInt32 State { get; set; }
		/// <summary>
		/// Default constructor
		/// </summary>
		public PreventIndulge()
		{
		}
		public static PreventIndulge Deserialize(System.IO.Stream stream)
		{
			var instance = new PreventIndulge();
			Deserialize(stream, instance);
			return instance;
		}

		public static PreventIndulge DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new PreventIndulge();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PreventIndulge Deserialize(byte[] buffer)
		{
			var instance = new PreventIndulge();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PreventIndulge Deserialize(byte[] buffer, PreventIndulge instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static PreventIndulge Deserialize(System.IO.Stream stream, PreventIndulge instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// Only key byte 8 (field 1, varint) fills State; field 1 arriving with any other
				// wire type goes to the default branch and is skipped. If field 1 appears twice,
				// the later value wins.
				switch (keyByte)
				{
					case 8:
                        instance.State = ProtocolParser.ReadUInt32(stream);
                        instance.hasState = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static PreventIndulge DeserializeLengthDelimited(System.IO.Stream stream, PreventIndulge instance)
		{
			// Bounded the same way as DisCountData. A prefix of 0 makes limit equal the current
			// position, so the method returns at once with hasState unchanged.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;

					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
                        instance.State = ProtocolParser.ReadUInt32(stream);
                        instance.hasState = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, PreventIndulge instance)
		{
			// State is written even when hasState is false. A default instance therefore encodes
			// as 08 00 rather than zero bytes, and a reader of it reports hasState true.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.State);
		}
		
		public static byte[] SerializeToBytes(PreventIndulge instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        /// <summary>
        /// Set when field 1 is read, never cleared by the readers, so a reused instance keeps it
        /// from an earlier read.
        /// </summary>
        public bool hasState;

        public const int StateFieldID = 1;
	}
	
	/// <summary>
	/// Four unsigned varint fields numbered 1 to 4, read and written with key bytes 8, 16, 24 and
	/// 32.
	/// </summary>
	public class CarUpCD
	{
		public UInt32 Carid { get; set; }
		public UInt32 Cd { get; set; }
		public UInt32 Type { get; set; }
		public UInt32 IsUp { get; set; }
		/// <summary>
		/// Default constructor
		/// </summary>
		public CarUpCD()
		{
		}
		public static CarUpCD Deserialize(System.IO.Stream stream)
		{
			var instance = new CarUpCD();
			Deserialize(stream, instance);
			return instance;
		}

		public static CarUpCD DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new CarUpCD();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CarUpCD Deserialize(byte[] buffer)
		{
			var instance = new CarUpCD();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CarUpCD Deserialize(byte[] buffer, CarUpCD instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CarUpCD Deserialize(System.IO.Stream stream, CarUpCD instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// Fields may arrive in any order, and each key byte selects one property. Example:
				// the bytes 10 05 08 07 set Cd to 5 and Carid to 7, and Type, IsUp and their flags
				// are left as they were.
				switch (keyByte)
				{
					case 8:
                        instance.Carid = ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
					case 16:
                        instance.Cd = ProtocolParser.ReadUInt32(stream);
                        instance.hasCd = true;
                        continue;
					case 24:
                        instance.Type = ProtocolParser.ReadUInt32(stream);
                        instance.hasType = true;
                        continue;
					case 32:
                        instance.IsUp = ProtocolParser.ReadUInt32(stream);
                        instance.hasIsUp = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static CarUpCD DeserializeLengthDelimited(System.IO.Stream stream, CarUpCD instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// The check runs only between fields. A value that straddles the limit is
				// therefore read in full first and then reported as InvalidOperationException, not
				// as a truncated value.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;

					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
                        instance.Carid = ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
					case 16:
                        instance.Cd = ProtocolParser.ReadUInt32(stream);
                        instance.hasCd = true;
                        continue;
					case 24:
                        instance.Type = ProtocolParser.ReadUInt32(stream);
                        instance.hasType = true;
                        continue;
					case 32:
                        instance.IsUp = ProtocolParser.ReadUInt32(stream);
                        instance.hasIsUp = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, CarUpCD instance)
		{
			// All four fields are written in field order regardless of the has flags. Example:
			// Carid 1, Cd 2, Type 3, IsUp 0 encodes as 08 01 10 02 18 03 20 00, eight bytes.
			// Values of 128 or more take extra varint bytes, so 300 becomes AC 02.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Carid);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Cd);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Type);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.IsUp);
		}
		
		public static byte[] SerializeToBytes(CarUpCD instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        /// <summary>
        /// Each flag is set independently, so a sender that omits a field leaves that flag false on
        /// a fresh instance.
        /// </summary>
        public bool hasCarid;
        public bool hasCd;
        public bool hasType;
        public bool hasIsUp;

        /// <summary>
        /// Field numbers for callers. The switch cases and Serialize use the literal key bytes 8,
        /// 16, 24 and 32 rather than these constants, so editing a constant does not change the
        /// wire format.
        /// </summary>
        public const int CaridFieldID = 1;
        public const int CdFieldID = 2;
        public const int TypeFieldID = 3;
        public const int IsUpFieldID = 4;
	}
	
	/// <summary>
	/// Single unsigned field Val under field 1, sent as a varint with key byte 8.
	/// </summary>
	public class CurEventReward
	{
		public UInt32 Val { get; set; }
		/// <summary>
		/// Default constructor
		/// </summary>
		public CurEventReward()
		{
		}
		public static CurEventReward Deserialize(System.IO.Stream stream)
		{
			var instance = new CurEventReward();
			Deserialize(stream, instance);
			return instance;
		}

		public static CurEventReward DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new CurEventReward();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CurEventReward Deserialize(byte[] buffer)
		{
			var instance = new CurEventReward();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CurEventReward Deserialize(byte[] buffer, CurEventReward instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// An empty stream leaves Val at 0 with hasVal false, while the bytes 08 00 give Val 0 with
		/// hasVal true. The flag is the only way to tell a sent zero from an absent field.
		/// </summary>
		public static CurEventReward Deserialize(System.IO.Stream stream, CurEventReward instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
                        instance.Val = ProtocolParser.ReadUInt32(stream);
                        instance.hasVal = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static CurEventReward DeserializeLengthDelimited(System.IO.Stream stream, CurEventReward instance)
		{
			// The prefix is read as an unsigned varint and widened to long before the position is
			// added to it.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;

					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
                        instance.Val = ProtocolParser.ReadUInt32(stream);
                        instance.hasVal = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, CurEventReward instance)
		{
			// Unconditional write: Val 0 still costs two bytes, 08 00.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Val);
		}
		
		public static byte[] SerializeToBytes(CurEventReward instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        public bool hasVal;

        public const int ValFieldID = 1;
	}
	
	/// <summary>
	/// Single unsigned field Num under field 1, sent as a varint. The layout is the same as
	/// CurEventReward and PreventIndulge, so their encodings are byte-for-byte interchangeable.
	/// </summary>
	public class InviteFriend
	{
		public UInt32 Num { get; set; }
		/// <summary>
		/// Default constructor
		/// </summary>
		public InviteFriend()
		{
		}
		public static InviteFriend Deserialize(System.IO.Stream stream)
		{
			var instance = new InviteFriend();
			Deserialize(stream, instance);
			return instance;
		}

		public static InviteFriend DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new InviteFriend();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static InviteFriend Deserialize(byte[] buffer)
		{
			var instance = new InviteFriend();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static InviteFriend Deserialize(byte[] buffer, InviteFriend instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static InviteFriend Deserialize(System.IO.Stream stream, InviteFriend instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
                        instance.Num = ProtocolParser.ReadUInt32(stream);
                        instance.hasNum = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static InviteFriend DeserializeLengthDelimited(System.IO.Stream stream, InviteFriend instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;

					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// This is reached when the stream ends before the declared length. Example: prefix
				// 03 followed by only 08 01 stops one byte short of limit, and the next ReadByte
				// returns -1.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
                        instance.Num = ProtocolParser.ReadUInt32(stream);
                        instance.hasNum = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, InviteFriend instance)
		{
			// Num is written as a varint; for example 200 encodes as 08 C8 01.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Num);
		}
		
		public static byte[] SerializeToBytes(InviteFriend instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        public bool hasNum;

        public const int NumFieldID = 1;
	}
	
	/// <summary>
	/// Two unsigned varint fields, 1 and 3, around a string in field 2 that uses key byte 18 (field
	/// 2, wire type 2).
	/// </summary>
	public class RMBPay
	{
		public UInt32 Itemid { get; set; }
		public string Itemmeta { get; set; }
		public UInt32 Itemtype { get; set; }
		/// <summary>
		/// Default constructor
		/// </summary>
		public RMBPay()
		{
		}
		public static RMBPay Deserialize(System.IO.Stream stream)
		{
			var instance = new RMBPay();
			Deserialize(stream, instance);
			return instance;
		}

		public static RMBPay DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new RMBPay();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static RMBPay Deserialize(byte[] buffer)
		{
			var instance = new RMBPay();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RMBPay Deserialize(byte[] buffer, RMBPay instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static RMBPay Deserialize(System.IO.Stream stream, RMBPay instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
                        instance.Itemid = ProtocolParser.ReadUInt32(stream);
                        instance.hasItemid = true;
                        continue;
					case 18:
                        // ReadString consumes the string's own length prefix and bytes, so the
                        // next key byte follows directly.
                        instance.Itemmeta = ProtocolParser.ReadString(stream);
                        instance.hasItemmeta = true;
                        continue;
					case 24:
                        instance.Itemtype = ProtocolParser.ReadUInt32(stream);
                        instance.hasItemtype = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static RMBPay DeserializeLengthDelimited(System.IO.Stream stream, RMBPay instance)
		{
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;

					throw new InvalidOperationException("Read past max limit");
				}
				// A stream that ends inside the declared length is an error here, not a normal
				// finish.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
                        instance.Itemid = ProtocolParser.ReadUInt32(stream);
                        instance.hasItemid = true;
                        continue;
					case 18:
                        instance.Itemmeta = ProtocolParser.ReadString(stream);
                        instance.hasItemmeta = true;
                        continue;
					case 24:
                        instance.Itemtype = ProtocolParser.ReadUInt32(stream);
                        instance.hasItemtype = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, RMBPay instance)
		{
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Itemid);
			// Only the string is optional on write: a null Itemmeta emits nothing for field 2.
			// Example: Itemid 5, Itemmeta "ab", Itemtype 1 encodes as 08 05 12 02 61 62 18 01.
			if (instance.Itemmeta != null)
			{
				stream.WriteByte(18);
				// WriteBytes prefixes the body with its length. That length counts UTF-8 bytes,
				// not characters, so non-ASCII text takes more than one byte per character.
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Itemmeta));
			}
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Itemtype);
		}
		
		public static byte[] SerializeToBytes(RMBPay instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        /// <summary>
        /// The readers set these flags, and Serialize ignores them: Itemid and Itemtype are always
        /// written, and Itemmeta is written whenever it is non-null.
        /// </summary>
        public bool hasItemid;
        public bool hasItemmeta;
        public bool hasItemtype;

        public const int ItemidFieldID = 1;
        public const int ItemmetaFieldID = 2;
        public const int ItemtypeFieldID = 3;
	}
	
	/// <summary>
	/// Two unsigned varint fields: Tier under key byte 8 and Slot under key byte 16.
	/// </summary>
	public class TierData
	{
		public UInt32 Tier { get; set; }
		public UInt32 Slot { get; set; }
		/// <summary>
		/// Default constructor
		/// </summary>
		public TierData()
		{
		}
		public static TierData Deserialize(System.IO.Stream stream)
		{
			var instance = new TierData();
			Deserialize(stream, instance);
			return instance;
		}

		public static TierData DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new TierData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static TierData Deserialize(byte[] buffer)
		{
			var instance = new TierData();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static TierData Deserialize(byte[] buffer, TierData instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static TierData Deserialize(System.IO.Stream stream, TierData instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// A field that arrives twice overwrites the earlier value, so with the bytes 08 01
				// 08 02 Tier ends as 2.
				switch (keyByte)
				{
					case 8:
                        instance.Tier = ProtocolParser.ReadUInt32(stream);
                        instance.hasTier = true;
                        continue;
					case 16:
                        instance.Slot = ProtocolParser.ReadUInt32(stream);
                        instance.hasSlot = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static TierData DeserializeLengthDelimited(System.IO.Stream stream, TierData instance)
		{
			// A prefix of 0 makes limit equal the current position, so the loop exits at once and
			// the instance is returned unchanged.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;

					throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
                        instance.Tier = ProtocolParser.ReadUInt32(stream);
                        instance.hasTier = true;
                        continue;
					case 16:
                        instance.Slot = ProtocolParser.ReadUInt32(stream);
                        instance.hasSlot = true;
                        continue;
					default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					    if (key.Field == 0)
						    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, TierData instance)
		{
			// Tier and Slot are written unconditionally, so a default instance encodes as 08 00 10
			// 00.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Tier);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Slot);
		}
		
		public static byte[] SerializeToBytes(TierData instance)
		{
			using(var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

        /// <summary>
        /// Only the readers set these flags; Serialize does not consult them.
        /// </summary>
        public bool hasTier;
        public bool hasSlot;

        /// <summary>
        /// Like the other field-number constants, these are not read by the switch cases or by
        /// Serialize, which use the literal key bytes 8 and 16.
        /// </summary>
        public const int TierFieldID = 1;
        public const int SlotFieldID = 2;
	}
	
}
