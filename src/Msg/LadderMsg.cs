/*
 * Reads and writes a flat record of five unsigned integers in the protocol buffers wire format,
 * using SilentOrbit's ProtocolParser for varints and keys. Every public deserializer funnels into
 * one of two loops. Deserialize(Stream, instance) consumes keys until the stream ends.
 * DeserializeLengthDelimited first reads a varint byte count and stops at that boundary, which is
 * how the record is read when it is nested inside another message. Each field that is read sets
 * its matching has flag, and Serialize writes all five fields whatever those flags say.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
	public class LadderMsg
	{
		/// <summary>
		/// A key byte is the field number shifted left three bits combined with the wire type, so
		/// field 1 as a varint is 1&lt;&lt;3|0 = 8 and field 5 is 40, matching the case labels
		/// below.
		/// </summary>
		public const int CidFieldID = 1;
		public const int RankFieldID = 2;
		public const int WinStreakFieldID = 3;
		public const int NumFieldID = 4;
		public const int TimeFieldID = 5;

		/// <summary>
		/// Only the deserializers set these, and nothing clears them, so a reused instance keeps
		/// flags from earlier reads; Serialize does not consult them.
		/// </summary>
		public bool hasCid;
		public bool hasRank;
		public bool hasWinStreak;
		public bool hasNum;
		public bool hasTime;

		#region Public Properties


		public uint Cid{ get; set; }
		public uint Rank{ get; set; }

		/// <summary>
		/// 连胜次数
		/// </summary>
		public uint WinStreak{ get; set; }

		public uint Num{ get; set; }

		/// <summary>
		/// 时间
		/// </summary>
		public uint Time{ get; set; }
		#endregion

		public static LadderMsg DeserializeLengthDelimited (Stream stream)
		{
			var instance = new LadderMsg ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static LadderMsg Deserialize (Stream stream)
		{
			var instance = new LadderMsg ();
			Deserialize (stream, instance);
			return instance;
		}

		public static LadderMsg Deserialize (byte[] buffer)
		{
			var instance = new LadderMsg ();
			using (var ms = new MemoryStream(buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static LadderMsg Deserialize (byte[] buffer, LadderMsg instance)
		{
			using (var ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static LadderMsg Deserialize (Stream stream, LadderMsg instance)
		{
			while (true)
			{
				// Reaching the end of the stream is the only normal exit, because a top-level
				// message carries no length of its own.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
				// Any other key, including multi-byte keys for high field numbers, is decoded and
				// its value skipped so unknown fields do not abort the read; field 0 cannot occur
				// in well-formed data.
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
					instance.Rank = ProtocolParser.ReadUInt32 (stream);
					instance.hasRank = true;
					continue;
				case 24:
					instance.WinStreak = ProtocolParser.ReadUInt32 (stream);
					instance.hasWinStreak = true;
					continue;
				case 32:
					instance.Num = ProtocolParser.ReadUInt32 (stream);
					instance.hasNum = true;
					continue;
				case 40:
					instance.Time = ProtocolParser.ReadUInt32 (stream);
					instance.hasTime = true;
					continue;
				}
			}	
		
			return instance;
		}


		public static LadderMsg DeserializeLengthDelimited(Stream stream, LadderMsg instance)
		{
			// Example: if the prefix byte 0x05 sits at position 0, Position is 1 after reading it,
			// so limit = 6; the stream must support Position.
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
					instance.Rank = ProtocolParser.ReadUInt32 (stream);
					instance.hasRank = true;
					continue;
				case 24:
					instance.WinStreak = ProtocolParser.ReadUInt32 (stream);
					instance.hasWinStreak = true;
					continue;
				case 32:
					instance.Num = ProtocolParser.ReadUInt32 (stream);
					instance.hasNum = true;
					continue;
				case 40:
					instance.Time = ProtocolParser.ReadUInt32 (stream);
					instance.hasTime = true;
					continue;
				}
			}

			// When a field's value runs past limit, Position ends up greater than limit, and that
			// is caught here rather than by the loop condition.
			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
			return instance;
		}


		public static void Serialize(Stream stream, LadderMsg instance)
		{
			// Zero values are still written, so the output always holds all five keys.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Cid);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Rank);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.WinStreak);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.Num);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt32(stream, instance.Time);
		}

		public static byte[] SerializeToBytes(LadderMsg instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
