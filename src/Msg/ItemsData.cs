/*
 * Encodes and decodes a protobuf message whose only field, number 1, repeats and holds one nested
 * MsgItem per entry. Every Deserialize overload ends in one of two loops: the plain loop reads
 * until the stream ends, and the length-delimited loop first reads a varint byte count and stops
 * at that offset. Items are decoded through MsgItem.DeserializeLengthDelimited. They are encoded
 * by buffering each MsgItem so that its length can be written before its bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class ItemsData
	{
		public const int ItemsFieldID = 1;
		public List<MsgItem> Items { get; set; }

		public bool hasItems;
		public ItemsData()
		{
		}
		
		public static ItemsData Deserialize(Stream stream)
		{
			ItemsData instance = new ItemsData();
			Deserialize(stream, instance);
			return instance;
		}

		public static ItemsData DeserializeLengthDelimited(Stream stream)
		{
			ItemsData instance = new ItemsData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ItemsData Deserialize(byte[] buffer)
		{
			ItemsData instance = new ItemsData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ItemsData Deserialize(byte[] buffer, ItemsData instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ItemsData Deserialize(Stream stream, ItemsData instance)
		{
			// Decoding into an existing instance appends to its list instead of replacing it, so a
			// reused instance keeps its earlier items.
			if(instance.Items == null)
				instance.Items = new List<MsgItem>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				switch (keyByte)
				{ 
					// Key 10 is field 1 shifted left three bits with wire type 2, a
					// length-prefixed payload, which is why the nested length-delimited reader is
					// called.
					case 10:
						instance.Items.Add(MsgItem.DeserializeLengthDelimited(stream));
						instance.hasItems = true;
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

		public static ItemsData DeserializeLengthDelimited(Stream stream, ItemsData instance)
		{
			if(instance.Items == null)
				instance.Items = new List<MsgItem>();
			// The limit is an absolute offset: a prefix of 12 whose read ends at position 3 gives
			// a limit of 15, so the stream must support Position.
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
					throw new EndOfStreamException();
				}

				switch (keyByte)
				{ 
					case 10:
						instance.Items.Add(MsgItem.DeserializeLengthDelimited(stream));
						instance.hasItems = true;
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

		public static void Serialize(Stream stream, ItemsData instance)
		{
			// A null list writes nothing, which decodes back as an empty list.
			if(instance.Items != null)
			{
				foreach(MsgItem element in instance.Items)
				{
					stream.WriteByte(10);
					// Each item goes to a scratch buffer first because its length prefix must come
					// before it. An item with every field zero encodes to 10 bytes, so its entry
					// is 10, 10, then those bytes.
					using (var ms = new MemoryStream())
					{
						MsgItem.Serialize(ms, element);
						uint length = (uint)ms.Length;
						ProtocolParser.WriteUInt32(stream, length);
						ms.WriteTo(stream);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(ItemsData instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
