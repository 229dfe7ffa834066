/*
 * Reads and writes a GetMailGoods message that carries a single uint, Mailid, as field 1. The
 * Deserialize variants read tag 8 into Mailid, set hasMailid, and skip any other field. Serialize
 * writes that tag followed by the value as a varint, and SerializeToBytes collects the result into
 * an array.
 */
#pragma warning disable 1591, 0612, 3021
using scg = global::System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Msg
{
	
	public class GetMailGoods
	{
		public const int MailidFieldID = 1;
		public bool hasMailid;
		public uint Mailid { get; set; }
		public static GetMailGoods Deserialize(global::System.IO.Stream stream)
		{
			var instance = new GetMailGoods();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static GetMailGoods DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			GetMailGoods instance = new GetMailGoods();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static GetMailGoods Deserialize(byte[] buffer)
		{
			var instance = new GetMailGoods();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static GetMailGoods Deserialize(byte[] buffer, GetMailGoods instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		public static GetMailGoods Deserialize(global::System.IO.Stream stream, GetMailGoods instance)
		{
			// Reads to the end of the stream, and if tag 8 repeats, the last value wins. An empty
			// input returns Mailid 0 with hasMailid false.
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
		
		public static GetMailGoods DeserializeLengthDelimited(global::System.IO.Stream stream, GetMailGoods instance)
		{
			// The prefix counts the bytes after itself. Reading from the start of a stream, the
			// bytes 02 08 05 set the limit to Position 1 + 2 = 3 and Mailid to 5.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
			while(stream.Position < limit)
			{
				int n = stream.ReadByte();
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
			// A value that runs past the prefixed length is rejected here rather than returned.
			if(stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// Always writes the field, even when hasMailid is false. Mailid 300 becomes 08 AC 02, and
		/// 0 becomes 08 00.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, GetMailGoods instance)
		{
				stream.WriteByte(8);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) instance.Mailid);
		}
		public static byte[] SerializeToBytes(global::Msg.GetMailGoods instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
