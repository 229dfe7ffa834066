/*
 * Encodes and decodes a repeated list of Task messages under field 1 in protocol buffer wire
 * format, with the same layout as AddTasks. Every tag-10 entry is decoded by
 * Task.DeserializeLengthDelimited and appended. For each element in order, Serialize emits tag 10,
 * the varint byte count and the task bytes.
 */
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Msg
{
	public class DelTasks
	{
		public const int TasksFieldID = 1;
		public List<Task> Tasks { get; set; }

		public bool hasTasks;

		public DelTasks()
		{
		}

		public static DelTasks Deserialize(Stream stream)
		{
			DelTasks instance = new DelTasks();
			Deserialize(stream, instance);
			return instance;
		}

		public static DelTasks DeserializeLengthDelimited(Stream stream)
		{
			DelTasks instance = new DelTasks();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static DelTasks Deserialize(byte[] buffer)
		{
			DelTasks instance = new DelTasks();
			using (MemoryStream ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static DelTasks Deserialize(byte[] buffer, DelTasks instance)
		{
			using (MemoryStream ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static DelTasks Deserialize(Stream stream, DelTasks instance)
		{
			// An existing list is kept, so decoding into a reused instance adds to the tasks it
			// already holds.
			if(instance.Tasks == null)
				instance.Tasks = new List<Task>();
			while (true)
			{
				// Reading ends only at end of stream, so the stream must contain nothing after
				// this message.
				int num = stream.ReadByte();
				if (num == -1)
				{
					break;
				}
				switch (num)
				{
					default:
						// Tag 10 is field 1 with wire type 2. Other tags are parsed as keys and
						// their values are skipped.
						if (num == 10)
						{
							instance.Tasks.Add(Task.DeserializeLengthDelimited(stream));
							instance.hasTasks = true;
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

		public static DelTasks DeserializeLengthDelimited(Stream stream, DelTasks instance)
		{
			if(instance.Tasks == null)
				instance.Tasks = new List<Task>();
			// For example, a prefix of 0 sets the limit to the current position, so the loop does
			// not run and the list stays as it was.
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
							instance.Tasks.Add(Task.DeserializeLengthDelimited(stream));
							instance.hasTasks = true;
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
			// Overshooting the limit means a nested entry claimed more bytes than this message
			// declared.
			if (stream.Position != num)
			{
				throw new System.InvalidOperationException("Read past max limit");
			}
			return instance;
		}

		public static void Serialize(Stream stream, DelTasks instance)
		{
			if(instance.Tasks != null)
			{
				foreach(var iter_Tasks in instance.Tasks)
				{
					stream.WriteByte(10);
					using(var ms = new MemoryStream())
					{
						Task.Serialize(ms, iter_Tasks);
						// The scratch stream gives the exact task size needed for the prefix
						// before any task bytes are written.
						uint num = (uint)ms.Length;
						ProtocolParser.WriteUInt32(stream, num);
						stream.Write(ms.GetBuffer(), 0, (int)ms.Length);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(DelTasks instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
