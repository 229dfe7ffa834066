/*
 * Defines protocol-buffer message classes for friend lists, bulk friend ids, mail items and an
 * unread-mail count, each with matching binary readers and writers built on the SilentOrbit
 * ProtocolParser helpers. Every class follows the same flow: the public Deserialize overloads wrap
 * a byte array in a MemoryStream or create a fresh instance, then hand off to a stream reader that
 * loops over key bytes, fills properties and sets the matching has-flag. The length-delimited
 * readers first read a varint size and stop at that byte offset, which is how nested MsgFriend
 * items are read from inside the two list messages. The writers emit the same key bytes the
 * readers check for, so a serialized object read back with Deserialize fills the same fields.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Text;
namespace Msg
{
	/// <summary>
	/// Holds a repeated field 1 of nested MsgFriend messages, each stored on the wire as key byte
	/// 10 followed by a length prefix and the friend's bytes.
	/// </summary>
	public class RecomFrd {
    /// <summary>
    /// Left null by the constructor; both stream readers create an empty list before reading, so a
    /// decoded instance never has a null list, even for an empty payload.
    /// </summary>
    public List<Msg.MsgFriend> Friend { get; set; }

		public const int FriendFieldID = 1;
		/// <summary>
		/// Set to true once at least one friend element has been read; Serialize does not look at
		/// it and writes whatever the list contains.
		/// </summary>
		public bool hasFriend;

		public RecomFrd()
		{
		}

		/// <summary>
		/// Reads until the stream reports end, so the whole remaining stream is treated as one
		/// message; use the length-delimited form when more data follows.
		/// </summary>
		public static Msg.RecomFrd Deserialize(System.IO.Stream stream)
		{
			Msg.RecomFrd instance = new Msg.RecomFrd();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Expects a varint byte count in front of the message and consumes exactly that many
		/// bytes, leaving the stream positioned at whatever comes next.
		/// </summary>
		public static Msg.RecomFrd DeserializeLengthDelimited(System.IO.Stream stream)
		{
			Msg.RecomFrd instance = new Msg.RecomFrd();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Msg.RecomFrd Deserialize(byte[] buffer)
		{
			Msg.RecomFrd instance = new Msg.RecomFrd();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Decodes into an existing instance rather than a new one, so friends already in its list
		/// are kept and decoded ones are appended after them.
		/// </summary>
		public static Msg.RecomFrd Deserialize(byte[] buffer, Msg.RecomFrd instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Msg.RecomFrd Deserialize(System.IO.Stream stream, Msg.RecomFrd instance)
		{
			// Only creates the list when missing, which is what lets repeated calls on one
			// instance accumulate elements.
			if(instance.Friend == null)
				instance.Friend = new List<Msg.MsgFriend>();
			while (true)
			{
				// ReadByte returns -1 at end of stream, which is the only normal way this loop
				// ends.
				int key = stream.ReadByte();
				if (key == -1)
					break;
				// Byte 10 is (field 1 << 3) | wire type 2, i.e. field 1 length-delimited, handled
				// here without the general key parser.
				if (key == 10) {
					
					// Each element carries its own length prefix, so MsgFriend reads exactly its
					// bytes and returns with the stream at the next key.
					instance.Friend.Add(Msg.MsgFriend.DeserializeLengthDelimited(stream));
					instance.hasFriend = true;
					continue;
				}
				// Any other byte is passed to ReadKey as the first byte of a possibly multi-byte
				// key, giving the field number and wire type.
				Key k = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (k.Field)
				{
					// Field numbers start at 1, so a decoded field 0 means the bytes are not a
					// valid message at this point and reading stops with an exception.
					case 0:
						throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				}
				// Unrecognised fields are skipped according to their wire type, so data with extra
				// fields still decodes into the known ones.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
			}
			
			return instance;
		}

		public static Msg.RecomFrd DeserializeLengthDelimited(System.IO.Stream stream, Msg.RecomFrd instance)
		{
			if(instance.Friend == null)
				instance.Friend = new List<Msg.MsgFriend>();
			// The prefix is the payload size in bytes; it is widened to long so adding the stream
			// position below cannot overflow.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// Turns the size into an absolute end offset: a prefix of 5 read from position 0
			// leaves the stream at 1, giving limit 6. The stream must support Position.
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				// Unlike the unbounded reader, hitting end of stream here means the data is
				// shorter than its prefix promised, so it is treated as an error.
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				if (key == 10) {
					
					instance.Friend.Add(Msg.MsgFriend.DeserializeLengthDelimited(stream));
					instance.hasFriend = true;
					continue;
				}
				Key k = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (k.Field)
				{
					case 0:
						throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
			}
			// A field whose bytes cross the end offset leaves Position past limit; this check
			// turns that into an exception instead of returning a partly read message.
			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, Msg.RecomFrd instance)
		{
			// A null list writes nothing at all, and an empty list writes the same zero bytes, so
			// both read back as an empty list.
			if(instance.Friend != null)
				foreach(var elem in instance.Friend)
				{
					stream.WriteByte((byte)10);
					// The friend is first written to a scratch stream because its length must be
					// written before its bytes.
					using (var ms = new MemoryStream()) {
						Msg.MsgFriend.Serialize(ms, elem);
						var length = (uint)ms.Length;
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						// GetBuffer returns the MemoryStream's internal array, which can be larger
						// than the data, so only the first length bytes are copied out.
						var buffer = ms.GetBuffer();
						stream.Write(buffer, 0, (int)length);
					}
				}
			
		}

		/// <summary>
		/// ToArray copies just the written bytes, giving an array sized exactly to the message.
		/// </summary>
		public static byte[] SerializeToBytes(Msg.RecomFrd instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}

	/// <summary>
	/// Same wire layout as RecomFrd, a repeated field 1 of MsgFriend under key byte 10, so bytes
	/// written by one class decode into the other.
	/// </summary>
	public class FriendMsg {
    public List<Msg.MsgFriend> Friend { get; set; }

		public const int FriendFieldID = 1;
		public bool hasFriend;

		public FriendMsg()
		{
		}

		public static Msg.FriendMsg Deserialize(System.IO.Stream stream)
		{
			Msg.FriendMsg instance = new Msg.FriendMsg();
			Deserialize(stream, instance);
			return instance;
		}

		public static Msg.FriendMsg DeserializeLengthDelimited(System.IO.Stream stream)
		{
			Msg.FriendMsg instance = new Msg.FriendMsg();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Msg.FriendMsg Deserialize(byte[] buffer)
		{
			Msg.FriendMsg instance = new Msg.FriendMsg();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Msg.FriendMsg Deserialize(byte[] buffer, Msg.FriendMsg instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Appends to instance.Friend and keeps reading until the stream ends; unknown fields are
		/// skipped and field 0 throws.
		/// </summary>
		public static Msg.FriendMsg Deserialize(System.IO.Stream stream, Msg.FriendMsg instance)
		{
			if(instance.Friend == null)
				instance.Friend = new List<Msg.MsgFriend>();
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
					break;
				if (key == 10) {
					
					instance.Friend.Add(Msg.MsgFriend.DeserializeLengthDelimited(stream));
					instance.hasFriend = true;
					continue;
				}
				Key k = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (k.Field)
				{
					case 0:
						throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
			}
			
			return instance;
		}

		/// <summary>
		/// Bounded by the varint length prefix; finishing past the computed end offset throws
		/// InvalidOperationException.
		/// </summary>
		public static Msg.FriendMsg DeserializeLengthDelimited(System.IO.Stream stream, Msg.FriendMsg instance)
		{
			if(instance.Friend == null)
				instance.Friend = new List<Msg.MsgFriend>();
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				if (key == 10) {
					
					instance.Friend.Add(Msg.MsgFriend.DeserializeLengthDelimited(stream));
					instance.hasFriend = true;
					continue;
				}
				Key k = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (k.Field)
				{
					case 0:
						throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
			}
			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// Writes one key 10, length and MsgFriend payload per element, in list order.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, Msg.FriendMsg instance)
		{
			if(instance.Friend != null)
				foreach(var elem in instance.Friend)
				{
					stream.WriteByte((byte)10);
					using (var ms = new MemoryStream()) {
						Msg.MsgFriend.Serialize(ms, elem);
						var length = (uint)ms.Length;
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						var buffer = ms.GetBuffer();
						stream.Write(buffer, 0, (int)length);
					}
				}
			
		}

		public static byte[] SerializeToBytes(Msg.FriendMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
	/// <summary>
	/// Carries a repeated field 1 of unsigned integers, each written and read as a separate key 8
	/// plus varint value.
	/// </summary>
	public class AddAllFrd {
    public List<uint> Friendid { get; set; }

		public const int FriendidFieldID = 1;
		public bool hasFriendid;

		public AddAllFrd()
		{
		}

		public static Msg.AddAllFrd Deserialize(System.IO.Stream stream)
		{
			Msg.AddAllFrd instance = new Msg.AddAllFrd();
			Deserialize(stream, instance);
			return instance;
		}

		public static Msg.AddAllFrd DeserializeLengthDelimited(System.IO.Stream stream)
		{
			Msg.AddAllFrd instance = new Msg.AddAllFrd();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Msg.AddAllFrd Deserialize(byte[] buffer)
		{
			Msg.AddAllFrd instance = new Msg.AddAllFrd();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Msg.AddAllFrd Deserialize(byte[] buffer, Msg.AddAllFrd instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Msg.AddAllFrd Deserialize(System.IO.Stream stream, Msg.AddAllFrd instance)
		{
			// Ensures the list exists so values read below are appended, including onto values
			// already present in a reused instance.
			if(instance.Friendid == null)
				instance.Friendid = new List<uint>();
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
					break;
				// Byte 8 is field 1 with varint wire type. A packed encoding of field 1 would
				// arrive as byte 10, reach ReadKey and be skipped, so only one-key-per-value data
				// fills the list.
				if (key == 8) {
					
					// ReadUInt32 consumes a varint of one to five bytes; duplicates are kept, so
					// the list preserves every value in stream order.
					instance.Friendid.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
					instance.hasFriendid = true;
					continue;
				}
				Key k = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (k.Field)
				{
					case 0:
						throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
			}
			
			return instance;
		}

		public static Msg.AddAllFrd DeserializeLengthDelimited(System.IO.Stream stream, Msg.AddAllFrd instance)
		{
			if(instance.Friendid == null)
				instance.Friendid = new List<uint>();
			// Same bounded scheme as the other length-delimited readers: prefix size plus current
			// position gives the end offset.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				if (key == 8) {
					
					instance.Friendid.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
					instance.hasFriendid = true;
					continue;
				}
				Key k = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (k.Field)
				{
					case 0:
						throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
			}
			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, Msg.AddAllFrd instance)
		{
			if(instance.Friendid != null)
				foreach(var elem in instance.Friendid)
				{
					// Every id gets its own key byte, so three ids produce three key 8 entries
					// rather than one length-prefixed block.
					stream.WriteByte((byte)8);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)elem);
				}
			
		}

		public static byte[] SerializeToBytes(Msg.AddAllFrd instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}

	/// <summary>
	/// Mail record with nineteen fields: numbers 1 to 18 are ids, counts, timestamps and text, and
	/// 19 is a boolean. Fields 1 to 15 use one-byte keys, fields 16 to 19 two-byte keys.
	/// </summary>
	public class Mail {
    public uint Id { get; set; }
    public uint Type { get; set; }
    public uint State { get; set; }
    public uint Timestamp { get; set; }
    public string Sname { get; set; }
    public uint Scid { get; set; }
    public uint Rcid { get; set; }
    public string Title { get; set; }
    public string Theme { get; set; }
    public string Content { get; set; }
    public uint Goods1Id { get; set; }
    public uint Goods1Num { get; set; }
    public uint Goods2Id { get; set; }
    public uint Goods2Num { get; set; }
    public uint Goods3Id { get; set; }
    public uint Goods3Num { get; set; }
    public uint Goods4Id { get; set; }
    public uint Goods4Num { get; set; }
    public bool IsGoodsExist { get; set; }

		public const int IdFieldID = 1;
		public const int TypeFieldID = 2;
		public const int StateFieldID = 3;
		public const int TimestampFieldID = 4;
		public const int SnameFieldID = 5;
		public const int ScidFieldID = 6;
		public const int RcidFieldID = 7;
		public const int TitleFieldID = 8;
		public const int ThemeFieldID = 9;
		public const int ContentFieldID = 10;
		public const int Goods1IdFieldID = 11;
		public const int Goods1NumFieldID = 12;
		public const int Goods2IdFieldID = 13;
		public const int Goods2NumFieldID = 14;
		public const int Goods3IdFieldID = 15;
		public const int Goods3NumFieldID = 16;
		public const int Goods4IdFieldID = 17;
		public const int Goods4NumFieldID = 18;
		public const int IsGoodsExistFieldID = 19;
		/// <summary>
		/// Each flag turns true when its field is read from the stream; none of them are checked by
		/// Serialize, which writes all scalar fields regardless.
		/// </summary>
		public bool hasId;
		public bool hasType;
		public bool hasState;
		public bool hasTimestamp;
		public bool hasSname;
		public bool hasScid;
		public bool hasRcid;
		public bool hasTitle;
		public bool hasTheme;
		public bool hasContent;
		public bool hasGoods1Id;
		public bool hasGoods1Num;
		public bool hasGoods2Id;
		public bool hasGoods2Num;
		public bool hasGoods3Id;
		public bool hasGoods3Num;
		public bool hasGoods4Id;
		public bool hasGoods4Num;
		public bool hasIsGoodsExist;

		public Mail()
		{
		}

		public static Msg.Mail Deserialize(System.IO.Stream stream)
		{
			Msg.Mail instance = new Msg.Mail();
			Deserialize(stream, instance);
			return instance;
		}

		public static Msg.Mail DeserializeLengthDelimited(System.IO.Stream stream)
		{
			Msg.Mail instance = new Msg.Mail();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Msg.Mail Deserialize(byte[] buffer)
		{
			Msg.Mail instance = new Msg.Mail();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Msg.Mail Deserialize(byte[] buffer, Msg.Mail instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Msg.Mail Deserialize(System.IO.Stream stream, Msg.Mail instance)
		{
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
					break;
				// Fast path on the raw first byte: fields 1 to 15 have keys below 128, so each key
				// fits in one byte. Varint keys use multiples of 8 and strings add 2, e.g. 42 is
				// field 5 length-delimited.
				switch (key) {
					case 8:{
						
						instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
						continue;}
					case 16:{
						
						instance.Type = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;}
					case 24:{
						
						instance.State = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasState = true;
						continue;}
					case 32:{
						
						instance.Timestamp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasTimestamp = true;
						continue;}
					case 42:{
						
						// ReadString reads a length prefix and decodes that many bytes as UTF-8; a
						// later occurrence of the same field overwrites the earlier value.
						instance.Sname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasSname = true;
						continue;}
					case 48:{
						
						instance.Scid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasScid = true;
						continue;}
					case 56:{
						
						instance.Rcid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasRcid = true;
						continue;}
					case 66:{
						
						instance.Title = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasTitle = true;
						continue;}
					case 74:{
						
						instance.Theme = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasTheme = true;
						continue;}
					case 82:{
						
						instance.Content = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasContent = true;
						continue;}
					case 88:{
						
						instance.Goods1Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods1Id = true;
						continue;}
					case 96:{
						
						instance.Goods1Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods1Num = true;
						continue;}
					case 104:{
						
						instance.Goods2Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods2Id = true;
						continue;}
					case 112:{
						
						instance.Goods2Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods2Num = true;
						continue;}
					case 120:{
						
						instance.Goods3Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods3Id = true;
						continue;}
				}
				// Bytes not matched above are treated as the start of a longer key. Field 16
				// varint is key value 128, encoded as bytes 128 then 1, so fields 16 to 19 are
				// decoded here.
				Key keyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				// Dispatch on the decoded field number; the cases name the FieldID constants 16 to
				// 19.
				switch (keyKey.Field) {
						case 0:
							throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						case Mail.Goods3NumFieldID:
							// The value is read as a varint only when the key says varint;
							// otherwise this case does not read a value.
							if(keyKey.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								break;
							instance.Goods3Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
							instance.hasGoods3Num = true;
							continue;
						case Mail.Goods4IdFieldID:
							if(keyKey.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								break;
							instance.Goods4Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
							instance.hasGoods4Id = true;
							continue;
						case Mail.Goods4NumFieldID:
							if(keyKey.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								break;
							instance.Goods4Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
							instance.hasGoods4Num = true;
							continue;
						case Mail.IsGoodsExistFieldID:
							if(keyKey.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								break;
							// ReadBool decodes a varint as a boolean for field 19.
							instance.IsGoodsExist = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							instance.hasIsGoodsExist = true;
							continue;
						default:
							// Any field number not listed, including one-byte keys with an
							// unexpected wire type, is skipped by its wire type.
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyKey);
							break;
					}
			}
			
			return instance;
		}

		public static Msg.Mail DeserializeLengthDelimited(System.IO.Stream stream, Msg.Mail instance)
		{
			// Reads the message size prefix and converts it to an absolute end offset, as in the
			// list messages above.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				// Running out of data before the end offset means the prefix claimed more bytes
				// than were present.
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				switch (key) {
					case 8:{
						
						instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
						continue;}
					case 16:{
						
						instance.Type = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;}
					case 24:{
						
						instance.State = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasState = true;
						continue;}
					case 32:{
						
						instance.Timestamp = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasTimestamp = true;
						continue;}
					case 42:{
						
						instance.Sname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasSname = true;
						continue;}
					case 48:{
						
						instance.Scid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasScid = true;
						continue;}
					case 56:{
						
						instance.Rcid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasRcid = true;
						continue;}
					case 66:{
						
						instance.Title = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasTitle = true;
						continue;}
					case 74:{
						
						instance.Theme = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasTheme = true;
						continue;}
					case 82:{
						
						instance.Content = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasContent = true;
						continue;}
					case 88:{
						
						instance.Goods1Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods1Id = true;
						continue;}
					case 96:{
						
						instance.Goods1Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods1Num = true;
						continue;}
					case 104:{
						
						instance.Goods2Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods2Id = true;
						continue;}
					case 112:{
						
						instance.Goods2Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods2Num = true;
						continue;}
					case 120:{
						
						instance.Goods3Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGoods3Id = true;
						continue;}
				}
				// Same two-byte key handling as the unbounded reader, for fields 16 to 19.
				Key keyKey = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (keyKey.Field) {
						case 0:
							throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						case Mail.Goods3NumFieldID:
							if(keyKey.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								break;
							instance.Goods3Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
							instance.hasGoods3Num = true;
							continue;
						case Mail.Goods4IdFieldID:
							if(keyKey.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								break;
							instance.Goods4Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
							instance.hasGoods4Id = true;
							continue;
						case Mail.Goods4NumFieldID:
							if(keyKey.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								break;
							instance.Goods4Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
							instance.hasGoods4Num = true;
							continue;
						case Mail.IsGoodsExistFieldID:
							if(keyKey.WireType != global::SilentOrbit.ProtocolBuffers.Wire.Varint)
								break;
							instance.IsGoodsExist = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
							instance.hasIsGoodsExist = true;
							continue;
						default:
							global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, keyKey);
							break;
					}
			}
			// A value that extends past the end offset is reported here rather than silently
			// accepted.
			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// Writes fields in ascending field order. Numeric fields and the boolean are always
		/// written, even when zero or false, so a decoded copy has every has-flag for them set.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, Msg.Mail instance)
		{
			// Key byte 8 marks field 1 varint, followed by the Id value.
			stream.WriteByte((byte)8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Id);
			// Goods3NumFieldID is 16, so this writes key byte 16, which decodes as field 2 varint
			// and is the byte the reader's case 16 stores into Type.
			stream.WriteByte((byte)Mail.Goods3NumFieldID);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Type);
			
			stream.WriteByte(24);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.State);
			
			stream.WriteByte(32);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Timestamp);
			
			// Text fields are written only when non-null. An empty string is still written as key
			// 42 plus a zero length, and reads back as empty rather than absent.
			if(instance.Sname != null)
			{
				
				stream.WriteByte(42);
				// WriteBytes writes a varint length followed by the UTF-8 bytes, matching
				// ReadString on the reading side.
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Sname));
			}
			
			stream.WriteByte(48);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Scid);
			
			stream.WriteByte(56);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Rcid);
			
			if(instance.Title != null)
			{
				
				stream.WriteByte(66);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Title));
			}
			
			if(instance.Theme != null)
			{
				
				stream.WriteByte(74);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Theme));
			}
			
			if(instance.Content != null)
			{
				
				stream.WriteByte(82);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Content));
			}
			
			// Keys 88 to 120 cover fields 11 to 15; 120 is field 15 varint, the last field whose
			// key fits in one byte.
			stream.WriteByte(88);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Goods1Id);
			
			stream.WriteByte(96);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Goods1Num);
			
			stream.WriteByte(104);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Goods2Id);
			
			stream.WriteByte(112);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Goods2Num);
			
			stream.WriteByte(120);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Goods3Id);
			
			// Field 16 varint has key value 128, which as a varint is the two bytes 128 and 1, so
			// the key is written as a two-byte array.
			stream.Write(new byte[]{128, 1}, 0, 2);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Goods3Num);
			
			// Field 17: key value 136, written as bytes 136 then 1.
			stream.Write(new byte[]{136, 1}, 0, 2);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Goods4Id);
			
			// Field 18: key value 144, written as bytes 144 then 1.
			stream.Write(new byte[]{144, 1}, 0, 2);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Goods4Num);
			
			// Field 19: key value 152, written as bytes 152 then 1, followed by the boolean as a
			// varint.
			stream.Write(new byte[]{152, 1}, 0, 2);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsGoodsExist);
			
		}

		/// <summary>
		/// Serializes into a MemoryStream and returns a copy of exactly the written bytes.
		/// </summary>
		public static byte[] SerializeToBytes(Msg.Mail instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}

	/// <summary>
	/// Single-field message carrying an unsigned count as field 1 varint.
	/// </summary>
	public class MailUnread {
    public uint Num { get; set; }

		public const int NumFieldID = 1;
		public bool hasNum;

		public MailUnread()
		{
		}

		public static Msg.MailUnread Deserialize(System.IO.Stream stream)
		{
			Msg.MailUnread instance = new Msg.MailUnread();
			Deserialize(stream, instance);
			return instance;
		}

		public static Msg.MailUnread DeserializeLengthDelimited(System.IO.Stream stream)
		{
			Msg.MailUnread instance = new Msg.MailUnread();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Msg.MailUnread Deserialize(byte[] buffer)
		{
			Msg.MailUnread instance = new Msg.MailUnread();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Msg.MailUnread Deserialize(byte[] buffer, Msg.MailUnread instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Msg.MailUnread Deserialize(System.IO.Stream stream, Msg.MailUnread instance)
		{
			while (true)
			{
				int key = stream.ReadByte();
				if (key == -1)
					break;
				// Key byte 8 is field 1 varint; a repeated occurrence overwrites Num, so the last
				// value in the stream wins.
				if (key == 8) {
					
					instance.Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasNum = true;
					continue;
				}
				Key k = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (k.Field)
				{
					case 0:
						throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
			}
			
			return instance;
		}

		public static Msg.MailUnread DeserializeLengthDelimited(System.IO.Stream stream, Msg.MailUnread instance)
		{
			// Size prefix plus current position gives the offset where this message's bytes end.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int key = stream.ReadByte();
				if (key == -1)
					throw new global::System.IO.EndOfStreamException();
				if (key == 8) {
					
					instance.Num = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasNum = true;
					continue;
				}
				Key k = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)key, stream);
				switch (k.Field)
				{
					case 0:
						throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				}
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
			}
			// Stopping past the end offset means the last field overran the declared size.
			if (stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, Msg.MailUnread instance)
		{
			// Num is always written, so a count of 0 still produces the two bytes 8 and 0, and
			// reads back with hasNum set.
			stream.WriteByte((byte)8);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Num);
			
		}

		public static byte[] SerializeToBytes(Msg.MailUnread instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
