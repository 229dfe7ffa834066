/*
 * Holds a repeated list of unsigned integers under field 1, encoded in protocol buffer wire format
 * with one tag per element. Readers append each value that follows tag 8 to Sysacts, creating the
 * list when it is null. Serialize emits tag 8 plus a varint for each element, in list order.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Msg
{
	public class AllSysAct
	{
		public const int SysactsFieldID = 1;
		public List<uint> Sysacts { get; set; }

		public bool hasSysacts;

		public AllSysAct()
		{
		}

		public static AllSysAct Deserialize(Stream stream)
		{
			AllSysAct instance = new AllSysAct();
			Deserialize(stream, instance);
			return instance;
		}

		public static AllSysAct DeserializeLengthDelimited(Stream stream)
		{
			AllSysAct instance = new AllSysAct();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static AllSysAct Deserialize(byte[] buffer)
		{
			AllSysAct instance = new AllSysAct();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static AllSysAct Deserialize(byte[] buffer, AllSysAct instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static AllSysAct Deserialize(Stream stream, AllSysAct instance)
		{
			// An existing list is kept and extended, so a reused instance accumulates values
			// across reads.
			if(instance.Sysacts == null)
				instance.Sysacts = new List<uint>();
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
						// Tag 8 is field 1 as a single varint. The packed form, tag 10, is not
						// matched here and goes to the skip path.
						if (num == 8)
						{
							instance.Sysacts.Add(ProtocolParser.ReadUInt32(stream));
							instance.hasSysacts = true;
							continue;
						}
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

		public static AllSysAct DeserializeLengthDelimited(Stream stream, AllSysAct instance)
		{
			if(instance.Sysacts == null)
				instance.Sysacts = new List<uint>();
			// For example, a prefix of 4 followed by 08 01 08 02 yields two elements, 1 and 2, and
			// stops exactly at the limit.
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
							instance.Sysacts.Add(ProtocolParser.ReadUInt32(stream));
							instance.hasSysacts = true;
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
			// A varint that runs past the end the prefix declared leaves Position beyond the
			// limit, which is reported here.
			if (stream.Position != num)
			{
				throw new System.InvalidOperationException("Read past max limit");
			}
			return instance;
		}

		public static void Serialize(Stream stream, AllSysAct instance)
		{
			if(instance.Sysacts != null)
			{
				// The values 1 and 300 produce 08 01 08 AC 02, and a null or empty list produces
				// nothing.
				foreach(var iter_Sysacts in instance.Sysacts)
				{
					stream.WriteByte(8);
					ProtocolParser.WriteUInt32(stream, iter_Sysacts);
				}
			}
		}

		public static byte[] SerializeToBytes(AllSysAct instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
