/*
 * Reads and writes a protocol-buffers message with a single unsigned field, Slot, under key 8.
 * Deserialize reads until the stream ends, while DeserializeLengthDelimited stops after a length
 * read first. Both set hasSlot when the key appears and skip unknown fields.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
	public class CarSeal
	{
		public CarSeal(){}
		
		public const int SlotFieldID = 1;
		
		public bool hasSlot;
		/// <summary>
		/// Stored as a varint, so small slot numbers take one byte: 5 is written as 0x05.
		/// </summary>
		public uint Slot { get; set; }
	
		public static CarSeal Deserialize(Stream stream)
		{
			CarSeal instance = new CarSeal();
			Deserialize(stream, instance);
			return instance;
		}

		public static CarSeal DeserializeLengthDelimited(Stream stream)
		{
			CarSeal instance = new CarSeal();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CarSeal Deserialize(byte[] buffer)
		{
			CarSeal instance = new CarSeal();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CarSeal Deserialize(byte[] buffer, CarSeal instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// When the key repeats, the last value read wins.
		/// </summary>
		public static CarSeal Deserialize(Stream stream, CarSeal instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				// An empty stream returns the instance unchanged, with hasSlot false.
				if (keyByte == -1)
					break;
					switch (keyByte)
					{
						case 8:
							instance.Slot = ProtocolParser.ReadUInt32(stream);
							instance.hasSlot = true;
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							// Field number 0 never appears in valid data, so the read stops with
							// an exception.
							if (field == 0)
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
			}

			
			return instance;
		}

		public static CarSeal DeserializeLengthDelimited(Stream stream, CarSeal instance)
		{
			long length = (long)ProtocolParser.ReadUInt32(stream);
			// Example: if the length varint ends at position 3 and holds 2, the limit is 5, enough
			// for key 8 plus a one-byte value.
			long limit = stream.Position + length;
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
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Slot = ProtocolParser.ReadUInt32(stream);
						instance.hasSlot = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}

			}

			
			return instance;
		}

	
		public static void Serialize(Stream stream, CarSeal instance)
		{
			
			// Always written, so the output is at least two bytes; Slot 0 gives 0x08 0x00.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Slot);
		}

		public static byte[] SerializeToBytes(CarSeal instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
