/*
 * Carries eleven login fields, ten strings and one unsigned Logintype, and converts them to and
 * from protocol buffer wire format. Strings are read and written as UTF-8 in length-delimited
 * fields, and Logintype travels as a varint. Deserialize(Stream, Login) consumes a stream to its
 * end, while DeserializeLengthDelimited consumes one message behind a varint length; the other
 * overloads wrap these two. Serialize writes fields in field-number order and skips null strings.
 */
using System.IO;
namespace Msg
{
	public class Login
	{
		#region id
		public const int OpenidFieldID = 1;
		public const int AccessTokenFieldID = 2;
		public const int PfFieldID = 3;
		public const int PfkeyFieldID = 4;
		public const int InvkeyFieldID = 5;
		public const int ItimeFieldID = 6;
		public const int IopenidFieldID = 7;
		public const int SourceFieldID = 8;
		public const int AppCustomFieldID = 9;
		public const int LogintypeFieldID = 10;
		public const int OpenkeyFieldID = 11;
		#endregion

		/// <summary>
		/// Each has flag is set by the deserializers when its field's key is seen, and they never
		/// reset it. Serialize ignores all of these flags and decides by null checks and value
		/// types instead.
		/// </summary>
		public bool hasOpenid;
		public bool hasAccessToken;
		public bool hasPf;
		public bool hasPfkey;
		public bool hasInvkey;
		public bool hasItime;
		public bool hasIopenid;
		public bool hasSource;
		public bool hasAppCustom;
		public bool hasLogintype;
		public bool hasOpenkey;
		public Login()
		{
		}
		
		/// <summary>
		/// Read an object from the stream using protocol buffer serialization
		/// </summary>
		public static Login Deserialize(Stream stream)
		{
			Login instance = new Login();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static Login DeserializeLengthDelimited(Stream stream)
		{
		    Login instance = new Login();
			Login.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object, of the specified type, from the source file/stream.
		/// </summary>
		public static Login Deserialize(byte[] buffer)
		{
		    Login instance = new Login();
		    using(MemoryStream ms = new MemoryStream(buffer))
				Login.Deserialize(ms, instance);
			return instance;
		}
		public static Login Deserialize(byte[] buffer, Login instance)
		{
		    using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		#region Serializer
		/// <summary>
		/// Merges into the passed instance: existing property values survive when their field is
		/// absent, and a field that occurs twice is overwritten by its last occurrence. A byte
		/// array wrapped by the overloads above is read completely.
		/// </summary>
		public static Login Deserialize(Stream stream, Login instance)
		{
		  while (true)
		  {
		    int keyByte = stream.ReadByte();
		    if (keyByte == -1)
		      break;
		    // Each case byte is (field number << 3) | wire type. Bytes 10, 18, 26 through 74 are
		    // fields 1 to 9 with wire type 2, 80 is field 10 as a varint, and 90 is field 11 with
		    // wire type 2. A known field sent with a different wire type, or any key longer than
		    // one byte, takes the default path and is skipped.
		    switch (keyByte)
		    {
		      default:
		        SilentOrbit.ProtocolBuffers.Key key1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
		        if (key1.Field == 0U)
		          throw new IOException("Invalid field id: 0, something went wrong in the stream");
		        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key1);
		        break;
		      case 10:
		        instance.Openid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasOpenid = true;
		        break;
		      case 18:
		        instance.AccessToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasAccessToken = true;
		        break;
		      case 26:
		        instance.Pf = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasPf = true;
		        break;
		      case 34:
		        instance.Pfkey = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasPfkey = true;
		        break;
		      case 42:
		        instance.Invkey = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasInvkey = true;
		        break;
		      case 50:
		        instance.Itime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasItime = true;
		        break;
		      case 58:
		        instance.Iopenid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasIopenid = true;
		        break;
		      case 66:
		        instance.Source = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasSource = true;
		        break;
		      case 74:
		        instance.AppCustom = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasAppCustom = true;
		        break;
		      case 80:
		        instance.Logintype = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		        instance.hasLogintype = true;
		        break;
		      case 90:
		        instance.Openkey = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasOpenkey = true;
		        break;
		    }
		  }
		  return instance;
		}

		public static Login DeserializeLengthDelimited(Stream stream, Login instance)
		{
		  // The stream must expose Position. The limit is absolute, so any bytes consumed before
		  // the prefix are counted in it as well.
		  long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
		  while (true)
		  {
		    if (stream.Position < limit)
		    {
		      // Running out of data before the limit means the stream is shorter than its length
		      // prefix declared.
		      int keyByte = stream.ReadByte();
		      if (keyByte == -1)
		        throw new EndOfStreamException();
		      switch (keyByte)
		      {
		        default:
		          SilentOrbit.ProtocolBuffers.Key key1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
		          if (key1.Field == 0U)
		            throw new IOException("Invalid field id: 0, something went wrong in the stream");
		          SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key1);
		          continue;
		        case 10:
		          instance.Openid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasOpenid = true;
		          continue;
		        case 18:
		          instance.AccessToken = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasAccessToken = true;
		          continue;
		        case 26:
		          instance.Pf = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasPf = true;
		          continue;
		        case 34:
		          instance.Pfkey = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasPfkey = true;
		          continue;
		        case 42:
		          instance.Invkey = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasInvkey = true;
		          continue;
		        case 50:
		          instance.Itime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasItime = true;
		          continue;
		        case 58:
		          instance.Iopenid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasIopenid = true;
		          continue;
		        case 66:
		          instance.Source = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasSource = true;
		          continue;
		        case 74:
		          instance.AppCustom = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasAppCustom = true;
		          continue;
		        case 80:
		          instance.Logintype = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		          instance.hasLogintype = true;
		          continue;
		        case 90:
		          instance.Openkey = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasOpenkey = true;
		          continue;
		      }
		    }
		    else
		      break;
		  }
		  // Position can exceed the limit when the last field's body crossed the declared end. The
		  // instance is already filled by the time this throws.
		  if (stream.Position != limit)
		    throw new System.InvalidOperationException("Read past max limit");
		  return instance;
		}
		
		public static void Serialize(Stream stream, Login instance)
		{
		  // A null string writes nothing, while an empty string writes its key and a zero length.
		  // Only the empty string therefore sets its has flag when the bytes are read back.
		  if (instance.Openid != null)
		  {
		    // The constant here is 10, the key byte for field 1 with wire type 2. It is the same
		    // byte the readers match for Openid.
		    stream.WriteByte((byte) Login.LogintypeFieldID);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Openid));
		  }
		  if (instance.AccessToken != null)
		  {
		    stream.WriteByte((byte) 18);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.AccessToken));
		  }
		  if (instance.Pf != null)
		  {
		    stream.WriteByte((byte) 26);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Pf));
		  }
		  if (instance.Pfkey != null)
		  {
		    stream.WriteByte((byte) 34);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Pfkey));
		  }
		  if (instance.Invkey != null)
		  {
		    stream.WriteByte((byte) 42);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Invkey));
		  }
		  if (instance.Itime != null)
		  {
		    stream.WriteByte((byte) 50);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Itime));
		  }
		  if (instance.Iopenid != null)
		  {
		    stream.WriteByte((byte) 58);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Iopenid));
		  }
		  if (instance.Source != null)
		  {
		    stream.WriteByte((byte) 66);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Source));
		  }
		  if (instance.AppCustom != null)
		  {
		    stream.WriteByte((byte) 74);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.AppCustom));
		  }
		  // Logintype has no null state and is always written, so a value of 0 yields the bytes
		  // 80, 0.
		  stream.WriteByte((byte) 80);
		  SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Logintype);
		  // Openkey is field 11 and comes after Logintype to keep the field-number order.
		  if (instance.Openkey != null)
		  {
		    stream.WriteByte((byte) 90);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Openkey));
		  }
		}

		/// <summary>
		/// The MemoryStream grows as Serialize writes to it, and ToArray copies exactly the bytes
		/// written.
		/// </summary>
		public static byte[] SerializeToBytes(Login instance)
		{
		  using (MemoryStream memoryStream = new MemoryStream())
		  {
		    Login.Serialize(memoryStream, instance);
		    return memoryStream.ToArray();
		  }
		}
		#endregion
		public string Openid { get; set; }
		public string AccessToken { get; set; }
		public string Pf { get; set; }
		public string Pfkey { get; set; }
		public string Invkey { get; set; }
		public string Itime { get; set; }
		public string Iopenid { get; set; }
		public string Source { get; set; }
		public string AppCustom { get; set; }
		public uint Logintype { get; set; }
		public string Openkey { get; set; }
	}
	
}
