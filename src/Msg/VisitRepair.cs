/*
 * Carries a car id as varint field 1 and a friend's openid as string field 2, and converts them to
 * and from the protocol buffers wire format. Both stream readers take key 8 for the id and key 18
 * for the string, and skip anything else. Serialize always writes the id but writes the string
 * only when it is not null.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;
using System.Text;


namespace Msg
{
	/// <summary>
	/// 拜访车辆修理厂请求
	/// </summary>
	public class VisitRepair
	{
		public const int IdFieldID = 1;
		public const int OpenidFieldID = 2;
		/// <summary>
		/// Set by the readers when the matching key appears; Serialize does not consult them.
		/// </summary>
		public bool hasId;
		public bool hasOpenid;
		/// <summary>
		/// 拜访车辆id
		/// </summary>
		public uint Id { get; set; }
		/// <summary>
		/// 好友openid
		/// </summary>
		public string Openid { get; set; }

		public VisitRepair()
		{
		}


		public static VisitRepair Deserialize(Stream stream)
		{
			VisitRepair instance = new VisitRepair();
			Deserialize(stream, instance);
			return instance;
		}

		public static VisitRepair DeserializeLengthDelimited(Stream stream)
		{
			VisitRepair instance = new VisitRepair();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static VisitRepair Deserialize(byte[] buffer)
		{
			VisitRepair instance = new VisitRepair();
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static VisitRepair Deserialize(byte[] buffer, VisitRepair instance)
		{
			using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
			return instance;
		}

		public static VisitRepair Deserialize(Stream stream, VisitRepair instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					case 8:
						instance.Id = ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
						continue;
					// Key 18 is field 2 with wire type 2 (2 × 8 + 2), so the string arrives as a
					// length followed by its bytes.
					case 18:
						instance.Openid = ProtocolParser.ReadString(stream);
						instance.hasOpenid = true;
						continue;
				}
				
				// Other keys are decoded in full and skipped, and a decoded field number of 0
				// stops the read with an exception.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;		
		}

		public static VisitRepair DeserializeLengthDelimited(Stream stream, VisitRepair instance)
		{
			// The end offset is the prefix plus the current position, and the loop below must land
			// on it exactly.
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
					case 8:
						instance.Id = ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
						continue;
					case 18:
						instance.Openid = ProtocolParser.ReadString(stream);
						instance.hasOpenid = true;
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new IOException("Invalid field id: 0, something went wrong in the stream");
				
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;			
		}

		public static void Serialize(Stream stream, VisitRepair instance)
		{
			// Id is written even when 0, so a default instance with a null Openid serializes to
			// just 08 00; with Openid "ab" the bytes go on with 12 02 61 62.
			stream.WriteByte((byte)8);
			ProtocolParser.WriteUInt32(stream, instance.Id);
			if (instance.Openid != null)
			{
				stream.WriteByte((byte)18);
				ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Openid));
			}
		}

		public static byte[] SerializeToBytes(VisitRepair instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

	}

}
