/*
 * Converts a message of three unsigned integers, Carid, RepairCd and RepairState as fields 1 to 3,
 * to and from protocol buffer bytes. Reading goes through a switch on each key byte; each known
 * key reads a varint and sets the matching has-flag, and any other key is decoded and skipped.
 * Writing emits all three fields every time, in field order.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using MsgEnum;

namespace Msg
{	
	public class MsgCarRepair
	{
		public const int CaridFieldID = 1;
		public const int RepairCdFieldID = 2;
		public const int RepairStateFieldID = 3;
		/// <summary>
		/// Read values land here, and reading sets the has-flag beside each one that was present in
		/// the stream.
		/// </summary>
		public uint Carid { get; set; }
		public uint RepairCd { get; set; }
		public uint RepairState { get; set; }
		public bool hasCarid;
		public bool hasRepairCd;
		public bool hasRepairState;
		
		public MsgCarRepair()
		{
		}
		
		public static MsgCarRepair Deserialize(Stream stream)
		{
			MsgCarRepair instance = new MsgCarRepair();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgCarRepair DeserializeLengthDelimited(Stream stream)
		{
			MsgCarRepair instance = new MsgCarRepair();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MsgCarRepair Deserialize(byte[] buffer)
		{
			MsgCarRepair instance = new MsgCarRepair();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fields the buffer lacks keep their earlier values and flags, because nothing is reset
		/// before reading.
		/// </summary>
		public static MsgCarRepair Deserialize(byte[] buffer, MsgCarRepair instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgCarRepair Deserialize(Stream stream, MsgCarRepair instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    // For unprefixed data the end of the stream is the end of the message, so this
				    // is the normal exit.
				    break;
				}
				
				switch (keyByte)
				{
                    // Keys 8, 16 and 24 are fields 1, 2 and 3 with wire type 0 (varint), that is
                    // field number times eight.
                    case 8:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 16:
						instance.RepairCd = ProtocolParser.ReadUInt32(stream);
						instance.hasRepairCd = true;
						continue;
					case 24:
						instance.RepairState = ProtocolParser.ReadUInt32(stream);
						instance.hasRepairState = true;
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		public static MsgCarRepair DeserializeLengthDelimited(Stream stream, MsgCarRepair instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			// The limit is absolute, so the stream must support Position; with a one-byte prefix
			// of 6 read at position 0, Position becomes 1 and the limit is 7.
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
				    if (stream.Position == limit)
        				break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    // Hitting end of stream before the limit means the message was cut short.
				    throw new System.IO.EndOfStreamException();
				}
				
				switch (keyByte)
				{
                    case 8:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 16:
						instance.RepairCd = ProtocolParser.ReadUInt32(stream);
						instance.hasRepairCd = true;
						continue;
					case 24:
						instance.RepairState = ProtocolParser.ReadUInt32(stream);
						instance.hasRepairState = true;
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		
		public static void Serialize(Stream stream, MsgCarRepair instance)
		{
			// The has-flags are not consulted, so a zero Carid is still written; with Carid 300
			// this emits 0x08, 0xAC, 0x02.
			stream.WriteByte(0x8);
			ProtocolParser.WriteUInt32(stream, instance.Carid);
			stream.WriteByte(0x10);
			ProtocolParser.WriteUInt32(stream, instance.RepairCd);
			stream.WriteByte(0x18);
			ProtocolParser.WriteUInt32(stream, instance.RepairState);
		}
		
		public static byte[] SerializeToBytes(MsgCarRepair instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
