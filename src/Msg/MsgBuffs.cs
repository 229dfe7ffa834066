/*
 * Wraps a repeated list of MsgBuff entries, each stored under key 10 (field 1, length-delimited)
 * as a length prefix followed by the entry's own bytes. Both readers create the list if it is null
 * and then append to it, and Serialize mirrors that layout entry by entry.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;


namespace Msg
{
	/// <summary>
	/// 增益信息
	/// </summary>
	public class MsgBuffs
	{
		public const int BuffsFieldID = 1;
		public bool hasBuffs;
		/// <summary>
		/// 增益
		/// </summary>
		public List<Msg.MsgBuff> Buffs { get; set; }

		public MsgBuffs()
		{
		}


		public static MsgBuffs Deserialize(Stream stream)
		{
			MsgBuffs instance = new MsgBuffs();
			Deserialize(stream, instance);
			return instance;
		}

		public static MsgBuffs DeserializeLengthDelimited(Stream stream)
		{
			MsgBuffs instance = new MsgBuffs();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MsgBuffs Deserialize(byte[] buffer)
		{
			MsgBuffs instance = new MsgBuffs();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static MsgBuffs Deserialize(byte[] buffer, MsgBuffs instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static MsgBuffs Deserialize(Stream stream, MsgBuffs instance)
		{
			// The list is created only when it is null, so reading into an existing instance
			// appends to its entries instead of replacing them.
			if(instance.Buffs == null)
				instance.Buffs = new List<MsgBuff>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 10:
						// MsgBuff.DeserializeLengthDelimited reads the entry's own length prefix
						// and stops at its end, which leaves the stream at the next key.
						instance.Buffs.Add(MsgBuff.DeserializeLengthDelimited(stream));
						instance.hasBuffs = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}

		public static MsgBuffs DeserializeLengthDelimited(Stream stream, MsgBuffs instance)
		{
			if(instance.Buffs == null)
				instance.Buffs = new List<MsgBuff>();
			// The limit is the prefix value plus the position after the prefix; reaching it
			// exactly ends the message, and passing it throws.
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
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
					case 10:
						instance.Buffs.Add(MsgBuff.DeserializeLengthDelimited(stream));
						instance.hasBuffs = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;			
		}

		public static void Serialize(Stream stream, MsgBuffs instance)
		{
			// A null list and an empty list both write nothing, and both read back as an empty
			// list with hasBuffs false.
			if(instance.Buffs != null)
			{
				foreach(var element in instance.Buffs)
				{
					stream.WriteByte((byte)10);
					// Each entry is first serialized into its own MemoryStream, because its length
					// must be written before its bytes. For example, an all-zero MsgBuff is 14
					// bytes and goes out as 0A 0E followed by those bytes.
					using (var msElement = new MemoryStream())
					{
						MsgBuff.Serialize(msElement, element);
						var data = msElement.ToArray();
						ProtocolParser.WriteUInt32(stream, (uint)data.Length);
						stream.Write(data, 0, data.Length);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(MsgBuffs instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

	}

}
