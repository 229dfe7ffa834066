/*
 * Converts a message with a single nested car, protocol buffer field 1, to and from bytes. Every
 * Deserialize overload ends in one key loop that reads until the stream runs out, while
 * DeserializeLengthDelimited first reads a varint byte count and stops exactly there. The car
 * itself is read and written through MsgCar's length-delimited methods.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using MsgEnum;

namespace Msg
{	
	public class MsgAddCar
	{
		/// <summary>
		/// Key byte 0x0a below is this field number shifted left three bits, ORed with wire type 2
		/// (length-delimited).
		/// </summary>
		public const int CarFieldID = 1;
		public bool hasCar;
		public MsgCar Car { get; set; }
		
		public MsgAddCar()
		{
		}
		
		public static MsgAddCar Deserialize(Stream stream)
		{
			MsgAddCar instance = new MsgAddCar();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgAddCar DeserializeLengthDelimited(Stream stream)
		{
			MsgAddCar instance = new MsgAddCar();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MsgAddCar Deserialize(byte[] buffer)
		{
			MsgAddCar instance = new MsgAddCar();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgAddCar Deserialize(byte[] buffer, MsgAddCar instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgAddCar Deserialize(Stream stream, MsgAddCar instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    break;
				}
				
				switch (keyByte)
				{
                    case 0x0a:
						// An existing car object is passed in to be filled instead of being
						// replaced by a new one.
						if(instance.Car == null)
							instance.Car = MsgCar.DeserializeLengthDelimited(stream);
						else
							MsgCar.DeserializeLengthDelimited(stream, instance.Car);
						instance.hasCar = true;
						continue;
				
					default:
						// Unknown keys, including multi-byte ones, are decoded in full and their
						// values skipped; field 0 cannot occur in valid protocol buffer data.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		public static MsgAddCar DeserializeLengthDelimited(Stream stream, MsgAddCar instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			// Example: a prefix of 5 read with Position ending at 12 sets the limit to 17;
			// finishing past 17 means a field overran the declared length.
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
				    if (stream.Position == limit)
        				break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    throw new System.IO.EndOfStreamException();
				}
				
				switch (keyByte)
				{
                    case 0x0a:
						if(instance.Car == null)
							instance.Car = MsgCar.DeserializeLengthDelimited(stream);
						else
							MsgCar.DeserializeLengthDelimited(stream, instance.Car);
						instance.hasCar = true;
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		
		public static void Serialize(Stream stream, MsgAddCar instance)
		{
			if(instance.Car != null)
			{
				stream.WriteByte(0x0a);
				// The car is written to a scratch stream first because its length must be known
				// before the prefix can be written.
				using (var ms = new MemoryStream())
				{
					MsgCar.Serialize(ms, instance.Car);
					uint length = (uint)ms.Length;
					ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer exposes the whole internal array, which may be longer than the
					// data, hence the explicit count.
					stream.Write(ms.GetBuffer(), 0, (int)length);
				}
			}
		}
		
		public static byte[] SerializeToBytes(MsgAddCar instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
