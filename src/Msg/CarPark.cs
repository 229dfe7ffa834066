/*
 * Reads and writes a parking-lot record in the protocol buffers wire format, using the
 * ProtocolParser helpers for varints and strings. The record holds a slot number, a nested MsgCar,
 * four more unsigned numbers and two strings. Deserialize reads keys until the stream ends.
 * DeserializeLengthDelimited first reads a length and stops at that many bytes, which lets the
 * record sit inside a larger message. Both fill an instance field by field and set the matching
 * has flag. Serialize writes the keys in field-number order, and the byte-array overloads wrap
 * both directions in a MemoryStream.
 */
using System;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
	public class CarPark
	{
		public CarPark(){}
		
		public const int SlotFieldID = 1;
		public const int CarFieldID = 3;
		public const int StarttimeFieldID = 4;
		public const int StateFieldID = 5;
		public const int CountFieldID = 6;
		public const int TimeFieldID = 7;
		public const int NameFieldID = 8;
		public const int ImgFieldID = 9;
		
		/// <summary>
		/// Set to true by either deserializer when key 8 is read; Serialize never checks it and
		/// writes Slot anyway.
		/// </summary>
		public bool hasSlot;
		public uint Slot { get; set; }

		/// <summary>
		/// Stored as field 3, a length-prefixed nested message; it is written only when not null.
		/// </summary>
		public MsgCar Car { get; set; }

		public bool hasCar;
		public bool hasStarttime;
		public uint Starttime { get; set; }
		public bool hasState;
		public uint State { get; set; }
		public bool hasCount;
		public uint Count { get; set; }
		public bool hasTime;
		public uint Time { get; set; }
		public bool hasName;
		public string Name { get; set; }
		public bool hasImg;
		public string Img { get; set; }
	
		public static CarPark Deserialize(Stream stream)
		{
			CarPark instance = new CarPark();
			Deserialize(stream, instance);
			return instance;
		}

		public static CarPark DeserializeLengthDelimited(Stream stream)
		{
			CarPark instance = new CarPark();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CarPark Deserialize(byte[] buffer)
		{
			CarPark instance = new CarPark();
			// The MemoryStream ends where the buffer ends, so the buffer must hold exactly one
			// record with no length prefix.
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CarPark Deserialize(byte[] buffer, CarPark instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills an existing instance: fields found in the stream overwrite it, absent fields keep
		/// their earlier values, and has flags are only ever set, never cleared.
		/// </summary>
		public static CarPark Deserialize(Stream stream, CarPark instance)
		{
			while (true)
			{
				// Without a known length, end of stream (-1) is the only normal way out of this
				// loop.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
					switch (keyByte)
					{
						// A one-byte key is (field << 3) | wire type; 8 = (1 << 3) | 0 is field 1
						// as a varint.
						case 8:
							instance.Slot = ProtocolParser.ReadUInt32(stream);
							instance.hasSlot = true;
							continue;
						// 26 = (3 << 3) | 2, a length-delimited field; if Car already exists, the
						// data is merged into it instead of into a new object.
						case 26:
							if(instance.Car == null)
								instance.Car = MsgCar.DeserializeLengthDelimited(stream);
							else
								MsgCar.DeserializeLengthDelimited(stream, instance.Car);
							instance.hasCar = true;
							continue;
						case 32:
							instance.Starttime = ProtocolParser.ReadUInt32(stream);
							instance.hasStarttime = true;
							continue;
						case 40:
							instance.State = ProtocolParser.ReadUInt32(stream);
							instance.hasState = true;
							continue;
						case 48:
							instance.Count = ProtocolParser.ReadUInt32(stream);
							instance.hasCount = true;
							continue;
						case 56:
							instance.Time = ProtocolParser.ReadUInt32(stream);
							instance.hasTime = true;
							continue;
						case 66:
							instance.Name = ProtocolParser.ReadString(stream);
							instance.hasName = true;
							continue;
						case 74:
							instance.Img = ProtocolParser.ReadString(stream);
							instance.hasImg = true;
							continue;
						default:
							// Any other byte starts a key that ReadKey decodes, possibly reading
							// more bytes; field 0 cannot occur in valid data, and other unknown
							// fields are skipped by wire type.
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

		public static CarPark DeserializeLengthDelimited(Stream stream, CarPark instance)
		{
			// The limit is an absolute position: at position 10 with length 5, reading must end at
			// 15. The stream must support Position.
			long length = (long)ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while (true)
			{
				// Landing exactly on the limit ends the record; going past it means a field ran
				// over the declared length.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				// Inside a declared length, the end of the stream is an error, unlike in the
				// unprefixed Deserialize.
				if (keyByte == -1) 
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Slot = ProtocolParser.ReadUInt32(stream);
						instance.hasSlot = true;
						continue;
					case 26:
						if(instance.Car == null)
							instance.Car = MsgCar.DeserializeLengthDelimited(stream);
						else
							MsgCar.DeserializeLengthDelimited(stream, instance.Car);
						instance.hasCar = true;
						continue;
					case 32:
						instance.Starttime = ProtocolParser.ReadUInt32(stream);
						instance.hasStarttime = true;
						continue;
					case 40:
						instance.State = ProtocolParser.ReadUInt32(stream);
						instance.hasState = true;
						continue;
					case 48:
						instance.Count = ProtocolParser.ReadUInt32(stream);
						instance.hasCount = true;
						continue;
					case 56:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 66:
						instance.Name = ProtocolParser.ReadString(stream);
						instance.hasName = true;
						continue;
					case 74:
						instance.Img = ProtocolParser.ReadString(stream);
						instance.hasImg = true;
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

	
		public static void Serialize(Stream stream, CarPark instance)
		{
			
			// Slot and the other uint fields are always written, even with their has flag false,
			// so a reader sees them as present with value 0.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Slot);
			if(instance.Car != null)
			{
				stream.WriteByte(26);
				// The nested length must precede its bytes, so Car is first serialized into a
				// scratch stream to measure it.
				using(var msCar = new MemoryStream())
				{
					MsgCar.Serialize(msCar, instance.Car);
					uint lengthCar = (uint)msCar.Length;
					ProtocolParser.WriteUInt32(stream, lengthCar);
					// GetBuffer returns the internal array, which may be longer than the data;
					// lengthCar limits the copy to the bytes written.
					stream.Write(msCar.GetBuffer(), 0, (int)lengthCar);
				}
			}
				
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.Starttime);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt32(stream, instance.State);
			stream.WriteByte(48);
			ProtocolParser.WriteUInt32(stream, instance.Count);
			stream.WriteByte(56);
			ProtocolParser.WriteUInt32(stream, instance.Time);
			// A null string is left out, so it reads back as null with hasName false; an empty
			// string is still written.
			if (instance.Name != null)
			{
				stream.WriteByte(66);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
			}
			if (instance.Img != null)
			{
				stream.WriteByte(74);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Img));
			}
		}

		public static byte[] SerializeToBytes(CarPark instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				// ToArray returns only the written bytes, not the spare capacity.
				return ms.ToArray();
			}
		}
	}
	
}
