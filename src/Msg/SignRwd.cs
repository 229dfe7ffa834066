/*
 * Carries one reward id as varint field 1 and converts it to and from the protocol buffers wire
 * format. One reader runs to the end of the stream, and the other stops at a length prefix.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;


namespace Msg
{
	/// <summary>
	/// 签到领奖请求
	/// </summary>
	public class SignRwd
	{
		public const int RwdidFieldID = 1;
		/// <summary>
		/// Set only when a read meets key 8; Serialize ignores it.
		/// </summary>
		public bool hasRwdid;
		/// <summary>
		/// 签到奖励
		/// </summary>
		public uint Rwdid { get; set; }

		public SignRwd()
		{
		}


		public static SignRwd Deserialize(Stream stream)
		{
			SignRwd instance = new SignRwd();
			Deserialize(stream, instance);
			return instance;
		}

		public static SignRwd DeserializeLengthDelimited(Stream stream)
		{
			SignRwd instance = new SignRwd();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SignRwd Deserialize(byte[] buffer)
		{
			SignRwd instance = new SignRwd();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static SignRwd Deserialize(byte[] buffer, SignRwd instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static SignRwd Deserialize(Stream stream, SignRwd instance)
		{
			while (true)
			{
				// End of stream is the normal exit here, so an empty input yields Rwdid 0 with
				// hasRwdid false.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
						instance.Rwdid = ProtocolParser.ReadUInt32(stream);
						instance.hasRwdid = true;
						continue;
				}
				
				// Keys other than 8 are decoded in full and their values skipped; field number 0
				// is treated as a corrupt stream.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}

		public static SignRwd DeserializeLengthDelimited(Stream stream, SignRwd instance)
		{
			// The limit is an absolute offset, the prefix plus the position right after it, so the
			// stream must have a readable Position.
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
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (keyByte)
				{
					case 8:
						instance.Rwdid = ProtocolParser.ReadUInt32(stream);
						instance.hasRwdid = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;			
		}

		public static void Serialize(Stream stream, SignRwd instance)
		{
			// Rwdid is always written, even when it is 0, so a default instance serializes to the
			// two bytes 08 00.
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt32(stream, instance.Rwdid);
		}

		public static byte[] SerializeToBytes(SignRwd instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

	}

}
