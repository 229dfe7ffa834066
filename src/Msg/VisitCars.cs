/*
 * Carries a list of MsgCar entries as repeated field 1. Each entry is written under key 10 with a
 * length prefix and read back through MsgCar.DeserializeLengthDelimited. Both readers make sure
 * the list exists before appending, so Cars is never null after a read.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;


namespace Msg
{
	/// <summary>
	/// 车库车辆列表
	/// </summary>
	public class VisitCars
	{
		public const int CarsFieldID = 1;
		public bool hasCars;
		/// <summary>
		/// 车辆信息
		/// </summary>
		public List<Msg.MsgCar> Cars { get; set; }

		public VisitCars()
		{
		}


		public static VisitCars Deserialize(Stream stream)
		{
			VisitCars instance = new VisitCars();
			Deserialize(stream, instance);
			return instance;
		}

		public static VisitCars DeserializeLengthDelimited(Stream stream)
		{
			VisitCars instance = new VisitCars();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static VisitCars Deserialize(byte[] buffer)
		{
			VisitCars instance = new VisitCars();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static VisitCars Deserialize(byte[] buffer, VisitCars instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static VisitCars Deserialize(Stream stream, VisitCars instance)
		{
			// Only a null list is replaced, so reading into an instance that already holds cars
			// appends the new ones after them.
			if(instance.Cars == null)
				instance.Cars = new List<MsgCar>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 10:
						// The whole entry, including its length prefix, is left to MsgCar's
						// reader, and the loop resumes wherever that call leaves the stream.
						instance.Cars.Add(MsgCar.DeserializeLengthDelimited(stream));
						instance.hasCars = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}

		public static VisitCars DeserializeLengthDelimited(Stream stream, VisitCars instance)
		{
			if(instance.Cars == null)
				instance.Cars = new List<MsgCar>();
			// This is the absolute end offset of the message: the prefix value plus the stream
			// position after reading it.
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
				// Running out of bytes before the limit is an error here, unlike the plain reader,
				// where end of stream ends the message.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 10:
						instance.Cars.Add(MsgCar.DeserializeLengthDelimited(stream));
						instance.hasCars = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;			
		}

		public static void Serialize(Stream stream, VisitCars instance)
		{
			// A null or empty list writes zero bytes, which reads back as an empty list with
			// hasCars false.
			if(instance.Cars != null)
			{
				foreach(var element in instance.Cars)
				{
					stream.WriteByte((byte)10);
					// Each car is buffered separately because its length prefix must come before
					// its bytes, and the size is known only after MsgCar.Serialize runs.
					using (var msElement = new MemoryStream())
					{
						MsgCar.Serialize(msElement, element);
						var data = msElement.ToArray();
						ProtocolParser.WriteUInt32(stream, (uint)data.Length);
						stream.Write(data, 0, data.Length);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(VisitCars instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

	}

}
