/*
 * Wraps a repeated list of MsgCar messages as field 1, each stored as a length-prefixed embedded
 * message. Both readers make sure the list exists, then append one MsgCar for each tag 10 by
 * calling MsgCar.DeserializeLengthDelimited. Serialize writes each entry into a scratch
 * MemoryStream to learn its size before emitting the prefix and the bytes.
 */
using System.Collections.Generic;
using System;
using System.IO;

using System.IO;

namespace Msg
{
	public class CarsData
	{
		public CarsData()
		{
		}
		//List<MsgCar> Car = 1;
		public bool hasCar;
		public List<MsgCar> Car { get; set; }
		public const int CarFieldID = 1;
		public static CarsData Deserialize(System.IO.Stream stream)
		{
			CarsData instance = new CarsData();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static CarsData DeserializeLengthDelimited(System.IO.Stream stream)
		{
			CarsData instance = new CarsData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static CarsData Deserialize(byte[] buffer)
		{
			CarsData instance = new CarsData();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static CarsData Deserialize(byte[] buffer, CarsData instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		public static CarsData Deserialize(System.IO.Stream stream, CarsData instance)
		{
			// Reading into an instance that already holds cars appends to its list rather than
			// replacing it. hasCar stays false if no tag 10 is seen.
			if (instance.Car == null)
				instance.Car = new List<MsgCar>();
			while (true)
			{
				int typebyte = stream.ReadByte();
				if (typebyte == -1)
					break;
				
				switch (typebyte)
				{
					
					// Tag 10 is field 1 with wire type 2. Each occurrence is one whole car, whose
					// own prefix MsgCar consumes.
					case 10:
					{
						instance.Car.Add(Msg.MsgCar.DeserializeLengthDelimited(stream));
						instance.hasCar = true;
						
						continue;
					}
					
					default:
					{
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)typebyte, stream);
						if (key.Field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						
						continue;
					}
						
				}
			}
			
			
			
			return instance;
		}
		
		public static CarsData DeserializeLengthDelimited(System.IO.Stream stream, CarsData instance)
		{
			if (instance.Car == null)
				instance.Car = new List<MsgCar>();
			// The prefix counts bytes from just after itself, and the nested MsgCar reads must end
			// exactly on this limit.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int typebyte = stream.ReadByte();
				if (typebyte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (typebyte)
				{
					
					case 10:
					{
						instance.Car.Add(Msg.MsgCar.DeserializeLengthDelimited(stream));
						instance.hasCar = true;
						
						continue;
					}
					
					default:
					{
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)typebyte, stream);
						if (key.Field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						
						continue;
					}
						
				}
			}
			
			
			
			return instance;
		}
		
		
		public static void Serialize(System.IO.Stream stream, CarsData instance)
		{
			// A null list and an empty list both write nothing, and both read back as an empty
			// list.
			if (instance.Car != null)
			{
				foreach (MsgCar entry in instance.Car)
				{
					
					stream.WriteByte(10);
					
					// An entry's size is known only after it is serialized, so it goes to a
					// scratch buffer first and its varint length is written before the copied
					// bytes. A null entry reaches MsgCar.Serialize, which dereferences it and
					// throws.
					using (var ms = new System.IO.MemoryStream())
					{
						Msg.MsgCar.Serialize(ms, entry);
						uint length = (uint)ms.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						ms.WriteTo(stream);
					}
				}
				
			}
		}
		
		public static byte[] SerializeToBytes(CarsData instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
