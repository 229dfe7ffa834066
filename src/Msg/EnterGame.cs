/*
 * Holds a message with a byte-array token and an unsigned return code and converts it to and from
 * protocol buffer wire format. All Deserialize overloads end in Deserialize(Stream, EnterGame),
 * which reads until the stream ends. DeserializeLengthDelimited instead reads a varint length
 * first and stops at that boundary, so one stream can carry several messages. Serialize writes the
 * fields in field-number order, and SerializeToBytes returns that output as an array.
 */
using System.IO;
namespace Msg
{
	public class EnterGame
	{
		#region id
		public const int TokenFieldID = 1;
		public const int RetcodeFieldID = 2;
		#endregion

		/// <summary>
		/// Both deserializers set this flag when they read field 1, and neither clears it.
		/// Serialize does not consult it and writes Token whenever Token is non-null.
		/// </summary>
		public bool hasToken;
		public bool hasRetcode;
		public EnterGame()
		{
		}
		
		/// <summary>
		/// Read an object from the stream using protocol buffer serialization
		/// </summary>
		public static EnterGame Deserialize(Stream stream)
		{
			EnterGame instance = new EnterGame();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static EnterGame DeserializeLengthDelimited(Stream stream)
		{
		    EnterGame instance = new EnterGame();
			EnterGame.DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Read an object, of the specified type, from the source file/stream.
		/// </summary>
		public static EnterGame Deserialize(byte[] buffer)
		{
		    EnterGame instance = new EnterGame();
		    using(MemoryStream ms = new MemoryStream(buffer))
				EnterGame.Deserialize(ms, instance);
			return instance;
		}
		public static EnterGame Deserialize(byte[] buffer, EnterGame instance)
		{
		    using(MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		#region Serializer
		/// <summary>
		/// Fills the passed instance without resetting it. Fields missing from the stream keep
		/// their earlier values, and a repeated field keeps the last value read. Only end of stream
		/// ends the loop, so nothing may follow this message in the stream.
		/// </summary>
		public static EnterGame Deserialize(Stream stream, EnterGame instance)
		{
		  while (true)
		  {
		    int keyByte = stream.ReadByte();
		    if (keyByte == -1)
		      break;
		    // Known keys are single bytes: 10 is field 1 with wire type 2 (length-delimited), and
		    // 16 is field 2 with wire type 0 (varint). Any other byte, including the first byte of
		    // a longer key, falls to default. There ReadKey decodes the full key and SkipKey
		    // discards the value.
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

		public static EnterGame DeserializeLengthDelimited(Stream stream, EnterGame instance)
		{
		  // The limit is the prefix value plus the position just after the prefix. For example, a
		  // prefix of 6 read from offset 0 leaves Position at 1, which gives a limit of 7.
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
		  if (stream.Position != limit)
		    throw new System.InvalidOperationException("Read past max limit");
		  return instance;
		}
		
		public static void Serialize(Stream stream, EnterGame instance)
		{
		  if (instance.Token != null)
		  {
		    stream.WriteByte((byte) 10);
		    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, instance.Token);
		  }
		  // Retcode is written even when it is zero, so a null Token with Retcode 0 serializes to
		  // the two bytes 16, 0.
		  stream.WriteByte((byte) 16);
		  SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Retcode);
		}

		public static byte[] SerializeToBytes(EnterGame instance)
		{
		  using (MemoryStream memoryStream = new MemoryStream())
		  {
		    EnterGame.Serialize(memoryStream, instance);
		    return memoryStream.ToArray();
		  }
		}
		#endregion
		public byte[] Token { get; set; }
		public uint Retcode { get; set; }
	}
	
}
