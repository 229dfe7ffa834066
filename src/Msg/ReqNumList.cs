/*
 * Wraps a single unsigned Type value as protocol buffer field 1 and converts it to and from bytes.
 * The array overloads wrap the buffer in a MemoryStream and delegate to the stream reader, and
 * SerializeToBytes does the reverse through Serialize.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class ReqNumList
	{
		public ReqNumList()
		{
		}
	
		public uint Type { get; set; }
	
		public const int TypeFieldID = 1;
		public bool hasType;
	
		public static ReqNumList Deserialize(Stream stream)
		{
			ReqNumList instance = new ReqNumList();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static ReqNumList DeserializeLengthDelimited(Stream stream)
		{
			ReqNumList instance = new ReqNumList();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static ReqNumList Deserialize(byte[] buffer)
		{
			ReqNumList instance = new ReqNumList();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Fills a caller-supplied instance instead of allocating one. Any Type already set is kept
		/// when the buffer has no field 1.
		/// </summary>
		public static ReqNumList Deserialize(byte[] buffer, ReqNumList instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static ReqNumList Deserialize(Stream stream, ReqNumList instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					case 8:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							// Field number 0 is never valid in protocol buffers, so a key that
							// decodes to it signals misaligned or corrupt input.
							case 0:
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
	
			return instance;
		}
	
		public static ReqNumList DeserializeLengthDelimited(Stream stream, ReqNumList instance)
		{
			// Reading Position requires a seekable stream; a stream that cannot seek throws
			// NotSupportedException here.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
			// The loop exits normally only once Position reaches or passes limit, so this check
			// catches the overshoot case.
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
	
			return instance;
		}
		
		
	
		public static void Serialize(Stream stream, ReqNumList instance)
		{
		    // Type 1 encodes as 08 01. Type 0 still writes 08 00, so a decoder sees hasType as
		    // true.
		    stream.WriteByte(0x8);
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Type);	}
	
		public static byte[] SerializeToBytes(ReqNumList instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
