/*
 * Describes a server entry with three strings (Ip, Url, Sname), three unsigned values (Port, Sid,
 * State) and one bool (Usetgw), and converts it to and from protocol buffer wire format. Strings
 * travel as UTF-8 length-delimited fields, while the unsigned values and the bool are varints.
 * Reading fills an instance either up to end of stream or up to a varint length prefix, and
 * writing follows field-number order. The has flags show which fields a read actually saw.
 */
using System.IO;
namespace Msg
{
	public class ServerInfo
	{
		#region id
		public const int IpFieldID = 1;
		public const int PortFieldID = 2;
		public const int UrlFieldID = 3;
		public const int UsetgwFieldID = 4;
		public const int SidFieldID = 5;
		public const int SnameFieldID = 6;
		public const int StateFieldID = 7;
		#endregion

		/// <summary>
		/// These flags are written only by the two readers. Serialize never reads them.
		/// </summary>
		public bool hasIp;
		public bool hasPort;
		public bool hasUrl;
		public bool hasUsetgw;
		public bool hasSid;
		public bool hasSname;
		public bool hasState;
		public ServerInfo()
		{
		}
		
		/// <summary>
		/// Read an object from the stream using protocol buffer serialization
		/// </summary>
		public static ServerInfo Deserialize(Stream stream)
		{
			ServerInfo instance = new ServerInfo();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ServerInfo DeserializeLengthDelimited(Stream stream)
		{
		    ServerInfo instance = new ServerInfo();
			ServerInfo.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object, of the specified type, from the source file/stream.
		/// </summary>
		public static ServerInfo Deserialize(byte[] buffer)
		{
		    ServerInfo instance = new ServerInfo();
		    using(MemoryStream ms = new MemoryStream(buffer))
				ServerInfo.Deserialize(ms, instance);
			return instance;
		}
		public static ServerInfo Deserialize(byte[] buffer, ServerInfo instance)
		{
		    using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		#region Serializer
		/// <summary>
		/// Updates the given instance in place, so values from an earlier read or assignment remain
		/// for fields the stream lacks. Repeated keys overwrite the same property.
		/// </summary>
		public static ServerInfo Deserialize(Stream stream, ServerInfo instance)
		{
		  while (true)
		  {
		    int keyByte = stream.ReadByte();
		    if (keyByte == -1)
		      break;
		    // Bytes 10, 26 and 50 are fields 1, 3 and 6 with wire type 2. Bytes 16, 40 and 56 are
		    // fields 2, 5 and 7 as varints, and 32 is field 4, the bool, also a varint. Unlisted
		    // keys are decoded by ReadKey and skipped, and field 0 throws.
		    switch (keyByte)
		    {
		      default:
		        SilentOrbit.ProtocolBuffers.Key key1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
		        if (key1.Field == 0U)
		          throw new IOException("Invalid field id: 0, something went wrong in the stream");
		        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key1);
		        break;
		      case 10:
		        instance.Ip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasIp = true;
		        break;
		      case 16:
		        instance.Port = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		        instance.hasPort = true;
		        break;
		      case 26:
		        instance.Url = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasUrl = true;
		        break;
		      case 32:
		        instance.Usetgw = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
		        instance.hasUsetgw = true;
		        break;
		      case 40:
		        instance.Sid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		        instance.hasSid = true;
		        break;
		      case 50:
		        instance.Sname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		        instance.hasSname = true;
		        break;
		      case 56:
		        instance.State = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		        instance.hasState = true;
		        break;
		    }
		  }
		  return instance;
		}

		public static ServerInfo DeserializeLengthDelimited(Stream stream, ServerInfo instance)
		{
		  // The limit is measured from the position after the prefix. A prefix of 0 makes the
		  // limit equal the current position, so the loop reads nothing and returns an untouched
		  // instance.
		  long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
		  while (true)
		  {
		    if (stream.Position < limit)
		    {
		      int keyByte = stream.ReadByte();
		      // End of data before the limit means the buffer holds less than the prefix declared.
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
		          instance.Ip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasIp = true;
		          continue;
		        case 16:
		          instance.Port = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		          instance.hasPort = true;
		          continue;
		        case 26:
		          instance.Url = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasUrl = true;
		          continue;
		        case 32:
		          instance.Usetgw = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
		          instance.hasUsetgw = true;
		          continue;
		        case 40:
		          instance.Sid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		          instance.hasSid = true;
		          continue;
		        case 50:
		          instance.Sname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
		          instance.hasSname = true;
		          continue;
		        case 56:
		          instance.State = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		          instance.hasState = true;
		          continue;
		      }
		    }
		    else
		      break;
		  }
		  // This check runs after the loop, so every field read so far is already stored when it
		  // throws.
		  if (stream.Position != limit)
		    throw new System.InvalidOperationException("Read past max limit");
		  return instance;
		}
		
		public static void Serialize(Stream stream, ServerInfo instance)
		{
		  // Ip, Url and Sname are written only when non-null. An empty string still produces its
		  // key and a zero length.
		  if (instance.Ip != null)
		  {
		    stream.WriteByte((byte) 10);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Ip));
		  }
		  // Port, Usetgw, Sid and State are value types and are written on every call. A default
		  // instance with all strings null therefore serializes to 16, 0, 32, 0, 40, 0, 56, 0.
		  stream.WriteByte((byte) 16);
		  SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Port);
		  if (instance.Url != null)
		  {
		    stream.WriteByte((byte) 26);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Url));
		  }
		  stream.WriteByte((byte) 32);
		  // The bool is written as field 4 with wire type 0, so the readers pick it up with
		  // ReadBool under key 32.
		  SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Usetgw);
		  stream.WriteByte((byte) 40);
		  SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Sid);
		  // Sname is field 6 and sits between Sid and State to keep the field-number order.
		  if (instance.Sname != null)
		  {
		    stream.WriteByte((byte) 50);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Sname));
		  }
		  stream.WriteByte((byte) 56);
		  SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.State);
		}

		public static byte[] SerializeToBytes(ServerInfo instance)
		{
		  // Serializes into a new MemoryStream and returns a copy of exactly the bytes written.
		  using (MemoryStream memoryStream = new MemoryStream())
		  {
		    ServerInfo.Serialize(memoryStream, instance);
		    return memoryStream.ToArray();
		  }
		}
		#endregion
		public string Ip { get; set; }
		public uint Port { get; set; }
		public string Url { get; set; }
		public bool Usetgw { get; set; }
		public uint Sid { get; set; }
		public string Sname { get; set; }
		public uint State { get; set; }
	}
	
}
