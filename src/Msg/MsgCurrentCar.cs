/*
 * Reads and writes a single-field message, the unsigned Carid, in the protocol buffers wire format
 * using SilentOrbit's ProtocolParser. Its overloads wrap byte arrays in a MemoryStream and
 * delegate to the two stream readers.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgCurrentCar
	{
		public MsgCurrentCar()
		{
		}

		public static MsgCurrentCar Deserialize(System.IO.Stream stream)
		{
			MsgCurrentCar instance = new MsgCurrentCar();
			Deserialize(stream, instance);
			return instance;
		}
		public static MsgCurrentCar DeserializeLengthDelimited(System.IO.Stream stream)
		{
			MsgCurrentCar instance = new MsgCurrentCar();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static MsgCurrentCar Deserialize(byte[] buffer)
		{
			MsgCurrentCar instance = new MsgCurrentCar();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Decodes into an existing instance; if the buffer has no field 1, Carid and hasCarid stay
		/// as they were.
		/// </summary>
		public static MsgCurrentCar Deserialize(byte[] buffer, MsgCurrentCar instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static MsgCurrentCar Deserialize(System.IO.Stream stream, MsgCurrentCar instance)
		{
			// Reads key bytes until the stream ends. A repeated field 1 overwrites Carid, so the
			// last one wins.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				Key key;
				switch (keyByte)
				{
					case 8:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					default:
						// Every key except 8 lands here, including field 1 carried with a
						// non-varint wire type. Field number 0 is rejected, and anything else is
						// skipped.
						key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			
			return instance;
		}
		
		public static MsgCurrentCar DeserializeLengthDelimited(System.IO.Stream stream, MsgCurrentCar instance)
		{
			// Example: a prefix of 2 read with Position then at 1 gives limit 3, exactly room for
			// key 8 and a one-byte Carid under 128.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while ((stream.Position < limit))
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				Key key;
				switch (keyByte)
				{
					case 8:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					default:
						key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			// Catches a varint that started inside the limit but ended beyond it.
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, MsgCurrentCar instance)
		{
			// Always emits field 1, even when Carid is 0, giving the two bytes 8, 0.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Carid);
		}

		public static byte[] SerializeToBytes(MsgCurrentCar instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public const int CaridFieldID = 1;

		uint _Carid;
		public uint Carid
		{
			get { return this._Carid; }
			set { this._Carid = value; }
		}
		public bool hasCarid;
	}
}
