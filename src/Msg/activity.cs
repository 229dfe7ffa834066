/*
 * Encodes and decodes a protobuf message of eight scalar fields numbered 1 to 8: six unsigned
 * varints, plus two booleans at fields 5 and 6. Each decode loop matches the raw key byte against
 * the eight one-byte keys, stores the value and sets the paired has flag. Any other key goes to
 * ProtocolParser; field 0 throws and the rest are skipped. The plain loop ends at the end of the
 * stream, and the length-delimited loop ends at the offset its varint prefix gives. Serialize
 * writes all eight fields in number order regardless of the has flags.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class Activity
	{
		/// <summary>
		/// These numbers must agree with the keys in the switch statements and in Serialize, where
		/// each key is the field number times eight.
		/// </summary>
		public const int CidFieldID = 1;
		public const int DailysignFieldID = 2;
		public const int RewardFieldID = 3;
		public const int LoginFieldID = 4;
		public const int LoginrewardFieldID = 5;
		public const int RequestgiftFieldID = 6;
		public const int LastSignFieldID = 7;
		public const int LastClearEventFieldID = 8;
		public uint Cid { get; set; }

		public uint Dailysign { get; set; }

		public uint Reward { get; set; }

		public uint Login { get; set; }

		public bool Loginreward { get; set; }

		public bool Requestgift { get; set; }

		public uint LastSign { get; set; }

		public uint LastClearEvent { get; set; }

		/// <summary>
		/// Each flag pairs with the property of the same name and becomes true only when decoding
		/// reads that field. Decoding into a reused instance leaves earlier flags set.
		/// </summary>
		public bool hasCid;
		public bool hasDailysign;
		public bool hasReward;
		public bool hasLogin;
		public bool hasLoginreward;
		public bool hasRequestgift;
		public bool hasLastSign;
		public bool hasLastClearEvent;
		public Activity()
		{
		}
		
		/// <summary>
		/// Creates a fresh instance and reads the stream to its end, so any bytes after this
		/// message would be taken as more fields.
		/// </summary>
		public static Activity Deserialize(Stream stream)
		{
			Activity instance = new Activity();
			Deserialize(stream, instance);
			return instance;
		}

		public static Activity DeserializeLengthDelimited(Stream stream)
		{
			Activity instance = new Activity();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static Activity Deserialize(byte[] buffer)
		{
			Activity instance = new Activity();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Activity Deserialize(byte[] buffer, Activity instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static Activity Deserialize(Stream stream, Activity instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
					break;
				}
				
				switch (keyByte)
				{ 
					// Unknown fields are skipped here instead of stored. This includes a known
					// field number arriving with a different wire type, since that changes the key
					// byte.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.Dailysign = ProtocolParser.ReadUInt32(stream);
						instance.hasDailysign = true;
						continue;
					case 24:
						instance.Reward = ProtocolParser.ReadUInt32(stream);
						instance.hasReward = true;
						continue;
					case 32:
						instance.Login = ProtocolParser.ReadUInt32(stream);
						instance.hasLogin = true;
						continue;
					case 40:
						instance.Loginreward = ProtocolParser.ReadBool(stream);
						instance.hasLoginreward = true;
						continue;
					case 48:
						instance.Requestgift = ProtocolParser.ReadBool(stream);
						instance.hasRequestgift = true;
						continue;
					case 56:
						instance.LastSign = ProtocolParser.ReadUInt32(stream);
						instance.hasLastSign = true;
						continue;
					// Key 64 is field 8 with wire type 0, the highest key this switch matches
					// directly.
					case 64:
						instance.LastClearEvent = ProtocolParser.ReadUInt32(stream);
						instance.hasLastClearEvent = true;
						continue;
				}
				
			}
			
			return instance;
		}

		public static Activity DeserializeLengthDelimited(Stream stream, Activity instance)
		{
			// A prefix of 0 makes the limit equal Position, so the loop returns the instance
			// untouched.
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
				{
					throw new EndOfStreamException();
				}

				switch (keyByte)
				{ 
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 16:
						instance.Dailysign = ProtocolParser.ReadUInt32(stream);
						instance.hasDailysign = true;
						continue;
					case 24:
						instance.Reward = ProtocolParser.ReadUInt32(stream);
						instance.hasReward = true;
						continue;
					case 32:
						instance.Login = ProtocolParser.ReadUInt32(stream);
						instance.hasLogin = true;
						continue;
					case 40:
						instance.Loginreward = ProtocolParser.ReadBool(stream);
						instance.hasLoginreward = true;
						continue;
					case 48:
						instance.Requestgift = ProtocolParser.ReadBool(stream);
						instance.hasRequestgift = true;
						continue;
					case 56:
						instance.LastSign = ProtocolParser.ReadUInt32(stream);
						instance.hasLastSign = true;
						continue;
					case 64:
						instance.LastClearEvent = ProtocolParser.ReadUInt32(stream);
						instance.hasLastClearEvent = true;
						continue;
				}
				
			}
			
			return instance;
		}

		/// <summary>
		/// The two booleans go through WriteBool and the rest through WriteUInt32. For example, Cid
		/// 1 with everything else zero gives 8,1,16,0,24,0,32,0,40,0,48,0,56,0,64,0.
		/// </summary>
		public static void Serialize(Stream stream, Activity instance)
		{
			//Cid
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Cid);
			//Dailysign
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Dailysign);
			//Reward
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Reward);
			//Login
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.Login);
			//Loginreward
			stream.WriteByte(40);
			ProtocolParser.WriteBool(stream, instance.Loginreward);
			//Requestgift
			stream.WriteByte(48);
			ProtocolParser.WriteBool(stream, instance.Requestgift);
			//LastSign
			stream.WriteByte(56);
			ProtocolParser.WriteUInt32(stream, instance.LastSign);
			//LastClearEvent
			stream.WriteByte(64);
			ProtocolParser.WriteUInt32(stream, instance.LastClearEvent);
		}

		/// <summary>
		/// Serializes into a growable buffer and copies its contents out. The result has no length
		/// prefix, so it pairs with Deserialize(byte[]) and not with the length-delimited reader.
		/// </summary>
		public static byte[] SerializeToBytes(Activity instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
