/*
 * Encodes and decodes a protobuf message with one unsigned varint at field 1. The four Deserialize
 * overloads lead into either the end-of-stream loop or the length-prefixed loop. Both loops store
 * the value and set hasDay on key 8, and they skip any other field through ProtocolParser.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class ReqSign
	{
		public const int DayFieldID = 1;
		public uint Day
		{ get; set; }

		/// <summary>
		/// This flag stays false if key 8 never appears, which lets a caller tell an absent Day
		/// from a Day of 0.
		/// </summary>
		public bool hasDay;
		public ReqSign()
		{
		}
		
		public static ReqSign Deserialize(Stream stream)
		{
			ReqSign instance = new ReqSign();
			Deserialize(stream, instance);
			return instance;
		}

		public static ReqSign DeserializeLengthDelimited(Stream stream)
		{
			ReqSign instance = new ReqSign();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ReqSign Deserialize(byte[] buffer)
		{
			ReqSign instance = new ReqSign();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ReqSign Deserialize(byte[] buffer, ReqSign instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static ReqSign Deserialize(Stream stream, ReqSign instance)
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
					case 8:
						instance.Day = ProtocolParser.ReadUInt32(stream);
						instance.hasDay = true;
						continue;
					default:
						// ReadKey receives the byte already consumed so that it can finish a key
						// spanning more bytes, such as the key for a field above 15.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
				
			}
			
			return instance;
		}

		public static ReqSign DeserializeLengthDelimited(Stream stream, ReqSign instance)
		{
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Position moves forward as the value and any skipped fields are read, and the
				// loop ends only when it equals the limit exactly.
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
						instance.Day = ProtocolParser.ReadUInt32(stream);
						instance.hasDay = true;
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
		/// Day is written even when hasDay is false. For example, Day 0 encodes to the two bytes 8,
		/// 0.
		/// </summary>
		public static void Serialize(Stream stream, ReqSign instance)
		{
			//Day
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Day);
		}

		public static byte[] SerializeToBytes(ReqSign instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
