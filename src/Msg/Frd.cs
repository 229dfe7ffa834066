/*
 * Encodes and decodes a protocol buffer message carrying one unsigned varint, field number 1, in
 * Fid. Every entry point reaches either the read-to-end loop or the length-prefixed loop, and both
 * dispatch on the first byte of each key. Serialize always writes key 0x08 followed by the varint,
 * for example 08 05 for a Fid of 5.
 */
using System;
namespace Msg
{
	public class Frd
	{
		public const int FidFieldID = 1;

		public Frd ()
		{
		}
		public uint Fid { get; set; }

		/// <summary>
		/// Set to true by either reader on key 8. It does not affect what Serialize writes.
		/// </summary>
		public bool hasFid;
		public static Frd Deserialize(System.IO.Stream stream)
		{
			var instance = new Frd();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static Frd DeserializeLengthDelimited(System.IO.Stream stream)
		{
			Frd instance = new Frd();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Frd Deserialize(byte[] buffer)
		{
			var instance = new Frd();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Populates an existing instance. Earlier values survive when the buffer lacks field 1.
		/// </summary>
		public static Frd Deserialize(byte[] buffer, Frd instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static Frd Deserialize(System.IO.Stream stream, Frd instance)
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
					// Byte 8 is field 1 with wire type 0. Later occurrences replace earlier ones.
					if(field == 8){
						instance.Fid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasFid = true;
						continue;
					}
					// For any other key, ReadKey takes the byte already read and decodes the rest
					// of the key. SkipKey then consumes the field's value so parsing stays
					// aligned.
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static Frd DeserializeLengthDelimited(System.IO.Stream stream, Frd instance)
		{
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// The limit is absolute, the prefix value plus the position just after the prefix.
			// Example: prefix 2 ending at position 4 gives a limit of 6.
			limit += stream.Position;
			
			while(true)
			{
				if(stream.Position >= limit)
				{
					// Ending exactly on the limit finishes the message. Going beyond it means a
					// field overran the declared length.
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

		public static void Serialize(System.IO.Stream stream, Frd instance)
		{
			stream.WriteByte(0x08);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Fid);
		}

		public static byte[] SerializeToBytes(Frd instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
