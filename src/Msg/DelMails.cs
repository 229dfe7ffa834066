/*
 * Reads and writes a DelMails message whose only field is a repeated list of uint ids, field 1.
 * The stream overloads append each tag-8 varint to Mailids and skip any other field. Serialize
 * emits one tag byte and one varint per id, and the byte-array methods wrap a MemoryStream around
 * these.
 */
#pragma warning disable 1591, 0612, 3021
using scg = global::System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Msg
{
	
	public class DelMails
	{
		public const int MailidsFieldID = 1;
		public bool hasMailids;
		public global::System.Collections.Generic.List<uint> Mailids { get; set; }
		public static DelMails Deserialize(global::System.IO.Stream stream)
		{
			var instance = new DelMails();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static DelMails DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			DelMails instance = new DelMails();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static DelMails Deserialize(byte[] buffer)
		{
			var instance = new DelMails();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static DelMails Deserialize(byte[] buffer, DelMails instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		public static DelMails Deserialize(global::System.IO.Stream stream, DelMails instance)
		{
			// Parsing appends to any list already present, so ids from an earlier parse into the
			// same instance remain. Input with no ids still leaves a non-null, empty list.
			if(instance.Mailids == null)
				instance.Mailids = new global::System.Collections.Generic.List<uint>();
			while(true)
			{
				int n = stream.ReadByte();
				if (n == -1)
					break;
				switch(n)
				{
					// Each id arrives as its own tag-8 entry (field 1, varint), so the bytes 08 03
					// 08 07 yield ids 3 and 7 in that order. Duplicate ids are kept.
					case 8:
					{
						instance.Mailids.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
					instance.hasMailids = true;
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
		
		public static DelMails DeserializeLengthDelimited(global::System.IO.Stream stream, DelMails instance)
		{
			if(instance.Mailids == null)
				instance.Mailids = new global::System.Collections.Generic.List<uint>();
			// The limit is taken after the varint prefix has been consumed. Reading stops at the
			// limit, and overshooting it throws below.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
			while(stream.Position < limit)
			{
				int n = stream.ReadByte();
				if (n == -1) throw new global::System.IO.EndOfStreamException();
				switch(n)
				{
					case 8:
					{
						instance.Mailids.Add(global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
					instance.hasMailids = true;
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
		
		public static void Serialize(global::System.IO.Stream stream, DelMails instance)
		{
			// Writes the ids unpacked, one tag per element, with no length prefix. A null or empty
			// list writes zero bytes, and ids 3 and 7 become 08 03 08 07.
			if(instance.Mailids != null)
			{
				foreach(var element in instance.Mailids)
				{
					stream.WriteByte(8);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) element);
				}
			}
		}
		public static byte[] SerializeToBytes(global::Msg.DelMails instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
