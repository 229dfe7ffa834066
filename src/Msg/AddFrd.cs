/*
 * Reads and writes a protocol buffer message with a single field, number 1, an unsigned varint
 * held in Fid. The byte-array and single-argument stream overloads all end in one of two loops.
 * Deserialize reads keys until the stream ends. DeserializeLengthDelimited first reads a varint
 * byte count and stops exactly at that offset. Serialize always emits key byte 0x08 followed by
 * the varint, so a Fid of 300 becomes 08 AC 02.
 */
using System;
namespace Msg
{
	public class AddFrd
	{
		public const int FidFieldID = 1;

		public AddFrd ()
		{
		}
		public uint Fid { get; set; }

		/// <summary>
		/// Either reader sets this to true when key 8 appears. Nothing here clears it, and
		/// Serialize does not consult it.
		/// </summary>
		public bool hasFid;
		public static AddFrd Deserialize(System.IO.Stream stream)
		{
			var instance = new AddFrd();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static AddFrd DeserializeLengthDelimited(System.IO.Stream stream)
		{
			AddFrd instance = new AddFrd();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static AddFrd Deserialize(byte[] buffer)
		{
			var instance = new AddFrd();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills a caller-supplied instance, so a buffer without key 8 leaves the earlier Fid and
		/// hasFid unchanged.
		/// </summary>
		public static AddFrd Deserialize(byte[] buffer, AddFrd instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static AddFrd Deserialize(System.IO.Stream stream, AddFrd instance)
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
					// Key byte 8 is field 1 with wire type 0 (varint). If the key repeats, each
					// read overwrites Fid, so the last value wins.
					if(field == 8){
						instance.Fid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasFid = true;
						continue;
					}
					// Any other nonzero byte starts the key of an unknown field. ReadKey receives
					// the byte already consumed, and SkipKey discards that field's payload so the
					// next read lands on a key.
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static AddFrd DeserializeLengthDelimited(System.IO.Stream stream, AddFrd instance)
		{
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// Turns the prefix into an absolute end offset, so the stream must support Position.
			// Example: if a prefix of 2 ends at position 1, the limit is 3, and bytes 08 05 set
			// Fid to 5 and stop exactly at 3.
			limit += stream.Position;
			
			while(true)
			{
				if(stream.Position >= limit)
				{
					// A position beyond the limit means the last field ran past the declared
					// length.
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

		public static void Serialize(System.IO.Stream stream, AddFrd instance)
		{
			stream.WriteByte(0x08);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Fid);
		}

		public static byte[] SerializeToBytes(AddFrd instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
