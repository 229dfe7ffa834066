/*
 * Reads and writes a flat record of eleven unsigned integers, one string and two booleans in
 * protocol buffer wire format, using the SilentOrbit ProtocolParser helpers for varints, strings
 * and key skipping. The parameterless and byte[] overloads only create an instance or wrap a
 * MemoryStream, then hand off to one of two stream readers. Deserialize reads to the end of the
 * stream. DeserializeLengthDelimited first reads a size prefix and stops exactly after that many
 * bytes. Each reader sets the matching has flag beside every field it decodes, and Serialize
 * writes the fields back in field-number order with the same tag bytes.
 */
using System;
using System.IO;
using System.Text;

using System.IO;
using System.Text;

namespace Msg
{
	/// <summary>
	/// A new instance has every number zero, both booleans false, PlayerList null and every has
	/// flag false, so serializing it untouched yields zeros and no field 10.
	/// </summary>
	public class CarsDB
	{
		public CarsDB()
		{
		}
		//uint Cid = 1;
		public bool hasCid;
		/// <summary>
		/// Each property is paired with the public has flag above it. Only the readers set a flag,
		/// to true, when the field's tag appears; nothing here clears it, and Serialize never looks
		/// at it.
		/// </summary>
		public uint Cid { get; set; }
		//uint Modelid = 2;
		public bool hasModelid;
		public uint Modelid { get; set; }
		//uint WheelTypeList = 3;
		public bool hasWheelTypeList;
		public uint WheelTypeList { get; set; }
		//uint PasterList = 4;
		public bool hasPasterList;
		public uint PasterList { get; set; }
		//uint SpoilerList = 5;
		public bool hasSpoilerList;
		public uint SpoilerList { get; set; }
		//uint DialList = 6;
		public bool hasDialList;
		public uint DialList { get; set; }
		//uint RepairState = 7;
		public bool hasRepairState;
		public uint RepairState { get; set; }
		//uint RepairCd = 8;
		public bool hasRepairCd;
		public uint RepairCd { get; set; }
		//uint UpgradeCd = 9;
		public bool hasUpgradeCd;
		public uint UpgradeCd { get; set; }
		//string PlayerList = 10;
		public bool hasPlayerList;
		/// <summary>
		/// This is the only reference-typed field. When it is null, Serialize omits tag 82
		/// entirely; any non-null string, even an empty one, is written.
		/// </summary>
		public string PlayerList { get; set; }
		//uint ParkCid = 11;
		public bool hasParkCid;
		public uint ParkCid { get; set; }
		//uint ParkSlot = 12;
		public bool hasParkSlot;
		public uint ParkSlot { get; set; }
		//bool IsNew = 13;
		public bool hasIsNew;
		public bool IsNew { get; set; }
		//bool Dirty = 14;
		public bool hasDirty;
		public bool Dirty { get; set; }
		/// <summary>
		/// The tag bytes used below are these numbers shifted left by three, with the wire type in
		/// the low three bits. For example, CidFieldID 1 gives (1 &lt;&lt; 3) | 0 = 8, and
		/// PlayerListFieldID 10 gives (10 &lt;&lt; 3) | 2 = 82 because strings are
		/// length-delimited.
		/// </summary>
		public const int CidFieldID = 1;
		public const int ModelidFieldID = 2;
		public const int WheelTypeListFieldID = 3;
		public const int PasterListFieldID = 4;
		public const int SpoilerListFieldID = 5;
		public const int DialListFieldID = 6;
		public const int RepairStateFieldID = 7;
		public const int RepairCdFieldID = 8;
		public const int UpgradeCdFieldID = 9;
		public const int PlayerListFieldID = 10;
		public const int ParkCidFieldID = 11;
		public const int ParkSlotFieldID = 12;
		public const int IsNewFieldID = 13;
		public const int DirtyFieldID = 14;
		/// <summary>
		/// Treats all remaining bytes of the stream as one message, so any data following it in the
		/// same stream would be merged into this instance.
		/// </summary>
		public static CarsDB Deserialize(System.IO.Stream stream)
		{
			CarsDB instance = new CarsDB();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint byte count before the message, as a parent's embedded field carries,
		/// and leaves the stream just past that many bytes.
		/// </summary>
		public static CarsDB DeserializeLengthDelimited(System.IO.Stream stream)
		{
			CarsDB instance = new CarsDB();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// The whole buffer is read as one unprefixed message.
		/// </summary>
		public static CarsDB Deserialize(byte[] buffer)
		{
			CarsDB instance = new CarsDB();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges into an existing instance: fields absent from the buffer keep their current
		/// values and has flags.
		/// </summary>
		public static CarsDB Deserialize(byte[] buffer, CarsDB instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		/// <summary>
		/// Reads one tag at a time until ReadByte returns -1, so reaching end of stream between
		/// fields is the normal finish. A field that appears twice overwrites the earlier value, so
		/// the last occurrence wins.
		/// </summary>
		public static CarsDB Deserialize(System.IO.Stream stream, CarsDB instance)
		{
			while (true)
			{
				// Every known tag fits in a single byte because all field numbers are below 16, so
				// the raw byte is switched on directly without decoding a varint key.
				int typebyte = stream.ReadByte();
				if (typebyte == -1)
					break;
				
				switch (typebyte)
				{
					
					// Tag 8 is field 1 with varint wire type 0. The value follows as a varint; for
					// example, bytes AC 02 decode to 300.
					case 8:
					{
						
						instance.Cid = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasCid = true;
						
						continue;
					}
					
					case 16:
					{
						
						instance.Modelid = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasModelid = true;
						
						continue;
					}
					
					case 24:
					{
						
						instance.WheelTypeList = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasWheelTypeList = true;
						
						continue;
					}
					
					case 32:
					{
						
						instance.PasterList = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasPasterList = true;
						
						continue;
					}
					
					case 40:
					{
						
						instance.SpoilerList = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasSpoilerList = true;
						
						continue;
					}
					
					case 48:
					{
						
						instance.DialList = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasDialList = true;
						
						continue;
					}
					
					case 56:
					{
						
						instance.RepairState = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasRepairState = true;
						
						continue;
					}
					
					case 64:
					{
						
						instance.RepairCd = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasRepairCd = true;
						
						continue;
					}
					
					case 72:
					{
						
						instance.UpgradeCd = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasUpgradeCd = true;
						
						continue;
					}
					
					// Tag 82 is field 10 with wire type 2: a varint length, then that many UTF-8
					// bytes.
					case 82:
					{
						
						instance.PlayerList = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						
						instance.hasPlayerList = true;
						
						continue;
					}
					
					case 88:
					{
						
						instance.ParkCid = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasParkCid = true;
						
						continue;
					}
					
					case 96:
					{
						
						instance.ParkSlot = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasParkSlot = true;
						
						continue;
					}
					
					// Tags 104 and 112 (fields 13 and 14) carry booleans as varints.
					case 104:
					{
						
						instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						
						instance.hasIsNew = true;
						
						continue;
					}
					
					case 112:
					{
						
						instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						
						instance.hasDirty = true;
						
						continue;
					}
					
					
					// Any other byte begins a key that may span more bytes. ReadKey finishes
					// decoding it from this first byte so that an unknown field can be skipped
					// according to its wire type. Field number 0 never occurs in well-formed data,
					// so it signals a misaligned or corrupt stream.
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
		/// The prefix counts bytes from the position right after it, so adding Position turns it
		/// into an absolute limit; this needs a stream whose Position can be read. Example: prefix
		/// 05 read at offset 0 leaves Position at 1, so the limit is 6.
		/// </summary>
		public static CarsDB DeserializeLengthDelimited(System.IO.Stream stream, CarsDB instance)
		{
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the message. Landing past it means the last
				// value ran across the boundary into following data, so the method throws rather
				// than return a half-read instance.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int typebyte = stream.ReadByte();
				// Unlike the unbounded reader, end of stream here is an error, because bytes
				// promised by the prefix are missing.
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
						
						instance.Modelid = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasModelid = true;
						
						continue;
					}
					
					case 24:
					{
						
						instance.WheelTypeList = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasWheelTypeList = true;
						
						continue;
					}
					
					case 32:
					{
						
						instance.PasterList = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasPasterList = true;
						
						continue;
					}
					
					case 40:
					{
						
						instance.SpoilerList = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasSpoilerList = true;
						
						continue;
					}
					
					case 48:
					{
						
						instance.DialList = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasDialList = true;
						
						continue;
					}
					
					case 56:
					{
						
						instance.RepairState = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasRepairState = true;
						
						continue;
					}
					
					case 64:
					{
						
						instance.RepairCd = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasRepairCd = true;
						
						continue;
					}
					
					case 72:
					{
						
						instance.UpgradeCd = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasUpgradeCd = true;
						
						continue;
					}
					
					case 82:
					{
						
						instance.PlayerList = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
						
						instance.hasPlayerList = true;
						
						continue;
					}
					
					case 88:
					{
						
						instance.ParkCid = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasParkCid = true;
						
						continue;
					}
					
					case 96:
					{
						
						instance.ParkSlot = (uint)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						
						instance.hasParkSlot = true;
						
						continue;
					}
					
					case 104:
					{
						
						instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
						
						instance.hasIsNew = true;
						
						continue;
					}
					
					case 112:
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
		/// Writes the fields in number order, each as its tag byte followed by its value. Every
		/// integer and boolean is written even when zero or false, whatever its has flag says. An
		/// all-default instance therefore still produces thirteen fields of two bytes each, 26
		/// bytes in total.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, CarsDB instance)
		{
			
			stream.WriteByte(8);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Cid);
			
			
			stream.WriteByte(16);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Modelid);
			
			
			stream.WriteByte(24);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.WheelTypeList);
			
			
			stream.WriteByte(32);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.PasterList);
			
			
			stream.WriteByte(40);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.SpoilerList);
			
			
			stream.WriteByte(48);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.DialList);
			
			
			stream.WriteByte(56);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.RepairState);
			
			
			stream.WriteByte(64);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.RepairCd);
			
			
			stream.WriteByte(72);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.UpgradeCd);
			
			
			// PlayerList is the only field that can be left out. A null string writes nothing, so
			// a reader of the output leaves hasPlayerList false.
			if (instance.PlayerList != null)
			{
				
				stream.WriteByte(82);
				
				// The length prefix counts UTF-8 bytes, not characters, so it can exceed the
				// string's Length for non-ASCII text.
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.PlayerList));
			}
			
			
			stream.WriteByte(88);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.ParkCid);
			
			
			stream.WriteByte(96);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.ParkSlot);
			
			
			stream.WriteByte(104);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);
			
			
			stream.WriteByte(112);
			
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);
		}
		
		/// <summary>
		/// The result has no length prefix, so it pairs with Deserialize(byte[]), not with
		/// DeserializeLengthDelimited.
		/// </summary>
		public static byte[] SerializeToBytes(CarsDB instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
