/*
 * Holds one buff entry of seven fields and converts it to and from the protocol buffers wire
 * format. Every read path ends in one of two core readers. Deserialize(Stream, instance) reads
 * fields until the stream ends, while DeserializeLengthDelimited first reads a length prefix and
 * stops exactly that many bytes later. The byte-array overloads wrap the array in a MemoryStream,
 * and Serialize writes all fields back in field-number order.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;


namespace Msg
{
	/// <summary>
	/// 增益项
	/// </summary>
	public class MsgBuff
	{
		/// <summary>
		/// These are the field numbers on the wire. Each one-byte key in the readers and Serialize
		/// is the field number times eight plus wire type 0 (varint), so field 1 gives 8 and field
		/// 7 gives 56.
		/// </summary>
		public const int CidFieldID = 1;
		public const int BuffidFieldID = 2;
		public const int TypeFieldID = 3;
		public const int TimeFieldID = 4;
		public const int ValueFieldID = 5;
		public const int IsNewFieldID = 6;
		public const int DirtyFieldID = 7;
		/// <summary>
		/// A has flag turns true only when a read meets that field, and it is never reset between
		/// reads into the same instance; Serialize does not look at it.
		/// </summary>
		public bool hasCid;
		public bool hasBuffid;
		public bool hasType;
		public bool hasTime;
		public bool hasValue;
		public bool hasIsNew;
		public bool hasDirty;
		/// <summary>
		/// 道具ID
		/// </summary>
		public uint Cid { get; set; }
		/// <summary>
		/// 增益表ID
		/// </summary>
		public uint Buffid { get; set; }
		/// <summary>
		/// 持续类型
		/// </summary>
		public uint Type { get; set; }
		/// <summary>
		/// 时间
		/// </summary>
		public uint Time { get; set; }
		/// <summary>
		/// 数值
		/// </summary>
		public uint Value { get; set; }
		/// <summary>
		/// 第一次获得
		/// </summary>
		public bool IsNew { get; set; }
		/// <summary>
		/// 状态修改
		/// </summary>
		public bool Dirty { get; set; }

		public MsgBuff()
		{
		}


		public static MsgBuff Deserialize(Stream stream)
		{
			MsgBuff instance = new MsgBuff();
			Deserialize(stream, instance);
			return instance;
		}

		public static MsgBuff DeserializeLengthDelimited(Stream stream)
		{
			MsgBuff instance = new MsgBuff();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MsgBuff Deserialize(byte[] buffer)
		{
			MsgBuff instance = new MsgBuff();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fields found in the buffer overwrite the instance's values, and absent fields keep
		/// whatever they held before.
		/// </summary>
		public static MsgBuff Deserialize(byte[] buffer, MsgBuff instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static MsgBuff Deserialize(Stream stream, MsgBuff instance)
		{
			// Only end of stream stops this loop, so the message must be the last thing left in
			// the stream; if a field is repeated in the input, the last value wins.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				// Known keys are matched on the raw first byte. For example, bytes 08 AC 02 set
				// Cid to 300, because the varint AC 02 decodes to 44 + 2 * 128.
				switch (keyByte)
				{
					case 8:
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.Buffid = ProtocolParser.ReadUInt32(stream);
						instance.hasBuffid = true;
						continue;
					case 24:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					case 32:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 40:
						instance.Value = ProtocolParser.ReadUInt32(stream);
						instance.hasValue = true;
						continue;
					case 48:
						instance.IsNew = ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 56:
						instance.Dirty = ProtocolParser.ReadBool(stream);
						instance.hasDirty = true;
						continue;
				}
				
				// Any other byte starts an unknown key, which ReadKey may extend with further
				// bytes, and its value is then skipped. A decoded field number of 0 is treated as
				// a corrupt stream.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}

		public static MsgBuff DeserializeLengthDelimited(Stream stream, MsgBuff instance)
		{
			// The limit is counted from the position after the prefix: a prefix of 5 that ends at
			// position 1 gives a limit of 6, so the stream must report Position.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the message. Overshooting means a value ran
				// across the boundary, and that throws instead of reading into the next message.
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
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.Buffid = ProtocolParser.ReadUInt32(stream);
						instance.hasBuffid = true;
						continue;
					case 24:
						instance.Type = ProtocolParser.ReadUInt32(stream);
						instance.hasType = true;
						continue;
					case 32:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 40:
						instance.Value = ProtocolParser.ReadUInt32(stream);
						instance.hasValue = true;
						continue;
					case 48:
						instance.IsNew = ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 56:
						instance.Dirty = ProtocolParser.ReadBool(stream);
						instance.hasDirty = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;			
		}

		/// <summary>
		/// All seven fields are written even when zero or false, so a default instance becomes 14
		/// bytes.
		/// </summary>
		public static void Serialize(Stream stream, MsgBuff instance)
		{
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt32(stream, instance.Cid);
			stream.WriteByte((byte)16);
			ProtocolParser.WriteUInt32(stream, instance.Buffid);
			stream.WriteByte((byte)24);
			ProtocolParser.WriteUInt32(stream, instance.Type);
			stream.WriteByte((byte)32);
			ProtocolParser.WriteUInt32(stream, instance.Time);
			stream.WriteByte((byte)40);
			ProtocolParser.WriteUInt32(stream, instance.Value);
			stream.WriteByte((byte)48);
			ProtocolParser.WriteBool(stream, instance.IsNew);
			stream.WriteByte((byte)56);
			ProtocolParser.WriteBool(stream, instance.Dirty);
		}

		public static byte[] SerializeToBytes(MsgBuff instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

	}

}
