/*
 * Holds a car id, a repair cooldown and a repair state as varint fields 1 to 3, and converts them
 * to and from the protocol buffers wire format. The stream readers dispatch on keys 8, 16 and 24,
 * skip other fields, and set the matching has flag. The byte-array overloads only wrap a
 * MemoryStream around those readers, and Serialize writes all three fields in order.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;


namespace Msg
{
	/// <summary>
	/// 拜访车辆修理厂响应
	/// </summary>
	public class VisitCarRepair
	{
		public const int CaridFieldID = 1;
		public const int RepairCdFieldID = 2;
		public const int RepairStateFieldID = 3;
		/// <summary>
		/// The has flags record what a read actually found, so a caller can tell a 0 that was sent
		/// from a field that was absent; writing ignores them.
		/// </summary>
		public bool hasCarid;
		public bool hasRepairCd;
		public bool hasRepairState;
		/// <summary>
		/// 车辆ID
		/// </summary>
		public uint Carid { get; set; }
		/// <summary>
		/// 正在修理冷却时间
		/// </summary>
		public uint RepairCd { get; set; }
		/// <summary>
		/// 正在修理响应状态
		/// </summary>
		public uint RepairState { get; set; }

		public VisitCarRepair()
		{
		}


		public static VisitCarRepair Deserialize(Stream stream)
		{
			VisitCarRepair instance = new VisitCarRepair();
			Deserialize(stream, instance);
			return instance;
		}

		public static VisitCarRepair DeserializeLengthDelimited(Stream stream)
		{
			VisitCarRepair instance = new VisitCarRepair();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static VisitCarRepair Deserialize(byte[] buffer)
		{
			VisitCarRepair instance = new VisitCarRepair();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Only the fields present in the buffer are overwritten; the others keep the instance's
		/// earlier values and has flags.
		/// </summary>
		public static VisitCarRepair Deserialize(byte[] buffer, VisitCarRepair instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static VisitCarRepair Deserialize(Stream stream, VisitCarRepair instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// For varint fields the key byte is the field number times eight, so 8, 16 and 24
				// select fields 1, 2 and 3.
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
				}
				
				// Unrecognized keys are decoded by ReadKey and skipped rather than failing. This
				// includes fields 1 to 3 sent with another wire type, such as byte 10.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}

		public static VisitCarRepair DeserializeLengthDelimited(Stream stream, VisitCarRepair instance)
		{
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Stopping exactly at the limit ends the loop; going beyond it means the last
				// value crossed the message boundary, and that throws.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new InvalidOperationException("Read past max limit");
				}
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				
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
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;			
		}

		public static void Serialize(Stream stream, VisitCarRepair instance)
		{
			// All three fields are written even when zero, so a default instance becomes 08 00 10
			// 00 18 00.
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt32(stream, instance.Carid);
			stream.WriteByte((byte)16);
			ProtocolParser.WriteUInt32(stream, instance.RepairCd);
			stream.WriteByte((byte)24);
			ProtocolParser.WriteUInt32(stream, instance.RepairState);
		}

		public static byte[] SerializeToBytes(VisitCarRepair instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

	}

}
