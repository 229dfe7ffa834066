/*
 * Encodes and decodes a message of three unsigned integers, Carid, Operate and MoneyType, as
 * protocol buffer fields 1, 2 and 3. The plain readers consume keys until the stream ends; the
 * length-delimited reader first takes a varint byte count and must finish exactly on it. Serialize
 * always writes the three fields as key byte plus varint, and SerializeToBytes wraps it to return
 * just the written bytes.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using MsgEnum;

namespace Msg
{	
	public class MsgModifyCarRepair
	{
		/// <summary>
		/// These numbers match the key bytes used in the switch: 8, 16 and 24 are fields 1, 2 and 3
		/// shifted left three bits with wire type 0.
		/// </summary>
		public const int CaridFieldID = 1;
		public const int OperateFieldID = 2;
		public const int MoneyTypeFieldID = 3;
		public uint Carid { get; set; }
		public uint Operate { get; set; }
		public uint MoneyType { get; set; }
		/// <summary>
		/// Set to true when a field is read; reading never clears them, and Serialize does not read
		/// them.
		/// </summary>
		public bool hasCarid;
		public bool hasOperate;
		public bool hasMoneyType;
		
		public MsgModifyCarRepair()
		{
		}
		
		public static MsgModifyCarRepair Deserialize(Stream stream)
		{
			MsgModifyCarRepair instance = new MsgModifyCarRepair();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgModifyCarRepair DeserializeLengthDelimited(Stream stream)
		{
			MsgModifyCarRepair instance = new MsgModifyCarRepair();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MsgModifyCarRepair Deserialize(byte[] buffer)
		{
			MsgModifyCarRepair instance = new MsgModifyCarRepair();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgModifyCarRepair Deserialize(byte[] buffer, MsgModifyCarRepair instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgModifyCarRepair Deserialize(Stream stream, MsgModifyCarRepair instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    break;
				}
				
				// A later occurrence of the same key overwrites the earlier value, so the last one
				// in the stream wins.
				switch (keyByte)
				{
                    case 8:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 16:
						instance.Operate = ProtocolParser.ReadUInt32(stream);
						instance.hasOperate = true;
						continue;
					case 24:
						instance.MoneyType = ProtocolParser.ReadUInt32(stream);
						instance.hasMoneyType = true;
						continue;
				
					default:
						// A byte outside the switch may begin a multi-byte key; ReadKey completes
						// it and SkipKey steps over the value by its wire type.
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
		
		public static MsgModifyCarRepair DeserializeLengthDelimited(Stream stream, MsgModifyCarRepair instance)
		{
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// Position equal to the limit ends the message; beyond it, the last field read
				// more bytes than the prefix declared.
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
				    throw new System.IO.EndOfStreamException();
				}
				
				switch (keyByte)
				{
                    case 8:
						instance.Carid = ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
						continue;
					case 16:
						instance.Operate = ProtocolParser.ReadUInt32(stream);
						instance.hasOperate = true;
						continue;
					case 24:
						instance.MoneyType = ProtocolParser.ReadUInt32(stream);
						instance.hasMoneyType = true;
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
		
		
		public static void Serialize(Stream stream, MsgModifyCarRepair instance)
		{
			// A value of 0 still costs two bytes here, the key then a single zero varint byte,
			// since presence flags are ignored on write.
			stream.WriteByte(0x8);
			ProtocolParser.WriteUInt32(stream, instance.Carid);
			stream.WriteByte(0x10);
			ProtocolParser.WriteUInt32(stream, instance.Operate);
			stream.WriteByte(0x18);
			ProtocolParser.WriteUInt32(stream, instance.MoneyType);
		}
		
		public static byte[] SerializeToBytes(MsgModifyCarRepair instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				// ToArray copies only the written length, not the stream's whole internal buffer.
				return ms.ToArray();
			}
		}
	}
	
}
