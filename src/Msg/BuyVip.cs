/*
 * Converts a two-field message to and from protocol buffer bytes: Money is field 1 and Lv is field
 * 2, both unsigned varints. Every Deserialize overload ends in one of two stream loops. The plain
 * loop reads until the stream ends; the length-delimited loop stops where a size prefix says. Both
 * loops set a has flag for each field they read. Serialize writes both fields, and
 * SerializeToBytes collects that output from a memory stream.
 */
using Msg;
using SilentOrbit.ProtocolBuffers;
namespace Msg
{
	public class BuyVip
	{
		public uint Money { get; set; }
		public uint Lv { get; set; }
		public const int MoneyFieldID = 1;
		public const int LvFieldID = 2;

		/// <summary>
		/// Only the deserializers set these flags. Serialize ignores them and always writes Money
		/// and Lv, so a zero value still goes on the wire.
		/// </summary>
		public bool hasMoney;
		public bool hasLv;

		public BuyVip()
		{

		}

		public static BuyVip Deserialize(System.IO.Stream stream)
		{
			var instance = new BuyVip();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static BuyVip DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new BuyVip();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static BuyVip Deserialize(byte[] buffer)
		{
			var instance = new BuyVip();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Fills the given instance instead of a new one. Fields absent from the buffer keep their
		/// earlier values, and has flags are never cleared.
		/// </summary>
		public static BuyVip Deserialize(byte[] buffer, BuyVip instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static BuyVip Deserialize(System.IO.Stream stream, BuyVip instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte==-1)
					break;
				switch(keyByte)
				{
					// Key byte 8 is field 1 with wire type 0 (1 << 3 | 0), a varint. The 16 below
					// is field 2, also a varint.
					case 8:
						instance.Money = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMoney = true;
						continue;
					case 16:
						instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
						continue;
				}

				// Any other first byte is an unknown key. ReadKey finishes decoding the key from
				// this byte, then SkipKey jumps over the value according to its wire type.
				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static BuyVip DeserializeLengthDelimited(System.IO.Stream stream, BuyVip instance)
		{
			// The varint prefix gives the message size. With a prefix of 5 read at position 0,
			// Position becomes 1 and limit becomes 6.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// Stops exactly at the limit. If a value ran past it, the prefix and contents
				// disagree, and the loop throws.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte==-1)
					throw new System.IO.EndOfStreamException();

				switch(keyByte)
				{
					case 8:
						instance.Money = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasMoney = true;
						continue;
					case 16:
						instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
						continue;
				}

				var key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");

				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, BuyVip instance)
		{
			// Money 300 and Lv 5 serialize to the five bytes 08 AC 02 10 05, because the varint
			// for 300 takes two bytes.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Money);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Lv);
		}

		public static byte[] SerializeToBytes(BuyVip instance)
		{
			using(var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
