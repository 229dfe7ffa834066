/*
 * Encodes and decodes a protobuf message that holds a single unsigned varint at field 1. Both
 * decode loops switch on the raw first key byte. On key 8 they assign the value and set hasItemid,
 * and any other key goes to ProtocolParser to be read in full and skipped. The plain loop stops at
 * the end of the stream, and the length-delimited loop stops at the offset its varint prefix
 * gives.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgAddItem
	{
		public const int ItemidFieldID = 1;
		public uint Itemid
		{ get; set; }
		

		public bool hasItemid;
		public MsgAddItem()
		{
		}
		
		public static MsgAddItem Deserialize(Stream stream)
		{
			MsgAddItem instance = new MsgAddItem();
			Deserialize(stream, instance);
			return instance;
		}

		public static MsgAddItem DeserializeLengthDelimited(Stream stream)
		{
			MsgAddItem instance = new MsgAddItem();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MsgAddItem Deserialize(byte[] buffer)
		{
			MsgAddItem instance = new MsgAddItem();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MsgAddItem Deserialize(byte[] buffer, MsgAddItem instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MsgAddItem Deserialize(Stream stream, MsgAddItem instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				switch (keyByte)
				{ 
					// Key 8 is field 1 with wire type 0, a varint. A repeat of the field
					// overwrites the earlier value.
					case 8:
						instance.Itemid = ProtocolParser.ReadUInt32(stream);
						instance.hasItemid = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						// Field number 0 is not valid in protobuf, so a key that decodes to it
						// means the bytes are not a message of this shape.
						if (key.Field == 0)
							throw new IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
				
			}
			
			return instance;
		}

		public static MsgAddItem DeserializeLengthDelimited(Stream stream, MsgAddItem instance)
		{
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Reaching the limit exactly ends the message. Overshooting it means a field ran
				// past the declared length.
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
					throw new EndOfStreamException();
				}

				switch (keyByte)
				{ 
					case 8:
						instance.Itemid = ProtocolParser.ReadUInt32(stream);
						instance.hasItemid = true;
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
		/// The field is written whether or not hasItemid is set. For example, Itemid 300 gives the
		/// bytes 8, 0xAC, 0x02.
		/// </summary>
		public static void Serialize(Stream stream, MsgAddItem instance)
		{
			//Itemid
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Itemid);
		}

		public static byte[] SerializeToBytes(MsgAddItem instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
