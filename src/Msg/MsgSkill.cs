/*
 * Reads and writes a flat record of five unsigned integers and two booleans in protocol buffer
 * wire format with the SilentOrbit ProtocolParser helpers. The byte-array and parameterless
 * overloads create an instance or wrap a MemoryStream, then hand off to one of two stream readers.
 * One reads to end of stream; the other is bounded by a leading varint length. Readers set a has
 * flag for each field they see, while Serialize writes all seven fields unconditionally.
 */
using System;
using System.IO;

using System.IO;

namespace Msg
{
	/// <summary>
	/// A new instance has every number zero, both booleans false and every has flag false.
	/// </summary>
	public class MsgSkill
	{
		public MsgSkill()
		{
		}
		//uint Cid = 1;
		public bool hasCid;
		/// <summary>
		/// Has flags are set only by the readers. Serialize never reads them, so a field that was
		/// never decoded is still written as zero.
		/// </summary>
		public uint Cid { get; set; }
		//uint Id = 2;
		public bool hasId;
		public uint Id { get; set; }
		//uint Lv = 3;
		public bool hasLv;
		public uint Lv { get; set; }
		//uint State = 4;
		public bool hasState;
		public uint State { get; set; }
		//uint Cd = 5;
		public bool hasCd;
		public uint Cd { get; set; }
		//bool IsNew = 6;
		public bool hasIsNew;
		public bool IsNew { get; set; }
		//bool Dirty = 7;
		public bool hasDirty;
		public bool Dirty { get; set; }
		/// <summary>
		/// All seven fields use wire type 0, so their tag bytes are simply field &lt;&lt; 3: 8, 16,
		/// 24, 32, 40, 48 and 56.
		/// </summary>
		public const int CidFieldID = 1;
		public const int IdFieldID = 2;
		public const int LvFieldID = 3;
		public const int StateFieldID = 4;
		public const int CdFieldID = 5;
		public const int IsNewFieldID = 6;
		public const int DirtyFieldID = 7;
		/// <summary>
		/// Treats all remaining bytes of the stream as a single message.
		/// </summary>
		public static MsgSkill Deserialize(System.IO.Stream stream)
		{
			MsgSkill instance = new MsgSkill();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgSkill DeserializeLengthDelimited(System.IO.Stream stream)
		{
			MsgSkill instance = new MsgSkill();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MsgSkill Deserialize(byte[] buffer)
		{
			MsgSkill instance = new MsgSkill();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges into the given instance, so fields absent from the buffer keep their earlier
		/// values.
		/// </summary>
		public static MsgSkill Deserialize(byte[] buffer, MsgSkill instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		/// <summary>
		/// A repeated tag overwrites the earlier value, and end of stream between fields is the
		/// normal exit.
		/// </summary>
		public static MsgSkill Deserialize(System.IO.Stream stream, MsgSkill instance)
		{
			while (true)
			{
				// A single byte is enough for every known tag because every field number here is
				// below 16.
				int typebyte = stream.ReadByte();
				if (typebyte == -1)
					break;
				
				switch (typebyte)
				{
					
					case 8:
					{
						
						instance.Cid = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasCid = true;
						
						continue;
					}
					
					case 16:
					{
						
						instance.Id = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasId = true;
						
						continue;
					}
					
					case 24:
					{
						
						instance.Lv = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasLv = true;
						
						continue;
					}
					
					case 32:
					{
						
						instance.State = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasState = true;
						
						continue;
					}
					
					case 40:
					{
						
						instance.Cd = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasCd = true;
						
						continue;
					}
					
					// IsNew and Dirty are both encoded as varint booleans.
					case 48:
					{
						
						instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						
						instance.hasIsNew = true;
						
						continue;
					}
					
					case 56:
					{
						
						instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						
						instance.hasDirty = true;
						
						continue;
					}
					
					
					// Multi-byte or unknown keys are decoded from this first byte by ReadKey and
					// skipped. Field 0 cannot occur in a well-formed stream and aborts the read.
					default:
					{
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)typebyte, stream);
						if (key.Field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						
						continue;
					}
						
				}
			}
			
			
			
			return instance;
		}
		
		/// <summary>
		/// The prefix gives the body length counted from just after itself, so adding Position
		/// makes the limit absolute. For example, prefix 0E read at offset 10 leaves Position at
		/// 11, giving a limit of 25. Position must be readable on this stream.
		/// </summary>
		public static MsgSkill DeserializeLengthDelimited(System.IO.Stream stream, MsgSkill instance)
		{
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Ending past the limit means the last value straddled the boundary, so the method
				// throws instead of returning.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int typebyte = stream.ReadByte();
				// End of stream before the limit means the prefix promised more bytes than exist.
				if (typebyte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (typebyte)
				{
					
					case 8:
					{
						
						instance.Cid = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasCid = true;
						
						continue;
					}
					
					case 16:
					{
						
						instance.Id = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasId = true;
						
						continue;
					}
					
					case 24:
					{
						
						instance.Lv = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasLv = true;
						
						continue;
					}
					
					case 32:
					{
						
						instance.State = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasState = true;
						
						continue;
					}
					
					case 40:
					{
						
						instance.Cd = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasCd = true;
						
						continue;
					}
					
					case 48:
					{
						
						instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						
						instance.hasIsNew = true;
						
						continue;
					}
					
					case 56:
					{
						
						instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						
						instance.hasDirty = true;
						
						continue;
					}
					
					
					default:
					{
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)typebyte, stream);
						if (key.Field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						
						continue;
					}
						
				}
			}
			
			
			
			return instance;
		}
		
		
		/// <summary>
		/// Writes all seven fields in order, whatever their has flags say. An all-default instance
		/// costs 14 bytes, one tag byte and a one-byte zero varint per field; Lv set to 300 becomes
		/// bytes 24, AC, 02.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, MsgSkill instance)
		{
			
			stream.WriteByte(8);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Cid);
			
			
			stream.WriteByte(16);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Id);
			
			
			stream.WriteByte(24);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Lv);
			
			
			stream.WriteByte(32);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.State);
			
			
			stream.WriteByte(40);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Cd);
			
			
			stream.WriteByte(48);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);
			
			
			stream.WriteByte(56);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);
		}
		
		/// <summary>
		/// The output has no length prefix. Read it back with Deserialize(byte[]), or add a prefix
		/// before embedding it in a parent.
		/// </summary>
		public static byte[] SerializeToBytes(MsgSkill instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
