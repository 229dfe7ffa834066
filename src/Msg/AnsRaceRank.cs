/*
 * Encodes and decodes a protocol buffer message with an unsigned rank in field 1 and a repeated
 * list of RaceRank entries in field 2. Every Deserialize overload ends in one of two loops: one
 * reads to the end of the stream, the other first reads a varint byte count and stops at that
 * boundary. Serialize writes the rank and then each entry, and SerializeToBytes returns the result
 * as an array.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Msg
{
	public class AnsRaceRank
	{
		public AnsRaceRank()
		{
		}
	
		public uint Myrank { get; set; }
	
		/// <summary>
		/// Null on construction. Both decode loops replace null with an empty list, so a decoded
		/// instance always has a list, possibly empty.
		/// </summary>
		public List<RaceRank> Friend { get; set; }
	
		public const int MyrankFieldID = 1;
		public bool hasMyrank;
		public const int FriendFieldID = 2;
		public bool hasFriend;
	
		public static AnsRaceRank Deserialize(Stream stream)
		{
			AnsRaceRank instance = new AnsRaceRank();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static AnsRaceRank DeserializeLengthDelimited(Stream stream)
		{
			AnsRaceRank instance = new AnsRaceRank();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static AnsRaceRank Deserialize(byte[] buffer)
		{
			AnsRaceRank instance = new AnsRaceRank();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static AnsRaceRank Deserialize(byte[] buffer, AnsRaceRank instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static AnsRaceRank Deserialize(Stream stream, AnsRaceRank instance)
		{
			if(instance.Friend == null)
				instance.Friend = new List<RaceRank>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					case 8:
						instance.Myrank = ProtocolParser.ReadUInt32(stream);
						instance.hasMyrank = true;
						continue;
					// 18 is field 2 with the length-delimited wire type (2 << 3 | 2). The entry
					// carries its own length prefix, which RaceRank.DeserializeLengthDelimited
					// consumes.
					case 18:
						instance.Friend.Add(RaceRank.DeserializeLengthDelimited(stream));
						instance.hasFriend = true;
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
	
		public static AnsRaceRank DeserializeLengthDelimited(Stream stream, AnsRaceRank instance)
		{
			if(instance.Friend == null)
				instance.Friend = new List<RaceRank>();
			long limit = ProtocolParser.ReadUInt32(stream);
			// Position must be readable, so this path needs a seekable stream such as
			// MemoryStream. Example: a prefix byte 06 read from position 0 leaves Position at 1,
			// giving limit 7.
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.Myrank = ProtocolParser.ReadUInt32(stream);
						instance.hasMyrank = true;
						continue;
					case 18:
						instance.Friend.Add(RaceRank.DeserializeLengthDelimited(stream));
						instance.hasFriend = true;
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
		
		
	
		public static void Serialize(Stream stream, AnsRaceRank instance)
		{
		    stream.WriteByte(0x8);
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Myrank);
			if(instance.Friend != null)
			{
				foreach (var element in instance.Friend)
				{
					stream.WriteByte(0x12);
					// Each entry is first written to a scratch stream because its length prefix
					// must come before it and is not known until it is written. Example: a
					// RaceRank with null strings and zero numbers serializes to 6 bytes, so the
					// output gets 0x12, 0x06 and then those bytes.
					using (var msElement = new MemoryStream())
					{
						RaceRank.Serialize(msElement, element);
						uint length = (uint)msElement.Length;
						ProtocolParser.WriteUInt32(stream, length);
						// GetBuffer can return an array longer than the data, so only the first
						// length bytes are copied.
						stream.Write(msElement.GetBuffer(), 0, (int)length);
					}
				}
			}	}
	
		public static byte[] SerializeToBytes(AnsRaceRank instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
