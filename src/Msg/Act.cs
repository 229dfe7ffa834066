/*
 * Maps a record of six unsigned integers and two booleans, field numbers 1 to 8, to and from
 * protocol buffer wire format. One reader consumes a stream to its end; the length-delimited
 * reader stops at a varint byte count. The byte-array overloads wrap a MemoryStream and call the
 * stream reader. Serialize writes every field whatever the has flags say, and SerializeToBytes
 * collects that output. AllUserAct reads nested Acts through DeserializeLengthDelimited.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class Act
	{
		/// <summary>
		/// Each tag byte used below is the field ID shifted left three bits with wire type 0
		/// (varint), so field 1 is tag 8 and field 8 is tag 64.
		/// </summary>
		public const int CidFieldID = 1;
		public uint Cid { get; set; }

		public const int ActidFieldID = 2;
		public uint Actid { get; set; }

		public const int DiffFieldID = 3;
		public uint Diff { get; set; }

		public const int StateFieldID = 4;
		public uint State { get; set; }

		public const int EvnumFieldID = 5;
		public uint Evnum { get; set; }

		public const int IsNewFieldID = 6;
		public bool IsNew { get; set; }

		public const int DirtyFieldID = 7;
		public bool Dirty { get; set; }

		public const int LastLoginFieldID = 8;
		public uint LastLogin { get; set; }

		/// <summary>
		/// The readers set these flags when the matching field appears in the input, and Serialize
		/// ignores them. A field absent from the input keeps its existing value, and its flag is
		/// left unchanged.
		/// </summary>
		public bool hasCid;

		public bool hasActid;

		public bool hasDiff;

		public bool hasState;

		public bool hasEvnum;

		public bool hasIsNew;

		public bool hasDirty;

		public bool hasLastLogin;

		public Act()
		{
		}

		public static Act Deserialize(Stream stream)
		{
			Act instance = new Act();
			Deserialize(stream, instance);
			return instance;
		}

		public static Act DeserializeLengthDelimited(Stream stream)
		{
			Act instance = new Act();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Act Deserialize(byte[] buffer)
		{
			Act instance = new Act();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Act Deserialize(byte[] buffer, Act instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		/// <summary>
		/// Reads tag bytes until ReadByte returns -1, and a field seen twice keeps its last value.
		/// When this reads into a reused instance, fields missing from the input keep their earlier
		/// values.
		/// </summary>
		public static Act Deserialize(Stream stream, Act instance)
		{
			while (true)
			{
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				switch (num)
				{
					case 8:
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.Actid = ProtocolParser.ReadUInt32(stream);
						instance.hasActid = true;
						continue;
					case 24:
						instance.Diff = ProtocolParser.ReadUInt32(stream);
						instance.hasDiff = true;
						continue;
					case 32:
						instance.State = ProtocolParser.ReadUInt32(stream);
						instance.hasState = true;
						continue;
					case 40:
						instance.Evnum = ProtocolParser.ReadUInt32(stream);
						instance.hasEvnum = true;
						continue;
					case 48:
						instance.IsNew = ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 56:
						instance.Dirty = ProtocolParser.ReadBool(stream);
						instance.hasDirty = true;
						continue;
					case 64:
						instance.LastLogin = ProtocolParser.ReadUInt32(stream);
						instance.hasLastLogin = true;
						continue;
				}
				// A byte outside the known tags is parsed as a full key, which may continue into
				// later bytes, and its value is skipped by wire type. Field 0 cannot appear in
				// valid input, so it is rejected.
				Key key = ProtocolParser.ReadKey((byte)num, stream);
				uint field = key.Field;
				if (field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static Act DeserializeLengthDelimited(Stream stream, Act instance)
		{
			// The prefix counts bytes from just after itself: a prefix of 16 read at position 4
			// ends at position 5, so the limit is 21. The stream's Position must be readable.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					// Running out of bytes before the limit means the prefix promised more than
					// the stream holds.
					throw new EndOfStreamException();
				}
				switch (num2)
				{
					case 8:
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.Actid = ProtocolParser.ReadUInt32(stream);
						instance.hasActid = true;
						continue;
					case 24:
						instance.Diff = ProtocolParser.ReadUInt32(stream);
						instance.hasDiff = true;
						continue;
					case 32:
						instance.State = ProtocolParser.ReadUInt32(stream);
						instance.hasState = true;
						continue;
					case 40:
						instance.Evnum = ProtocolParser.ReadUInt32(stream);
						instance.hasEvnum = true;
						continue;
					case 48:
						instance.IsNew = ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 56:
						instance.Dirty = ProtocolParser.ReadBool(stream);
						instance.hasDirty = true;
						continue;
					case 64:
						instance.LastLogin = ProtocolParser.ReadUInt32(stream);
						instance.hasLastLogin = true;
						continue;
				}
				Key key = ProtocolParser.ReadKey((byte)num2, stream);
				uint field = key.Field;
				if (field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			// Position beyond the limit means the last field crossed the declared end, so the
			// prefix and the content disagree.
			if (stream.Position != num)
			{
				throw new System.InvalidOperationException("Read past max limit");
			}
			return instance;
		}

		public static void Serialize(Stream stream, Act instance)
		{
			// With every value at its default this writes 16 bytes: eight tags, each followed by a
			// one-byte zero varint.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Cid);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Actid);
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Diff);
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.State);
			stream.WriteByte(40);
			ProtocolParser.WriteUInt32(stream, instance.Evnum);
			stream.WriteByte(48);
			ProtocolParser.WriteBool(stream, instance.IsNew);
			stream.WriteByte(56);
			ProtocolParser.WriteBool(stream, instance.Dirty);
			stream.WriteByte(64);
			ProtocolParser.WriteUInt32(stream, instance.LastLogin);
		}

		public static byte[] SerializeToBytes(Act instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
