/*
 * Reads and writes a record of six unsigned integers and one string in protocol buffers wire
 * format; RemLadder nests these records as its list entries. The deserializers decode each known
 * key into a property and set its has flag, and they skip any other field. They either run to the
 * end of the stream or stop at a byte count read from a leading varint. Serialize emits the fields
 * in field-number order, writing every integer unconditionally and the string only when it is not
 * null.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Text;

namespace Msg
{
	public class MsgLadder
	{
		/// <summary>
		/// The switch keys are field&lt;&lt;3 plus the wire type. The varints use type 0, from Cid
		/// at 8 up to Rank at 56. Name uses type 2, so its key is 3&lt;&lt;3|2 = 26.
		/// </summary>
		public const int CidFieldID = 1;
		public const int LvFieldID = 2;
		public const int NameFieldID = 3;
		public const int RacemapFieldID = 4;
		public const int CurcarFieldID = 5;
		public const int TimeFieldID = 6;
		public const int RankFieldID = 7;

		/// <summary>
		/// These flags record which fields a deserializer saw. They start false and are not reset
		/// between reads of a reused instance.
		/// </summary>
		public bool hasCid;
		public bool hasLv;
		public bool hasName;
		public bool hasRacemap;
		public bool hasCurcar;
		public bool hasTime;
		public bool hasRank;

		#region Public Properties


		public uint Cid{ get; set; }
		public uint Lv{ get; set; }
		/// <summary>
		/// Name stays null after deserialization unless key 26 appears.
		/// </summary>
		public string Name{ get; set; }
		public uint Racemap{ get; set; }
		public uint Curcar{ get; set; }
		public uint Time{ get; set; }
		public uint Rank{ get; set; }
		#endregion

		public static MsgLadder DeserializeLengthDelimited (Stream stream)
		{
			var instance = new MsgLadder ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static MsgLadder Deserialize (Stream stream)
		{
			var instance = new MsgLadder ();
			Deserialize (stream, instance);
			return instance;
		}

		public static MsgLadder Deserialize (byte[] buffer)
		{
			var instance = new MsgLadder ();
			using (var ms = new MemoryStream(buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static MsgLadder Deserialize (byte[] buffer, MsgLadder instance)
		{
			using (var ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static MsgLadder Deserialize (Stream stream, MsgLadder instance)
		{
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
				case 8:
					instance.Cid = ProtocolParser.ReadUInt32 (stream);
					instance.hasCid = true;
					continue;
				case 16:
					instance.Lv = ProtocolParser.ReadUInt32 (stream);
					instance.hasLv = true;
					continue;
				case 26:
					// ReadString consumes a length-prefixed value, the same layout that Serialize
					// writes with WriteBytes.
					instance.Name = ProtocolParser.ReadString (stream);
					instance.hasName = true;
					continue;
				case 32:
					instance.Racemap = ProtocolParser.ReadUInt32 (stream);
					instance.hasRacemap = true;
					continue;
				case 40:
					instance.Curcar = ProtocolParser.ReadUInt32 (stream);
					instance.hasCurcar = true;
					continue;
				case 48:
					instance.Time = ProtocolParser.ReadUInt32 (stream);
					instance.hasTime = true;
					continue;
				case 56:
					instance.Rank = ProtocolParser.ReadUInt32 (stream);
					instance.hasRank = true;
					continue;
				}
			}	
		
			return instance;
		}


		public static MsgLadder DeserializeLengthDelimited(Stream stream, MsgLadder instance)
		{
			// The length counts only the bytes after its own varint; a record holding only Cid 1
			// is prefixed with 2 and followed by 0x08 0x01.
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
				case 8:
					instance.Cid = ProtocolParser.ReadUInt32 (stream);
					instance.hasCid = true;
					continue;
				case 16:
					instance.Lv = ProtocolParser.ReadUInt32 (stream);
					instance.hasLv = true;
					continue;
				case 26:
					instance.Name = ProtocolParser.ReadString (stream);
					instance.hasName = true;
					continue;
				case 32:
					instance.Racemap = ProtocolParser.ReadUInt32 (stream);
					instance.hasRacemap = true;
					continue;
				case 40:
					instance.Curcar = ProtocolParser.ReadUInt32 (stream);
					instance.hasCurcar = true;
					continue;
				case 48:
					instance.Time = ProtocolParser.ReadUInt32 (stream);
					instance.hasTime = true;
					continue;
				case 56:
					instance.Rank = ProtocolParser.ReadUInt32 (stream);
					instance.hasRank = true;
					continue;
				}
			}

			// Reaching this check with Position beyond limit means the last field straddled the
			// declared end.
			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
			return instance;
		}


		public static void Serialize(Stream stream, MsgLadder instance)
		{
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Cid);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Lv);
			// A null Name writes no key, so a reader leaves Name null and hasName false; an empty
			// string still writes key 26 with length 0.
			if (instance.Name != null)
			{
				stream.WriteByte(26);
				// The string goes out as UTF-8 bytes with a varint length prefix, which matches
				// the length-prefixed read under key 26.
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
			}
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.Racemap);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt32(stream, instance.Curcar);
			stream.WriteByte(48);
			ProtocolParser.WriteUInt32(stream, instance.Time);
			stream.WriteByte(56);
			ProtocolParser.WriteUInt32(stream, instance.Rank);
		}

		/// <summary>
		/// ToArray copies only the written bytes, unlike GetBuffer, so the result carries no
		/// trailing unused capacity.
		/// </summary>
		public static byte[] SerializeToBytes(MsgLadder instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
