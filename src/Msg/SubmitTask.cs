/*
 * Encodes a message with a single unsigned integer, Id, as field 1 in protocol buffer wire format.
 * The stream reader runs to end of stream, and the length-delimited reader stops at the prefixed
 * byte count. Serialize writes the Id whether or not it was set.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class SubmitTask
	{
		public const int IdFieldID = 1;
		public uint Id { get; set; }

		/// <summary>
		/// True only after a reader has seen tag 8; Serialize does not check it.
		/// </summary>
		public bool hasId;

		public SubmitTask()
		{
		}

		public static SubmitTask Deserialize(Stream stream)
		{
			SubmitTask instance = new SubmitTask();
			Deserialize(stream, instance);
			return instance;
		}

		public static SubmitTask DeserializeLengthDelimited(Stream stream)
		{
			SubmitTask instance = new SubmitTask();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static SubmitTask Deserialize(byte[] buffer)
		{
			SubmitTask instance = new SubmitTask();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SubmitTask Deserialize(byte[] buffer, SubmitTask instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static SubmitTask Deserialize(Stream stream, SubmitTask instance)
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
					default:
						// Tag 8 is field 1 with varint encoding, and if it appears more than once
						// the last value wins.
						if (num == 8)
						{
							instance.Id = ProtocolParser.ReadUInt32(stream);
							instance.hasId = true;
							continue;
						}
						// Any other key is parsed and its value skipped, so input that carries
						// extra fields still decodes. Field 0 is rejected.
						Key key = ProtocolParser.ReadKey((byte)num, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			return instance;
		}

		public static SubmitTask DeserializeLengthDelimited(Stream stream, SubmitTask instance)
		{
			// The limit is measured from just after the prefix, so a prefix of 2 covering 08 05
			// yields Id 5 and ends exactly at the limit.
			long num = (long)ProtocolParser.ReadUInt32(stream);
			num += stream.Position;
			while (stream.Position < num)
			{
				int num2 = stream.ReadByte();
				if (num2 == -1)
				{
					throw new EndOfStreamException();
				}
				switch (num2)
				{
					default:
						if (num2 == 8)
						{
							instance.Id = ProtocolParser.ReadUInt32(stream);
							instance.hasId = true;
							continue;
						}
						Key key = ProtocolParser.ReadKey((byte)num2, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			if (stream.Position != num)
			{
				throw new System.InvalidOperationException("Read past max limit");
			}
			return instance;
		}

		public static void Serialize(Stream stream, SubmitTask instance)
		{
			// An Id of 0 still takes two bytes, 08 00, and an Id of 300 becomes 08 AC 02.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Id);
		}

		public static byte[] SerializeToBytes(SubmitTask instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
