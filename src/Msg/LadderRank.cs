/*
 * Reads and writes a message in protocol buffers wire format that holds a repeated list of
 * LadderDB entries plus two unsigned integers. The list travels as field 1 with wire type 2 (key
 * 10). Each entry is framed by its own varint length and parsed by
 * LadderDB.DeserializeLengthDelimited. Both deserialize loops create List when it is null and then
 * append to it, so reading into an instance that already has entries adds to them rather than
 * replacing them.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Msg
{
	public class LadderRank
	{
		public const int ListFieldID = 1;
		public const int UpdatetimeFieldID = 2;
		public const int TypeFieldID = 3;

		public bool hasList;
		public bool hasUpdatetime;
		public bool hasType;

		#region Public Properties


		public List<LadderDB> List{ get; set; }
		public uint Updatetime{ get; set; }
		public uint Type{ get; set; }
		#endregion

		public static LadderRank DeserializeLengthDelimited (Stream stream)
		{
			var instance = new LadderRank ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static LadderRank Deserialize (Stream stream)
		{
			var instance = new LadderRank ();
			Deserialize (stream, instance);
			return instance;
		}

		public static LadderRank Deserialize (byte[] buffer)
		{
			var instance = new LadderRank ();
			using (var ms = new MemoryStream(buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static LadderRank Deserialize (byte[] buffer, LadderRank instance)
		{
			using (var ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static LadderRank Deserialize (Stream stream, LadderRank instance)
		{
			// Because the list is created only when missing, existing entries are kept, and a
			// message with no entries still returns an empty, non-null List.
			if (instance.List == null)
				instance.List = new List<LadderDB>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
				default:
					Key key = ProtocolParser.ReadKey ((byte)keyByte, stream);
					if (key.Field == 0)
						throw new IOException ("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey (stream, key);
					continue;
				// Key 10 is 1<<3|2. Each occurrence is one length-prefixed element, so a repeated
				// field appears as repeated keys.
				case 10:
					instance.List.Add(LadderDB.DeserializeLengthDelimited(stream));
					instance.hasList = true;
					continue;
				case 16:
					instance.Updatetime = ProtocolParser.ReadUInt32 (stream);
					instance.hasUpdatetime = true;
					continue;
				case 24:
					instance.Type = ProtocolParser.ReadUInt32 (stream);
					instance.hasType = true;
					continue;
				}
			}	
		
			return instance;
		}


		public static LadderRank DeserializeLengthDelimited(Stream stream, LadderRank instance)
		{
			if (instance.List == null)
				instance.List = new List<LadderDB>();
			// limit counts bytes from the position just after the length varint; for a prefix of
			// 20 whose varint ends at position 3, reading stops at 23.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new IOException ("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
					continue;
				case 10:
					instance.List.Add(LadderDB.DeserializeLengthDelimited(stream));
					instance.hasList = true;
					continue;
				case 16:
					instance.Updatetime = ProtocolParser.ReadUInt32 (stream);
					instance.hasUpdatetime = true;
					continue;
				case 24:
					instance.Type = ProtocolParser.ReadUInt32 (stream);
					instance.hasType = true;
					continue;
				}
			}

			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
			return instance;
		}


		public static void Serialize(Stream stream, LadderRank instance)
		{
			// A null List writes no field-1 keys at all, and neither does an empty one, so both
			// decode back to an empty List.
			if (instance.List != null)
			{
				foreach (LadderDB element in instance.List)
				{
					stream.WriteByte(10);
					
					// Each element is first serialized into a scratch buffer because its byte
					// length must be written before its content.
					using (var ms = new MemoryStream())
					{
						LadderDB.Serialize(ms, element);
						uint length = (uint)ms.Length;
						ProtocolParser.WriteUInt32(stream, length);
						// GetBuffer returns the backing array, which may be longer than the data,
						// so only length bytes are copied.
						stream.Write(ms.GetBuffer(), 0, (int)length);
					}
					}
			}
			// Updatetime and Type are written even when they are zero or were never set.
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Updatetime);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Type);
		}

		public static byte[] SerializeToBytes(LadderRank instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
