/*
 * Carries a login reply made of a byte-array Token in field 1 (length-delimited) and an unsigned
 * Retcode in field 2 (varint). Reading can consume a whole stream or one message behind a varint
 * length, and writing produces key-value pairs in field-number order.
 */
using System.IO;
namespace Msg
{
	public class RspLogin
	{
		#region id
		public const int TokenFieldID = 1;
		public const int RetcodeFieldID = 2;
		#endregion

		/// <summary>
		/// The has flags are set only by the readers and are never cleared by them, so a reused
		/// instance keeps flags from earlier reads.
		/// </summary>
		public bool hasToken;
		public bool hasRetcode;
		public RspLogin()
		{
		}
		
		/// <summary>
		/// Read an object from the stream using protocol buffer serialization
		/// </summary>
		public static RspLogin Deserialize(Stream stream)
		{
			RspLogin instance = new RspLogin();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static RspLogin DeserializeLengthDelimited(Stream stream)
		{
		    RspLogin instance = new RspLogin();
			RspLogin.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object, of the specified type, from the source file/stream.
		/// </summary>
		public static RspLogin Deserialize(byte[] buffer)
		{
		    RspLogin instance = new RspLogin();
		    using(MemoryStream ms = new MemoryStream(buffer))
				RspLogin.Deserialize(ms, instance);
			return instance;
		}
		public static RspLogin Deserialize(byte[] buffer, RspLogin instance)
		{
		    using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		#region Serializer
		/// <summary>
		/// Loops one key at a time until ReadByte reports end of stream. It does not reset the
		/// instance, so absent fields keep whatever the caller left in it.
		/// </summary>
		public static RspLogin Deserialize(Stream stream, RspLogin instance)
		{
		  while (true)
		  {
		    int keyByte = stream.ReadByte();
		    if (keyByte == -1)
		      break;
		    // Byte 10 selects the token bytes and byte 16 the varint return code. Every other key,
		    // including multi-byte ones, is decoded and skipped, and field 0 aborts with an
		    // IOException.
		    switch (keyByte)
		    {
		      default:
		        SilentOrbit.ProtocolBuffers.Key key1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte) keyByte, stream);
		        if (key1.Field == 0U)
		          throw new IOException("Invalid field id: 0, something went wrong in the stream");
		        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key1);
		        break;
		      case 10:
		        instance.Token = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBytes(stream);
		        instance.hasToken = true;
		        break;
		      case 16:
		        instance.Retcode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		        instance.hasRetcode = true;
		        break;
		    }
		  }
		  return instance;
		}

		public static RspLogin DeserializeLengthDelimited(Stream stream, RspLogin instance)
		{
		  // For example, a prefix of 4 read at offset 10 leaves Position at 11, so the loop reads
		  // body bytes 11 through 14 and stops at 15.
		  long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
		  while (true)
		  {
		    if (stream.Position < limit)
		    {
		      // Hitting end of stream while still below the limit is treated as truncation rather
		      // than as a normal end.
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
		          instance.Token = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBytes(stream);
		          instance.hasToken = true;
		          continue;
		        case 16:
		          instance.Retcode = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
		          instance.hasRetcode = true;
		          continue;
		      }
		    }
		    else
		      break;
		  }
		  // Position can exceed the limit when the last field overran the length prefix.
		  if (stream.Position != limit)
		    throw new System.InvalidOperationException("Read past max limit");
		  return instance;
		}
		
		public static void Serialize(Stream stream, RspLogin instance)
		{
		  // A null Token is omitted, whereas an empty array is written as key 10 with length 0 and
		  // reads back as an empty array with hasToken set.
		  if (instance.Token != null)
		  {
		    stream.WriteByte((byte) 10);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, instance.Token);
		  }
		  // Retcode is always written, even when it is 0.
		  stream.WriteByte((byte) 16);
		  SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Retcode);
		}

		public static byte[] SerializeToBytes(RspLogin instance)
		{
		  using (MemoryStream memoryStream = new MemoryStream())
		  {
		    RspLogin.Serialize(memoryStream, instance);
		    return memoryStream.ToArray();
		  }
		}
		#endregion
		public byte[] Token { get; set; }
		public uint Retcode { get; set; }
	}
	
}
