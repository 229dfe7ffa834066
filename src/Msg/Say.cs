/*
 * Converts a nine-field record, including two strings, to and from protocol buffer bytes. Integer
 * and bool fields use varint keys. S and Sname use the length-delimited keys 34 and 50 and are
 * read back as UTF-8 strings. Deserialization reads either to end of stream or to the end of a
 * length prefix; the length-prefixed path is how SayList reads each entry. Serialize writes every
 * numeric field but leaves out any string that is null.
 */
namespace Msg
{
	public class Say
	{
		public const int IdFieldID = 1;
		public const int TypeFieldID = 2;
		public const int SidFieldID = 3;
		public const int SFieldID = 4;
		public const int TidFieldID = 5;
		public const int SnameFieldID = 6;
		public const int TimestampFieldID = 7;
		public const int IsReadFieldID = 8;
		public const int GenderFieldID = 9;
		/// <summary>
		/// The has flags record which fields were read. Because a null S is not serialized, hasS
		/// stays false and S stays null after a round trip; Sname behaves the same way.
		/// </summary>
		public bool hasId;
		public bool hasType;
		public bool hasSid;
		public bool hasS;
		public bool hasTid;
		public bool hasSname;
		public bool hasTimestamp;
		public bool hasIsRead;
		public bool hasGender;
		public uint Id { get; set; }
		public uint Type { get; set; }
		public uint Sid { get; set; }
		/// <summary>
		/// S and Sname are the only reference-typed properties. They start as null, while the
		/// numeric ones start at zero.
		/// </summary>
		public string S { get; set; }
		public uint Tid { get; set; }
		public string Sname { get; set; }
		public uint Timestamp { get; set; }
		public bool IsRead { get; set; }
		public uint Gender { get; set; }

		public Say()
		{

		}
		/// <summary>
		/// Reads to the end of the stream, so it suits a buffer holding one message. Entries inside
		/// SayList go through DeserializeLengthDelimited instead.
		/// </summary>
		public static Say Deserialize(System.IO.Stream stream)
		{
			var instance = new Say();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static Say DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new Say();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static Say Deserialize(byte[] buffer)
		{
			var instance = new Say();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Values from the buffer overwrite the given instance's properties. Properties not present
		/// in the buffer, and their has flags, are left as they were.
		/// </summary>
		public static Say Deserialize(byte[] buffer, Say instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Matching raw key bytes works because all nine field numbers are below 16.
		/// </summary>
		public static Say Deserialize(System.IO.Stream stream, Say instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte==-1)
					break;
				switch(keyByte)
				{
					case 8:
						instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
						continue;
					case 16:
						instance.Type = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					case 24:
						instance.Sid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasSid = true;
						continue;
					// 34 = 4 << 3 | 2, meaning field 4 with wire type 2: a length prefix followed
					// by that many bytes, which ReadString decodes as UTF-8.
					case 34:
						instance.S = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasS = true;
						continue;
					case 40:
						instance.Tid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasTid = true;
						continue;
					// 50 = 6 << 3 | 2, the second length-delimited string field.
					case 50:
						instance.Sname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasSname = true;
						continue;
					case 56:
						instance.Timestamp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasTimestamp = true;
						continue;
					// 64 is field 8 (8 << 3 | 0), read as a bool.
					case 64:
						instance.IsRead = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsRead = true;
						continue;
					case 72:
						instance.Gender = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGender = true;
						continue;
				}

				// A key byte not matched above falls through to here, whether it belongs to an
				// unknown field or to a known field sent with a different wire type. It is then
				// skipped by wire type.
				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static Say DeserializeLengthDelimited(System.IO.Stream stream, Say instance)
		{
			// If the prefix is larger than the data that remains, ReadByte reaches end of stream
			// inside the loop and EndOfStreamException is thrown.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// A string whose own length runs beyond the limit leaves Position past it. This
				// check then throws instead of carrying on into the bytes that follow this
				// message.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte==-1)
					throw new System.IO.EndOfStreamException();

				switch(keyByte)
				{
					case 8:
						instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
						continue;
					case 16:
						instance.Type = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					case 24:
						instance.Sid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasSid = true;
						continue;
					case 34:
						instance.S = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasS = true;
						continue;
					case 40:
						instance.Tid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasTid = true;
						continue;
					case 50:
						instance.Sname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						instance.hasSname = true;
						continue;
					case 56:
						instance.Timestamp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasTimestamp = true;
						continue;
					case 64:
						instance.IsRead = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						instance.hasIsRead = true;
						continue;
					case 72:
						instance.Gender = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasGender = true;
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
		/// Numeric and bool fields are written even when zero or false. The two strings are written
		/// only when not null.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, Say instance)
		{
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Id);
			stream.WriteByte(16);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Type);
			stream.WriteByte(24);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Sid);
			// With S = "hi" this writes 22 02 68 69: key 34, length 2, then the two UTF-8 bytes.
			// An empty string still writes 22 00.
			if(instance.S != null)
			{
				stream.WriteByte(34);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.S));
			}
			stream.WriteByte(40);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Tid);
			if(instance.Sname != null)
			{
				stream.WriteByte(50);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Sname));
			}
			stream.WriteByte(56);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Timestamp);
			stream.WriteByte(64);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsRead);
			stream.WriteByte(72);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Gender);
		}

		/// <summary>
		/// The result can be handed to Deserialize(byte[]). SayList does not use it; it frames each
		/// entry itself.
		/// </summary>
		public static byte[] SerializeToBytes(Say instance)
		{
			using(var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
