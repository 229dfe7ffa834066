/*
 * Carries one string, a friend's openid, as length-delimited field 1 under key 10, and converts it
 * to and from the protocol buffers wire format. Reads go through ProtocolParser.ReadString, and
 * writes encode the string as UTF-8 behind a length prefix.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Text;


namespace Msg
{
	/// <summary>
	/// 拜访朋友车库请求
	/// </summary>
	public class VisitFriend
	{
		public const int OpenidFieldID = 1;
		/// <summary>
		/// True only after a read meets key 10; a message without that field leaves Openid null.
		/// </summary>
		public bool hasOpenid;
		/// <summary>
		/// 好友openid
		/// </summary>
		public string Openid { get; set; }

		public VisitFriend()
		{
		}


		public static VisitFriend Deserialize(Stream stream)
		{
			VisitFriend instance = new VisitFriend();
			Deserialize(stream, instance);
			return instance;
		}

		public static VisitFriend DeserializeLengthDelimited(Stream stream)
		{
			VisitFriend instance = new VisitFriend();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static VisitFriend Deserialize(byte[] buffer)
		{
			VisitFriend instance = new VisitFriend();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static VisitFriend Deserialize(byte[] buffer, VisitFriend instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static VisitFriend Deserialize(Stream stream, VisitFriend instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key 10 is field 1 with wire type 2, which means a length followed by that
					// many bytes.
					case 10:
						instance.Openid = ProtocolParser.ReadString(stream);
						instance.hasOpenid = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}

		public static VisitFriend DeserializeLengthDelimited(Stream stream, VisitFriend instance)
		{
			// The limit is absolute, the message length plus the position just after the prefix,
			// so the stream must support Position.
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
					case 10:
						instance.Openid = ProtocolParser.ReadString(stream);
						instance.hasOpenid = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;			
		}

		public static void Serialize(Stream stream, VisitFriend instance)
		{
			// A null Openid is left out entirely and reads back as null with hasOpenid false. An
			// empty string is still written, as 0A 00, and "ab" becomes 0A 02 61 62.
			if (instance.Openid != null)
			{
				stream.WriteByte((byte)10);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Openid));
			}
		}

		public static byte[] SerializeToBytes(VisitFriend instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

	}

}
