/*
 * Reads and writes a twelve-field protocol buffer record: six unsigned varints, two UTF-8 strings
 * and four booleans, numbered 1 to 12 in declaration order. Both readers share one nested switch
 * that maps each single-byte key to a property and its has-flag. Any other key is skipped through
 * ReadKey and SkipKey. ModifyFriends reaches this type through DeserializeLengthDelimited for each
 * element of its list and through Serialize when writing. Serialize emits the fields in
 * field-number order, writing every numeric and boolean field and omitting each string only when
 * it is null.
 */
using System;
namespace Msg
{
	public class MsgFriend
	{
		/// <summary>
		/// These constants are field numbers, not wire bytes. The key byte is the field number
		/// times 8 plus the wire type, so Name (4, length-delimited type 2) becomes 34 and Lv (6,
		/// varint type 0) becomes 48.
		/// </summary>
		public const int CidFieldID = 1;
		public const int FidFieldID = 2;
		public const int VipFieldID = 3;
		public const int NameFieldID = 4;
		public const int ImgFieldID = 5;
		public const int LvFieldID = 6;
		public const int TierFieldID = 7;
		public const int CaridFieldID = 8;
		public const int OnlineStateFieldID = 9;
		public const int DirtyFieldID = 10;
		public const int IsNewFieldID = 11;
		public const int IsExistFieldID = 12;

		public MsgFriend ()
		{
		}
		public uint Cid { get; set; }

		public uint Fid { get; set; }

		public uint Vip { get; set; }

		public string Name { get; set; }

		public string Img { get; set; }

		public uint Lv { get; set; }

		public uint Tier { get; set; }

		public uint Carid { get; set; }

		public bool OnlineState { get; set; }

		public bool Dirty { get; set; }

		public bool IsNew { get; set; }

		public bool IsExist { get; set; }

		/// <summary>
		/// Each flag is set to true only when its field is decoded, so a false flag means the
		/// property holds its default or an earlier value. Serialize does not read these flags.
		/// </summary>
		public bool hasCid, hasFid, hasVip, hasName, hasImg, hasLv, hasTier, hasCarid, hasOnlineState, hasDirty, hasIsNew, hasIsExist;
		public static MsgFriend Deserialize(System.IO.Stream stream)
		{
			var instance = new MsgFriend();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgFriend DeserializeLengthDelimited(System.IO.Stream stream)
		{
			MsgFriend instance = new MsgFriend();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MsgFriend Deserialize(byte[] buffer)
		{
			var instance = new MsgFriend();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Decodes into the given instance. Fields missing from the buffer keep their previous
		/// values and flags.
		/// </summary>
		public static MsgFriend Deserialize(byte[] buffer, MsgFriend instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static MsgFriend Deserialize(System.IO.Stream stream, MsgFriend instance)
		{
			while(true)
			{
				int field = stream.ReadByte();
				// In this unbounded form, end of stream is the only way the message ends.
				if(field == -1)
					break;
				switch(field)
				{
					case 0:
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream"); 
					default:
					// A matched case's continue restarts the outer while loop for the next key. An
					// unmatched byte drops out of this inner switch to the unknown-field path
					// below.
					switch(field){
					// Every key handled here fits in one byte because all field numbers are below
					// 16. A single ReadByte therefore identifies the field.
					case 8:
						instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.Fid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasFid = true;
						continue;
					case 24:
						instance.Vip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasVip = true;
						continue;
					// 34 and 42 have wire type 2, so ReadString reads a varint byte count and then
					// that many bytes.
					case 34:
						instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasName = true;
						continue;
					case 42:
						instance.Img = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasImg = true;
						continue;
					case 48:
						instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
						continue;
					case 56:
						instance.Tier = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasTier = true;
						continue;
					case 64:
						instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					// 72, 80, 88 and 96 are fields 9 to 12 with varint wire type. ReadBool decodes
					// each into a bool.
					case 72:
						instance.OnlineState = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasOnlineState = true;
						continue;
					case 80:
						instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasDirty = true;
						continue;
					case 88:
						instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 96:
						instance.IsExist = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsExist = true;
						continue;
					}
					// Covers keys of fields not listed, including field numbers of 16 or more
					// whose keys span several bytes. ReadKey continues from the byte already read.
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static MsgFriend DeserializeLengthDelimited(System.IO.Stream stream, MsgFriend instance)
		{
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// The stop offset is the length prefix plus the position after it. A friend serialized
			// with null strings is 20 bytes, so a prefix read ending at position 1 gives a limit
			// of 21.
			limit += stream.Position;
			
			while(true)
			{
				if(stream.Position >= limit)
				{
					// The message is complete only when the position lands exactly on the limit.
					// Overshooting raises the error below.
					if(stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch(field)
				{
					case -1: 
						throw new System.IO.EndOfStreamException(); 
					case 0:
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream"); 
					default:
					switch(field){
					case 8:
						instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.Fid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasFid = true;
						continue;
					case 24:
						instance.Vip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasVip = true;
						continue;
					case 34:
						instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasName = true;
						continue;
					case 42:
						instance.Img = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasImg = true;
						continue;
					case 48:
						instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
						continue;
					case 56:
						instance.Tier = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasTier = true;
						continue;
					case 64:
						instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 72:
						instance.OnlineState = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasOnlineState = true;
						continue;
					case 80:
						instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasDirty = true;
						continue;
					case 88:
						instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 96:
						instance.IsExist = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsExist = true;
						continue;
					}
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, MsgFriend instance)
		{
			// The six varint fields are written regardless of their has-flags, each as a key byte
			// and a varint. A zero value takes two bytes in total.
			stream.WriteByte(0x08);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);
			stream.WriteByte(0x10);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Fid);
			stream.WriteByte(0x18);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Vip);
			// Null strings are omitted, so they read back as null with hasName or hasImg false.
			if(instance.Name != null)
			{
				stream.WriteByte(0x22);
				// The length prefix counts UTF-8 bytes, which exceeds the character count for
				// non-ASCII text.
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
			}
			if(instance.Img != null)
			{
				stream.WriteByte(0x2a);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Img));
			}
			stream.WriteByte(0x30);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Lv);
			stream.WriteByte(0x38);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Tier);
			stream.WriteByte(0x40);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Carid);
			// The four booleans are also always written. Combined with the six varints, a fresh
			// instance with null strings serializes to 20 bytes (ten keys plus ten one-byte
			// values).
			stream.WriteByte(72);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.OnlineState);
			stream.WriteByte(80);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);
			stream.WriteByte(88);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);
			stream.WriteByte(96);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsExist);
		}

		public static byte[] SerializeToBytes(MsgFriend instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
