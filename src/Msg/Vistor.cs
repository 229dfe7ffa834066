/*
 * Reads and writes a protocol-buffers message with a single string field, Openid, under key 10.
 * Deserialize reads until the stream ends, DeserializeLengthDelimited reads to a length given
 * first, and unknown fields are skipped. Serialize writes nothing when Openid is null, so such a
 * message serializes to zero bytes.
 */
using System;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
	public class Vistor
	{
		public Vistor(){}
		
		public const int OpenidFieldID = 1;
		
		public string Openid { get; set; }

		/// <summary>
		/// Set by the deserializers when key 10 is read; Serialize goes by whether Openid is null,
		/// not by this flag.
		/// </summary>
		public bool hasOpenid;
	
		public static Vistor Deserialize(Stream stream)
		{
			Vistor instance = new Vistor();
			Deserialize(stream, instance);
			return instance;
		}

		public static Vistor DeserializeLengthDelimited(Stream stream)
		{
			Vistor instance = new Vistor();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Vistor Deserialize(byte[] buffer)
		{
			Vistor instance = new Vistor();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills the given instance; Openid is overwritten only if the buffer contains key 10.
		/// </summary>
		public static Vistor Deserialize(byte[] buffer, Vistor instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Vistor Deserialize(Stream stream, Vistor instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
					switch (keyByte)
					{
						// 10 = (1 << 3) | 2, field 1 as a length-delimited string decoded by
						// ReadString.
						case 10:
							instance.Openid = ProtocolParser.ReadString(stream);
							instance.hasOpenid = true;
							continue;
						default:
							Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
							uint field = key.Field;
							// A zero field number can only come from malformed data.
							if (field == 0)
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							ProtocolParser.SkipKey(stream, key);
							continue;
					}
			}

			
			return instance;
		}

		public static Vistor DeserializeLengthDelimited(Stream stream, Vistor instance)
		{
			long length = (long)ProtocolParser.ReadUInt32(stream);
			// A length of 0 yields an instance with Openid untouched and hasOpenid unchanged.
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
					case 10:
						instance.Openid = ProtocolParser.ReadString(stream);
						instance.hasOpenid = true;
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

	
		public static void Serialize(Stream stream, Vistor instance)
		{
			
			// With Openid null, the output is empty, and reading an empty stream back leaves
			// Openid null and hasOpenid false.
			if (instance.Openid != null)
			{
				stream.WriteByte(10);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Openid));
			}
		}

		public static byte[] SerializeToBytes(Vistor instance)
		{
			using (var ms = new MemoryStream())
			{
				// The result contains only the bytes Serialize wrote, with no length prefix.
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
