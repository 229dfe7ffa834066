/*
 * Reads and writes a protocol-buffers message made of three unsigned numbers and three strings.
 * Field keys are 8, 16 and 24 for the varints Slot, Carid and Startime, and 34, 42 and 50 for the
 * length-delimited strings Id, Name and Img. Deserialize reads until the stream ends, and
 * DeserializeLengthDelimited reads to a length given first. Each field read sets its has flag, and
 * Serialize writes the numbers always and the strings only when not null.
 */
using System;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
	public class CarStop
	{
		public CarStop(){}
		
		public const int SlotFieldID = 1;
		public const int CaridFieldID = 2;
		public const int StartimeFieldID = 3;
		public const int IdFieldID = 4;
		public const int NameFieldID = 5;
		public const int ImgFieldID = 6;
		
		public bool hasSlot;
		public uint Slot { get; set; }

		public bool hasCarid;
		/// <summary>
		/// Field 2, read and written as a varint.
		/// </summary>
		public uint Carid { get; set; }

		public bool hasStartime;
		public uint Startime { get; set; }

		public bool hasId;
		/// <summary>
		/// Field 4, a string even though the other identifiers here are numbers.
		/// </summary>
		public string Id { get; set; }
		public bool hasName;
		public string Name { get; set; }
		public bool hasImg;
		public string Img { get; set; }
	
		public static CarStop Deserialize(Stream stream)
		{
			CarStop instance = new CarStop();
			Deserialize(stream, instance);
			return instance;
		}

		public static CarStop DeserializeLengthDelimited(Stream stream)
		{
			CarStop instance = new CarStop();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CarStop Deserialize(byte[] buffer)
		{
			CarStop instance = new CarStop();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CarStop Deserialize(byte[] buffer, CarStop instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Merges into the given instance: present fields replace earlier values, and has flags set
		/// by earlier reads stay true.
		/// </summary>
		public static CarStop Deserialize(Stream stream, CarStop instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
					switch (keyByte)
					{
						case 8:
							instance.Slot = ProtocolParser.ReadUInt32(stream);
							instance.hasSlot = true;
							continue;
						// 16 = (2 << 3) | 0, field 2 as a varint.
						case 16:
							instance.Carid = ProtocolParser.ReadUInt32(stream);
							instance.hasCarid = true;
							continue;
						case 24:
							instance.Startime = ProtocolParser.ReadUInt32(stream);
							instance.hasStartime = true;
							continue;
						// 34 = (4 << 3) | 2, field 4 as a length-delimited string.
						case 34:
							instance.Id = ProtocolParser.ReadString(stream);
							instance.hasId = true;
							continue;
						case 42:
							instance.Name = ProtocolParser.ReadString(stream);
							instance.hasName = true;
							continue;
						// 50 = (6 << 3) | 2; Img is field 6.
						case 50:
							instance.Img = ProtocolParser.ReadString(stream);
							instance.hasImg = true;
							continue;
						default:
							// Keys with other field numbers, including multi-byte keys, are
							// decoded here and skipped.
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

		public static CarStop DeserializeLengthDelimited(Stream stream, CarStop instance)
		{
			// Reading stops on the limit; a field that ends past it throws instead of being kept.
			long length = (long)ProtocolParser.ReadUInt32(stream);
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
				// Running out of data before the limit throws EndOfStreamException.
				if (keyByte == -1) 
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Slot = ProtocolParser.ReadUInt32(stream);
						instance.hasSlot = true;
						continue;
					case 16:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 24:
						instance.Startime = ProtocolParser.ReadUInt32(stream);
						instance.hasStartime = true;
						continue;
					case 34:
						instance.Id = ProtocolParser.ReadString(stream);
						instance.hasId = true;
						continue;
					case 42:
						instance.Name = ProtocolParser.ReadString(stream);
						instance.hasName = true;
						continue;
					case 50:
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

	
		public static void Serialize(Stream stream, CarStop instance)
		{
			
			// Slot, Carid and Startime are always written, so a reader sets their has flags even
			// when the values are 0.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Slot);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Carid);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Startime);
			// Strings are optional on the wire: null leaves out both key and bytes.
			if (instance.Id != null)
			{
				stream.WriteByte(34);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Id));
			}
			if (instance.Name != null)
			{
				stream.WriteByte(42);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
			}
			if (instance.Img != null)
			{
				stream.WriteByte(50);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Img));
			}
		}

		public static byte[] SerializeToBytes(CarStop instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
