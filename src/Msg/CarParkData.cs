/*
 * Reads and writes a protocol-buffers message that groups a list of CarPark records with a number,
 * a flag and two strings. Each list entry is stored as its own length-prefixed CarPark, keyed 18.
 * Both deserializers append entries through CarPark.DeserializeLengthDelimited, so a CarPark's
 * serialized form must match that reader. Serialize builds each entry in a scratch stream to learn
 * its length before writing it.
 */
using System;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Msg
{
	public class CarParkData
	{
		public CarParkData(){}
		
		public const int CidFieldID = 1;
		public const int ParklistFieldID = 2;
		public const int FreshFieldID = 3;
		public const int NameFieldID = 4;
		public const int ImgFieldID = 5;
		
		public bool hasCid;
		public uint Cid { get; set; }
		public bool hasParklist;
		/// <summary>
		/// Never null after either deserializer runs, because both create an empty list before
		/// reading.
		/// </summary>
		public List<CarPark> Parklist { get; set; }
		
		public bool hasFresh;
		public bool Fresh { get; set; }
		public bool hasName;
		public string Name { get; set; }
		public bool hasImg;
		public string Img { get; set; }
	
		public static CarParkData Deserialize(Stream stream)
		{
			CarParkData instance = new CarParkData();
			Deserialize(stream, instance);
			return instance;
		}

		public static CarParkData DeserializeLengthDelimited(Stream stream)
		{
			CarParkData instance = new CarParkData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static CarParkData Deserialize(byte[] buffer)
		{
			CarParkData instance = new CarParkData();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// A reused instance keeps its Parklist, so the new entries are appended after the existing
		/// ones.
		/// </summary>
		public static CarParkData Deserialize(byte[] buffer, CarParkData instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static CarParkData Deserialize(Stream stream, CarParkData instance)
		{
			// The list exists even when no key 18 appears; hasParklist then stays false and the
			// list is empty.
			if(instance.Parklist == null)
				instance.Parklist = new List<CarPark>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
					switch (keyByte)
					{
						case 8:
							instance.Cid = ProtocolParser.ReadUInt32(stream);
							instance.hasCid = true;
							continue;
						// 18 = (2 << 3) | 2. Each occurrence adds one element, so three keys yield
						// three CarPark entries in stream order.
						case 18:
							instance.Parklist.Add(CarPark.DeserializeLengthDelimited(stream));
							instance.hasParklist = true;
							continue;
						// 24 = (3 << 3) | 0; the bool is read as a varint.
						case 24:
							instance.Fresh = ProtocolParser.ReadBool(stream);
							instance.hasFresh = true;
							continue;
						case 34:
							instance.Name = ProtocolParser.ReadString(stream);
							instance.hasName = true;
							continue;
						case 42:
							instance.Img = ProtocolParser.ReadString(stream);
							instance.hasImg = true;
							continue;
						default:
							// An unknown key with field number above 0 is skipped according to its
							// wire type.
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

		public static CarParkData DeserializeLengthDelimited(Stream stream, CarParkData instance)
		{
			if(instance.Parklist == null)
				instance.Parklist = new List<CarPark>();
			// With length 0, the limit equals the current position and the loop ends at once with
			// no fields read.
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
				// A stream that ends before the limit is treated as truncated data.
				if (keyByte == -1) 
					throw new EndOfStreamException();
				switch (keyByte)
				{
					case 8:
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 18:
						instance.Parklist.Add(CarPark.DeserializeLengthDelimited(stream));
						instance.hasParklist = true;
						continue;
					case 24:
						instance.Fresh = ProtocolParser.ReadBool(stream);
						instance.hasFresh = true;
						continue;
					case 34:
						instance.Name = ProtocolParser.ReadString(stream);
						instance.hasName = true;
						continue;
					case 42:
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

	
		public static void Serialize(Stream stream, CarParkData instance)
		{
			
			// Cid and Fresh are written whether or not their has flags are set.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Cid);
			// A null list writes no entries, while an empty list writes none either; both read
			// back as an empty list.
			if (instance.Parklist != null)
			{
				foreach (var i in instance.Parklist)
				{
					stream.WriteByte(18);
					using(var msParklist = new MemoryStream())
					{
						CarPark.Serialize(msParklist, i);
						// The length prefix must count exactly the CarPark bytes, or the reader's
						// limit check throws.
						uint lengthParklist = (uint)msParklist.Length;
						ProtocolParser.WriteUInt32(stream, lengthParklist);
						stream.Write(msParklist.GetBuffer(), 0, (int)lengthParklist);
					}
				}
			}
				
			stream.WriteByte(24);
			ProtocolParser.WriteBool(stream, instance.Fresh);
			if (instance.Name != null)
			{
				stream.WriteByte(34);
				// The string goes out as UTF-8 through WriteBytes, and ReadString decodes it back.
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
			}
			if (instance.Img != null)
			{
				stream.WriteByte(42);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Img));
			}
		}

		public static byte[] SerializeToBytes(CarParkData instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
