/*
 * Reads and writes a Mails message: a repeated field 1 of Msg.Mail messages, each embedded with a
 * byte-count prefix. Parsing hands each tag-10 entry to Mail.DeserializeLengthDelimited and
 * appends the result to Maillist, skipping unknown fields. Writing serializes each Mail into a
 * scratch stream so that its length is known before its bytes are copied out.
 */
#pragma warning disable 1591, 0612, 3021
using scg = global::System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Msg
{
	
	public class Mails
	{
		public const int MaillistFieldID = 1;
		public bool hasMaillist;
		public global::System.Collections.Generic.List<global::Msg.Mail> Maillist { get; set; }
		public static Mails Deserialize(global::System.IO.Stream stream)
		{
			var instance = new Mails();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static Mails DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			Mails instance = new Mails();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static Mails Deserialize(byte[] buffer)
		{
			var instance = new Mails();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static Mails Deserialize(byte[] buffer, Mails instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		public static Mails Deserialize(global::System.IO.Stream stream, Mails instance)
		{
			// An existing list is kept and appended to, and a null list is replaced, so an empty
			// input yields an empty but non-null Maillist.
			if(instance.Maillist == null)
				instance.Maillist = new global::System.Collections.Generic.List<global::Msg.Mail>();
			while(true)
			{
				int n = stream.ReadByte();
				if (n == -1)
					break;
				switch(n)
				{
					// Tag 10 is field 1 with wire type 2. The Mail parser consumes the length
					// prefix and the Mail's bytes, leaving the stream positioned at the next tag.
					case 10:
					{
						instance.Maillist.Add(global::Msg.Mail.DeserializeLengthDelimited(stream));
					instance.hasMaillist = true;
						break;
					}
					default:
					{
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
						if(key.Field == 0)
							throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
					}
				}
			}
			
			return instance;
		}
		
		public static Mails DeserializeLengthDelimited(global::System.IO.Stream stream, Mails instance)
		{
			if(instance.Maillist == null)
				instance.Maillist = new global::System.Collections.Generic.List<global::Msg.Mail>();
			// The limit counts from just after the prefix. An end of stream inside the limit, or
			// reading past it, throws.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
			while(stream.Position < limit)
			{
				int n = stream.ReadByte();
				if (n == -1) throw new global::System.IO.EndOfStreamException();
				switch(n)
				{
					case 10:
					{
						instance.Maillist.Add(global::Msg.Mail.DeserializeLengthDelimited(stream));
					instance.hasMaillist = true;
						break;
					}
					default:
					{
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
						if(key.Field == 0)
							throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
					}
				}
			}
			if(stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(global::System.IO.Stream stream, Mails instance)
		{
			// A null list and an empty list both write nothing.
			if(instance.Maillist != null)
			{
				foreach(var element in instance.Maillist)
				{
					stream.WriteByte(10);
					// Mail.Serialize writes into msElem first so that its Length can be written as
					// a varint ahead of the bytes. For example, a 200-byte Mail is written as 0A
					// C8 01 followed by the 200 bytes.
					using (var msElem = new global::System.IO.MemoryStream())
					{
					global::Msg.Mail.Serialize(msElem, element);
					uint length= (uint)(msElem.Length);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					msElem.WriteTo(stream);
					}
				}
			}
		}
		public static byte[] SerializeToBytes(global::Msg.Mails instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
