/*
 * Reads and writes two protocol buffer messages: Task, a record of eight scalar fields, and
 * AnsTaskData, which holds a repeated field of Tasks. The byte-array and instance-creating entry
 * points of each type create an instance or wrap a MemoryStream, then pass the work to the stream
 * overloads. Those overloads loop over tag bytes, store each recognised field and set its has
 * flag, and skip unknown fields. AnsTaskData parses each embedded Task through
 * Task.DeserializeLengthDelimited. To write a Task, it first runs Task.Serialize into a scratch
 * stream so that the Task's byte count can be written ahead of its bytes.
 */
#pragma warning disable 1591, 0612, 3021
using scg = global::System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
namespace Msg
{
	
	/// <summary>
	/// The field IDs 1 to 8 below match the tag bytes that the parsers switch on. A tag is the
	/// field number × 8 plus the wire type, and every field here uses wire type 0 (varint), so
	/// Evnum, field 5, has tag 40.
	/// </summary>
	public class Task
	{
		public const int CidFieldID = 1;
		/// <summary>
		/// The parsers set a has flag to true when they read its field, and nothing in this code
		/// ever clears one; Serialize does not consult the flags.
		/// </summary>
		public bool hasCid;
		public uint Cid { get; set; }
		public const int IdFieldID = 2;
		public bool hasId;
		public uint Id { get; set; }
		public const int TypeFieldID = 3;
		public bool hasType;
		public uint Type { get; set; }
		public const int StateFieldID = 4;
		public bool hasState;
		public uint State { get; set; }
		public const int EvnumFieldID = 5;
		public bool hasEvnum;
		public uint Evnum { get; set; }
		public const int IsNewFieldID = 6;
		public bool hasIsNew;
		public bool IsNew { get; set; }
		public const int DirtyFieldID = 7;
		public bool hasDirty;
		public bool Dirty { get; set; }
		public const int LastLoginFieldID = 8;
		public bool hasLastLogin;
		public uint LastLogin { get; set; }
		public static Task Deserialize(global::System.IO.Stream stream)
		{
			var instance = new Task();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint byte count before the fields, which is the form AnsTaskData writes for
		/// each Task it embeds.
		/// </summary>
		public static Task DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			Task instance = new Task();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static Task Deserialize(byte[] buffer)
		{
			var instance = new Task();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges the buffer into an existing instance: fields that are absent from the buffer keep
		/// their current values and has flags.
		/// </summary>
		public static Task Deserialize(byte[] buffer, Task instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		public static Task Deserialize(global::System.IO.Stream stream, Task instance)
		{
			// Without a length prefix the message runs to the end of the stream, and ReadByte
			// returning -1 is the only normal exit. Any bytes that follow are therefore parsed as
			// part of this message.
			while(true)
			{
				int n = stream.ReadByte();
				if (n == -1)
					break;
				// A single-byte tag decodes directly, for example 24 = 3 × 8 is Type. If a field
				// appears twice, the later value replaces the earlier one.
				switch(n)
				{
					case 8:
					{
						instance.Cid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasCid = true;
						break;
					}
					case 16:
					{
						instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasId = true;
						break;
					}
					case 24:
					{
						instance.Type = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasType = true;
						break;
					}
					case 32:
					{
						instance.State = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasState = true;
						break;
					}
					case 40:
					{
						instance.Evnum = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasEvnum = true;
						break;
					}
					case 48:
					{
						instance.IsNew = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					instance.hasIsNew = true;
						break;
					}
					case 56:
					{
						instance.Dirty = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					instance.hasDirty = true;
						break;
					}
					case 64:
					{
						instance.LastLogin = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasLastLogin = true;
						break;
					}
					default:
					{
						// Any other byte starts a key that may span several bytes. ReadKey decodes
						// that key from n and the stream, and SkipKey passes over its value so
						// that an unrecognised field does not stop the parse.
						var key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)n, stream);
						// Field number 0 cannot appear in a well-formed message, so it signals
						// misaligned or corrupt input, such as a stray zero byte.
						if(key.Field == 0)
							throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
					}
				}
			}
			
			return instance;
		}
		
		public static Task DeserializeLengthDelimited(global::System.IO.Stream stream, Task instance)
		{
			// The length prefix is read before stream.Position is added, so the position already
			// points past the prefix. For example, a prefix byte 05 read at position 0 leaves
			// Position at 1, giving a limit of 6.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
			while(stream.Position < limit)
			{
				int n = stream.ReadByte();
				// Reaching the end of the stream before the limit means the prefix promised more
				// bytes than the stream holds.
				if (n == -1) throw new global::System.IO.EndOfStreamException();
				switch(n)
				{
					case 8:
					{
						instance.Cid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasCid = true;
						break;
					}
					case 16:
					{
						instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasId = true;
						break;
					}
					case 24:
					{
						instance.Type = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasType = true;
						break;
					}
					case 32:
					{
						instance.State = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasState = true;
						break;
					}
					case 40:
					{
						instance.Evnum = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasEvnum = true;
						break;
					}
					case 48:
					{
						instance.IsNew = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					instance.hasIsNew = true;
						break;
					}
					case 56:
					{
						instance.Dirty = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
					instance.hasDirty = true;
						break;
					}
					case 64:
					{
						instance.LastLogin = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
					instance.hasLastLogin = true;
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
			// If a field value crosses the limit, Position ends past it, for example when a varint
			// starts on the message's last byte. Such a message is rejected here rather than
			// returned after consuming bytes beyond its declared length.
			if(stream.Position != limit)
				throw new global::System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		/// <summary>
		/// Writes all eight fields in field order, each as its tag byte followed by a varint,
		/// whatever the has flags say, so a Cid of 0 still produces the bytes 08 00. No length
		/// prefix is written, so the output pairs with Deserialize(Stream) rather than
		/// DeserializeLengthDelimited.
		/// </summary>
		public static void Serialize(global::System.IO.Stream stream, Task instance)
		{
				stream.WriteByte(8);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) instance.Cid);
				stream.WriteByte(16);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) instance.Id);
				stream.WriteByte(24);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) instance.Type);
				stream.WriteByte(32);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) instance.State);
				stream.WriteByte(40);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) instance.Evnum);
				stream.WriteByte(48);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);
				stream.WriteByte(56);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);
				stream.WriteByte(64);
				global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint) instance.LastLogin);
		}
		/// <summary>
		/// ToArray copies out only the bytes that were written, not the MemoryStream's spare
		/// capacity.
		/// </summary>
		public static byte[] SerializeToBytes(global::Msg.Task instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
	public class AnsTaskData
	{
		public const int TasksFieldID = 1;
		public bool hasTasks;
		public global::System.Collections.Generic.List<global::Msg.Task> Tasks { get; set; }
		public static AnsTaskData Deserialize(global::System.IO.Stream stream)
		{
			var instance = new AnsTaskData();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static AnsTaskData DeserializeLengthDelimited(global::System.IO.Stream stream)
		{
			AnsTaskData instance = new AnsTaskData();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static AnsTaskData Deserialize(byte[] buffer)
		{
			var instance = new AnsTaskData();
			using (var ms = new global::System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static AnsTaskData Deserialize(byte[] buffer, AnsTaskData instance)
		{
			using (var ms = new global::System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		public static AnsTaskData Deserialize(global::System.IO.Stream stream, AnsTaskData instance)
		{
			// A null list is replaced so the loop can append to it. An existing list is kept, so
			// parsing into a reused instance adds Tasks after the old ones. An empty stream leaves
			// an empty list with hasTasks false.
			if(instance.Tasks == null)
				instance.Tasks = new global::System.Collections.Generic.List<global::Msg.Task>();
			while(true)
			{
				int n = stream.ReadByte();
				if (n == -1)
					break;
				switch(n)
				{
					// Tag 10 is field 1 with wire type 2 (length-delimited). The Task parser reads
					// the byte count that follows and stops at that count, and each Task it
					// returns is a new object.
					case 10:
					{
						instance.Tasks.Add(global::Msg.Task.DeserializeLengthDelimited(stream));
					instance.hasTasks = true;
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
		
		public static AnsTaskData DeserializeLengthDelimited(global::System.IO.Stream stream, AnsTaskData instance)
		{
			if(instance.Tasks == null)
				instance.Tasks = new global::System.Collections.Generic.List<global::Msg.Task>();
			// As in Task, the limit is computed after the prefix has been consumed, and the check
			// after the loop rejects any overshoot.
			long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream) + stream.Position;
			while(stream.Position < limit)
			{
				int n = stream.ReadByte();
				if (n == -1) throw new global::System.IO.EndOfStreamException();
				switch(n)
				{
					case 10:
					{
						instance.Tasks.Add(global::Msg.Task.DeserializeLengthDelimited(stream));
					instance.hasTasks = true;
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
		
		public static void Serialize(global::System.IO.Stream stream, AnsTaskData instance)
		{
			// A null list and an empty list both write nothing, and both read back as an empty
			// list.
			if(instance.Tasks != null)
			{
				foreach(var element in instance.Tasks)
				{
					stream.WriteByte(10);
					// Each Task is written to a scratch stream first because its byte count has to
					// come before it. For example, a Task whose fields are all 0 or false is 16
					// bytes, so it is emitted as 0A 10 followed by those 16 bytes.
					using (var msElem = new global::System.IO.MemoryStream())
					{
					global::Msg.Task.Serialize(msElem, element);
					uint length= (uint)(msElem.Length);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					msElem.WriteTo(stream);
					}
				}
			}
		}
		public static byte[] SerializeToBytes(global::Msg.AnsTaskData instance)
		{
			using (var ms = new global::System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
