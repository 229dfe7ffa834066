/*
 * Reads and writes a ReadMail message holding one uint, Mailid, as field 1. The plain stream
 * overload reads until the end of the stream, while the length-delimited one reads until a varint
 * byte count is used up. Both store tag 8 into Mailid with hasMailid set. Serialize writes the tag
 * and the varint value.
 */
#pragma warning disable 1591, 0612, 3021
using scg = global::System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Msg
{
	
	public class ReadMail
	{
		public const int MailidFieldID = 1;
		public bool hasMailid;
		public uint Mailid { get; set; }
		public static ReadMail Deserialize(global::System.IO.Stream stream)
		{
			var instance = new ReadMail();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ReadMail DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			ReadMail instance = new ReadMail();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static ReadMail Deserialize(byte[] buffer)
		{
			var instance = new ReadMail();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static ReadMail Deserialize(byte[] buffer, ReadMail instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		public static ReadMail Deserialize(global::System.IO.Stream stream, ReadMail instance)
		{
			// There is no length prefix here. The bytes 08 2A give Mailid 42 with hasMailid true,
			// and an unknown field such as 10 01 is passed over by the default branch.
			while(true)
			{
				int n = stream.ReadByte();
				if (n == -1)
					break;
				switch(n)
				{
					case 8:
					{
						instance.Mailid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasMailid = true;
						break;
					}
					default:
					{
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
						if(key.Field == 0)
							throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
					}
				}
			}
			
			return instance;
		}
		
		public static ReadMail DeserializeLengthDelimited(global::System.IO.Stream stream, ReadMail instance)
		{
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
			while(stream.Position < limit)
			{
				int n = stream.ReadByte();
				// A stream that ends before the prefixed length is reached throws instead of
				// returning a partial message.
				if (n == -1) throw new global::System.IO.EndOfStreamException();
				switch(n)
				{
					case 8:
					{
						instance.Mailid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasMailid = true;
						break;
					}
					default:
					{
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
						if(key.Field == 0)
							throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
					}
				}
			}
			// Rejects a message whose last value ran past the prefixed length.
			if(stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// The output has no length prefix, so it reads back with Deserialize.
		/// DeserializeLengthDelimited expects a varint byte count first, such as 02 before 08 2A.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, ReadMail instance)
		{
				stream.WriteByte(8);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) instance.Mailid);
		}
		public static byte[] SerializeToBytes(global::Msg.ReadMail instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
