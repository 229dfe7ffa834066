/*
 * Carries one unsigned server id as protobuf field 1, sent as a varint, and converts it to and
 * from wire format. Every reading overload ends in one of two loops: one runs to end of stream,
 * and the other stops at a varint length prefix. Serialize always writes the id, so its output is
 * never empty.
 */
using System.IO;
namespace Msg
{
	public class ReqServer
	{
		#region id
		public const int SidFieldID = 1;
		#endregion

		/// <summary>
		/// The readers set this flag only when key 8 appears. Serialize writes Sid regardless of
		/// the flag.
		/// </summary>
		public bool hasSid;
		public ReqServer()
		{
		}
		
		/// <summary>
		/// Read an object from the stream using protocol buffer serialization
		/// </summary>
		public static ReqServer Deserialize(Stream stream)
		{
			ReqServer instance = new ReqServer();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ReqServer DeserializeLengthDelimited(Stream stream)
		{
		    ReqServer instance = new ReqServer();
			ReqServer.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object, of the specified type, from the source file/stream.
		/// </summary>
		public static ReqServer Deserialize(byte[] buffer)
		{
		    ReqServer instance = new ReqServer();
		    using(MemoryStream ms = new MemoryStream(buffer))
				ReqServer.Deserialize(ms, instance);
			return instance;
		}
		public static ReqServer Deserialize(byte[] buffer, ReqServer instance)
		{
		    using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		#region Serializer
		/// <summary>
		/// Leaves Sid and hasSid unchanged when the stream holds no key 8, so a fresh instance
		/// reads back as 0 and false. An empty stream returns at once.
		/// </summary>
		public static ReqServer Deserialize(Stream stream, ReqServer instance)
		{
		  while (true)
		  {
		    int keyByte = stream.ReadByte();
		    if (keyByte == -1)
		      break;
		    switch (keyByte)
		    {
		      default:
		        SilentOrbit.ProtocolBuffers.Key key1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
		        if (key1.Field == 0U)
		          throw new IOException("Invalid field id: 0, something went wrong in the stream");
		        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key1);
		        break;
		      // Key byte 8 is field 1 with wire type 0. A key for any other field or wire type is
		      // decoded by ReadKey and skipped.
		      case 8:
		        instance.Sid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		        instance.hasSid = true;
		        break;
		    }
		  }
		  return instance;
		}

		public static ReqServer DeserializeLengthDelimited(Stream stream, ReqServer instance)
		{
		  // The length prefix counts the message body only, so the limit lands just past the last
		  // byte that belongs to this message.
		  long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
		  while (true)
		  {
		    if (stream.Position < limit)
		    {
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
		        case 8:
		          instance.Sid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		          instance.hasSid = true;
		          continue;
		      }
		    }
		    else
		      break;
		  }
		  // A value that ran past the declared length throws here, after Sid has already been
		  // assigned.
		  if (stream.Position != limit)
		    throw new System.InvalidOperationException("Read past max limit");
		  return instance;
		}
		
		public static void Serialize(Stream stream, ReqServer instance)
		{
		  // Writes the key and then the varint value. Sid 300 gives 8, 0xAC, 0x02, because 300
		  // splits into the 7-bit groups 44 and 2, and every group except the last carries the
		  // high bit.
		  stream.WriteByte((byte) 8);
		  SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Sid);
		}

		public static byte[] SerializeToBytes(ReqServer instance)
		{
		  using (MemoryStream memoryStream = new MemoryStream())
		  {
		    ReqServer.Serialize(memoryStream, instance);
		    return memoryStream.ToArray();
		  }
		}
		#endregion
		public uint Sid { get; set; }
	}
	
}
