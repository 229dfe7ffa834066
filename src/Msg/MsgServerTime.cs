/*
 * Carries one unsigned value, Servertime, as protocol buffer field 1 (key byte 8, varint). The
 * readers accept it from a whole stream, a byte array or a length-prefixed frame, skipping any
 * unrecognised field. Serialize always writes the key and value, even when the value is zero.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgServerTime
	{
		public MsgServerTime()
		{
		}
	
		public uint Servertime { get; set; }
	
		public const int ServertimeFieldID = 1;
		/// <summary>
		/// True only after a reader has seen field 1. A fresh instance, or one decoded from input
		/// without that field, keeps false, with Servertime left at 0.
		/// </summary>
		public bool hasServertime;
	
		public static MsgServerTime Deserialize(Stream stream)
		{
			MsgServerTime instance = new MsgServerTime();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static MsgServerTime DeserializeLengthDelimited(Stream stream)
		{
			MsgServerTime instance = new MsgServerTime();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static MsgServerTime Deserialize(byte[] buffer)
		{
			MsgServerTime instance = new MsgServerTime();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static MsgServerTime Deserialize(byte[] buffer, MsgServerTime instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// An empty stream returns the instance unchanged, since the first ReadByte gives -1 and
		/// the loop ends.
		/// </summary>
		public static MsgServerTime Deserialize(Stream stream, MsgServerTime instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					case 8:
						instance.Servertime = ProtocolParser.ReadUInt32(stream);
						instance.hasServertime = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
	
			return instance;
		}
	
		public static MsgServerTime DeserializeLengthDelimited(Stream stream, MsgServerTime instance)
		{
			// Example: input 02 08 05 reads length 2 and leaves Position at 1, so limit is 3. The
			// loop then reads key 08 and value 5 and stops exactly at 3.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.Servertime = ProtocolParser.ReadUInt32(stream);
						instance.hasServertime = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
	
			return instance;
		}
		
		
	
		public static void Serialize(Stream stream, MsgServerTime instance)
		{
		    stream.WriteByte(0x8);
		    // Values under 128 give two bytes of output, e.g. 08 7F for 127.
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Servertime);	}
	
		public static byte[] SerializeToBytes(MsgServerTime instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
