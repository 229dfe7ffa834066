/*
 * Reads and writes a message in protocol buffers wire format whose only field is a repeated list
 * of LadderRankMsg entries, field 1 with wire type 2. Deserialize reads to the end of the stream,
 * while DeserializeLengthDelimited stops at a byte count read from a leading varint. Both append
 * each parsed entry to List. Serialize writes nothing but list entries, each as key 10, a varint
 * length and then the element bytes.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Msg
{
	public class LadderRankTen
	{
		public const int ListFieldID = 1;

		public bool hasList;

		#region Public Properties


		public List<LadderRankMsg> List{ get; set; }

		#endregion

		public static LadderRankTen DeserializeLengthDelimited (Stream stream)
		{
			var instance = new LadderRankTen ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static LadderRankTen Deserialize (Stream stream)
		{
			var instance = new LadderRankTen ();
			Deserialize (stream, instance);
			return instance;
		}

		public static LadderRankTen Deserialize (byte[] buffer)
		{
			var instance = new LadderRankTen ();
			using (var ms = new MemoryStream(buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static LadderRankTen Deserialize (byte[] buffer, LadderRankTen instance)
		{
			using (var ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static LadderRankTen Deserialize (Stream stream, LadderRankTen instance)
		{
			// The list is created only when it is null, so repeated reads into the same instance
			// accumulate entries.
			if (instance.List == null)
				instance.List = new List<LadderRankMsg>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
				default:
					Key key = ProtocolParser.ReadKey ((byte)keyByte, stream);
					if (key.Field == 0)
						throw new IOException ("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey (stream, key);
					continue;
				case 10:
					// The element reader consumes its own length prefix, so this loop resumes
					// exactly at the next key.
					instance.List.Add(LadderRankMsg.DeserializeLengthDelimited(stream));
					instance.hasList = true;
					continue;
				}
			}	
		
			return instance;
		}


		public static LadderRankTen DeserializeLengthDelimited(Stream stream, LadderRankTen instance)
		{
			if (instance.List == null)
				instance.List = new List<LadderRankMsg>();
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
				default:
					Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
					if (key.Field == 0)
						throw new IOException ("Invalid field id: 0, something went wrong in the stream");
					
					ProtocolParser.SkipKey(stream, key);
					continue;
				case 10:
					instance.List.Add(LadderRankMsg.DeserializeLengthDelimited(stream));
					instance.hasList = true;
					continue;
				}
			}

			// If an element reader consumed more bytes than the outer length allows, Position ends
			// up beyond limit and this exception is thrown.
			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
			return instance;
		}


		public static void Serialize(Stream stream, LadderRankTen instance)
		{
			// With a null or empty List the output is zero bytes, which Deserialize turns back
			// into an empty List with hasList false.
			if (instance.List != null)
			{
				foreach (LadderRankMsg element in instance.List)
				{
					stream.WriteByte(10);
					
					using (var ms = new MemoryStream())
					{
						LadderRankMsg.Serialize(ms, element);
						// Example: an element that serializes to 12 bytes produces 0x0A, then the
						// varint 0x0C, then those 12 bytes.
						uint length = (uint)ms.Length;
						ProtocolParser.WriteUInt32(stream, length);
						stream.Write(ms.GetBuffer(), 0, (int)length);
					}
					}
			}
		}

		public static byte[] SerializeToBytes(LadderRankTen instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
