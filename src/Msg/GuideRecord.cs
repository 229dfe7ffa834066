using System.IO;

namespace Msg
{
	/// <summary>
	/// Protocol buffer message with one uint32 field, Val, at field number 1. hasVal records
	/// whether Val was read from the wire.
	/// </summary>
	public class GuideRecord
	{
		public uint Val { get; set; }

		public bool hasVal;
		#region Methods

		/// <summary>
		/// Reads a new instance from the stream.
		/// </summary>
		public static GuideRecord Deserialize(Stream stream)
		{
			GuideRecord instance = new GuideRecord();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Reads a new instance from a length-delimited stream.
		/// </summary>
		public static GuideRecord DeserializeLengthDelimited(Stream stream)
		{
			GuideRecord instance = new GuideRecord();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		/// <summary>
		/// Reads a new instance from a byte array.
		/// </summary>
		public static GuideRecord Deserialize(byte[] buffer)
		{
			GuideRecord instance = new GuideRecord();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads a byte array into an existing instance.
		/// </summary>
		public static GuideRecord Deserialize(byte[] buffer, GuideRecord instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reads the stream into an existing instance.
		/// </summary>
		public static GuideRecord Deserialize(Stream stream, GuideRecord instance)
		{
			// Reads until end of stream, so the whole stream must hold this one message. A
			// repeated field 1 overwrites the earlier value.
			while(true)
			{
				int b = stream.ReadByte();
				if (b == -1)
					break;

				switch (b)
				{
					// Tag byte 8 is field 1 with wire type 0 (varint): (1 << 3) | 0 = 8.
					case 8: 
						instance.Val = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasVal = true;
						continue;
					default:
						// Any other tag is read as a full key and skipped, so unknown fields are
						// ignored. Field number 0 is never valid on the wire.
						SilentOrbit.ProtocolBuffers.Key k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						if(k.Field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
						continue;
				}
			}
			
			return instance;
		}

		/// <summary>
		/// Reads a length-delimited stream into an existing instance.
		/// </summary>
		public static GuideRecord DeserializeLengthDelimited(Stream stream, GuideRecord instance)
		{
			// The prefix counts the bytes after itself, so adding the current position gives the
			// absolute end. For example, a prefix of 3 that ends at position 10 gives an end of
			// 13.
			long len = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			len += stream.Position;
			while(true)
			{
				// Stopping exactly at the end is the normal exit. Being past it means a field ran
				// over the declared length.
				if (stream.Position >= len)
				{
					if (stream.Position == len)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}

				int b = stream.ReadByte();
				// Unlike the unbounded reader, hitting end of stream before the declared length is
				// an error.
				if (b == -1)
					throw new System.IO.EndOfStreamException();

				switch (b)
				{
					case 8: 
						instance.Val = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasVal = true;
						continue;
					default:
						SilentOrbit.ProtocolBuffers.Key k = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
						if(k.Field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, k);
						continue;
				}
			}

			return instance;
		}
		
		/// <summary>
		/// Writes the instance to the stream.
		/// </summary>
		public static void Serialize(Stream stream, GuideRecord instance)
		{
			// Val is written even when hasVal is false, so an unset value goes out as 0.
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Val);
		}
		
		public static byte[] SerializeToBytes(GuideRecord instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		#endregion
		
		public const int ValFieldID = 1;
		
	}

}
