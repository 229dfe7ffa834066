/*
 * Wraps a repeated list of Act records under field 1 in protocol buffer wire format. The readers
 * append each tag-10 entry, decoded by Act.DeserializeLengthDelimited. Serialize writes each Act
 * through Act.Serialize into a scratch stream, so its byte length can be written before it.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Msg
{
	public class AllUserAct
	{
		public const int ActsFieldID = 1;
		public List<Act> Acts { get; set; }

		public bool hasActs;

		public AllUserAct()
		{
		}

		public static AllUserAct Deserialize(Stream stream)
		{
			AllUserAct instance = new AllUserAct();
			Deserialize(stream, instance);
			return instance;
		}

		public static AllUserAct DeserializeLengthDelimited(Stream stream)
		{
			AllUserAct instance = new AllUserAct();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static AllUserAct Deserialize(byte[] buffer)
		{
			AllUserAct instance = new AllUserAct();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static AllUserAct Deserialize(byte[] buffer, AllUserAct instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static AllUserAct Deserialize(Stream stream, AllUserAct instance)
		{
			// The list is created only when it is null, so a reused instance appends new Acts
			// after its existing ones.
			if(instance.Acts == null)
				instance.Acts = new List<Act>();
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
						if (num == 10)
						{
							// The nested reader takes its length prefix from the stream and must
							// end exactly at that length, so an exception from one malformed Act
							// stops the whole list.
							instance.Acts.Add(Act.DeserializeLengthDelimited(stream));
							instance.hasActs = true;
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

		public static AllUserAct DeserializeLengthDelimited(Stream stream, AllUserAct instance)
		{
			if(instance.Acts == null)
				instance.Acts = new List<Act>();
			// The outer limit bounds this loop, while each nested Act checks its own limit inside
			// it.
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
						if (num2 == 10)
						{
							instance.Acts.Add(Act.DeserializeLengthDelimited(stream));
							instance.hasActs = true;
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

		public static void Serialize(Stream stream, AllUserAct instance)
		{
			// A null or empty list writes no bytes.
			if(instance.Acts != null)
			{
				foreach(var iter_Acts in instance.Acts)
				{
					stream.WriteByte(10);
					using(var ms = new MemoryStream())
					{
						Act.Serialize(ms, iter_Acts);
						// An Act with all default values serializes to 16 bytes, so its entry is
						// 0A 10 followed by those 16 bytes.
						uint num = (uint)ms.Length;
						ProtocolParser.WriteUInt32(stream, num);
						// Only Length bytes of the scratch buffer are copied, because GetBuffer
						// may return extra capacity.
						stream.Write(ms.GetBuffer(), 0, (int)ms.Length);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(AllUserAct instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
