/*
 * Encodes and decodes a protobuf message of two unsigned varints, at field 1 and field 2. Decoding
 * walks the key bytes: on keys 8 and 16 it stores the value and sets the has flag, and it skips
 * every other field through ProtocolParser. The plain form reads to the end of the stream. The
 * length-delimited form first reads a varint byte count and stops at that offset. Serialization
 * always writes both fields.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgUseItem
	{
		public const int ItemidFieldID = 1;
		public const int NumFieldID = 2;
		public uint Itemid
		{ get; set; }
		public uint Num
		{ get; set; }

		/// <summary>
		/// These flags become true only when decoding meets the field, and Serialize ignores them.
		/// </summary>
		public bool hasItemid;
		public bool hasNum;
		public MsgUseItem()
		{
		}
		
		public static MsgUseItem Deserialize(Stream stream)
		{
			MsgUseItem instance = new MsgUseItem();
			Deserialize(stream, instance);
			return instance;
		}

		public static MsgUseItem DeserializeLengthDelimited(Stream stream)
		{
			MsgUseItem instance = new MsgUseItem();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MsgUseItem Deserialize(byte[] buffer)
		{
			MsgUseItem instance = new MsgUseItem();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MsgUseItem Deserialize(byte[] buffer, MsgUseItem instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MsgUseItem Deserialize(Stream stream, MsgUseItem instance)
		{
			while (true)
			{
				// End of stream is the only terminator here, so the stream must contain this
				// message and nothing after it.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				switch (keyByte)
				{ 
					case 8:
						instance.Itemid = ProtocolParser.ReadUInt32(stream);
						instance.hasItemid = true;
						continue;
					case 16:
						instance.Num = ProtocolParser.ReadUInt32(stream);
						instance.hasNum = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
				
			}
			
			return instance;
		}

		public static MsgUseItem DeserializeLengthDelimited(Stream stream, MsgUseItem instance)
		{
			// Position is read right after the prefix, so the limit counts from the first key
			// byte, and the stream must support Position.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					// Running out of bytes before the limit means the prefix promised more bytes
					// than the stream holds.
					throw new EndOfStreamException();
				}

				switch (keyByte)
				{ 
					case 8:
						instance.Itemid = ProtocolParser.ReadUInt32(stream);
						instance.hasItemid = true;
						continue;
					case 16:
						instance.Num = ProtocolParser.ReadUInt32(stream);
						instance.hasNum = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
				
			}
			
			return instance;
		}

		/// <summary>
		/// For example, Itemid 5 and Num 2 encode to the four bytes 8, 5, 16, 2.
		/// </summary>
		public static void Serialize(Stream stream, MsgUseItem instance)
		{
			//Itemid
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Itemid);
			//Num
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Num);
		}

		public static byte[] SerializeToBytes(MsgUseItem instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
