/*
 * Reads and writes a one-field protocol buffer message whose field number 1 is an unsigned varint
 * stored in Fid. The convenience overloads wrap a byte array in a MemoryStream or create a fresh
 * instance, then call one of two loops. One loop runs to end of stream. The other reads a varint
 * length prefix first and treats that many bytes as the whole message. Serialize writes key 0x08
 * and the varint unconditionally, so a Fid of 0 still costs two bytes.
 */
using System;
namespace Msg
{
	public class DelFrd
	{
		public const int FidFieldID = 1;

		public DelFrd ()
		{
		}
		public uint Fid { get; set; }

		/// <summary>
		/// Becomes true only when a reader meets key 8. It is never reset and plays no part in
		/// Serialize.
		/// </summary>
		public bool hasFid;
		public static DelFrd Deserialize(System.IO.Stream stream)
		{
			var instance = new DelFrd();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static DelFrd DeserializeLengthDelimited(System.IO.Stream stream)
		{
			DelFrd instance = new DelFrd();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DelFrd Deserialize(byte[] buffer)
		{
			var instance = new DelFrd();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reuses the given instance, so fields absent from the buffer keep whatever values it
		/// already held.
		/// </summary>
		public static DelFrd Deserialize(byte[] buffer, DelFrd instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static DelFrd Deserialize(System.IO.Stream stream, DelFrd instance)
		{
			while(true)
			{
				int field = stream.ReadByte();
				if(field == -1)
					break;
				switch(field)
				{
					case 0:
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream"); 
					default:
					// 8 encodes field 1 with varint wire type (1 * 8 + 0). A repeated key simply
					// overwrites Fid.
					if(field == 8){
						instance.Fid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasFid = true;
						continue;
					}
					// An unrecognised key is finished by ReadKey, which starts from the byte
					// already read, and its value is skipped with SkipKey. The break leaves only
					// the switch, so the loop goes on to the next key.
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static DelFrd DeserializeLengthDelimited(System.IO.Stream stream, DelFrd instance)
		{
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// The length prefix is relative to the bytes after it, so adding Position gives the
			// absolute stop offset. A prefix of 0 makes the loop exit at once with Fid untouched.
			limit += stream.Position;
			
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch(field)
				{
					// End of stream before the declared length is reached is an error here, unlike
					// in the unbounded reader.
					case -1: 
						throw new System.IO.EndOfStreamException(); 
					case 0:
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream"); 
					default:
					if(field == 8){
						instance.Fid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasFid = true;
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

		public static void Serialize(System.IO.Stream stream, DelFrd instance)
		{
			stream.WriteByte(0x08);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Fid);
		}

		public static byte[] SerializeToBytes(DelFrd instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
