/*
 * Reads and writes a message that carries only a repeated list of MsgLadder records, as field 1
 * with wire type 2. Each record is framed by a varint byte count and handed to
 * MsgLadder.DeserializeLengthDelimited, which enforces that count. This class appends the results
 * to Ladders, creating the list when it is null. Serialize frames each record the same way,
 * rendering it into a scratch MemoryStream first.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;
using System.IO;

namespace Msg
{
	public class RemLadder
	{
		public const int LaddersFieldID = 1;

		public bool hasLadders;

		#region Public Properties


        public List<MsgLadder> Ladders { get; set; }

		#endregion

		public static RemLadder DeserializeLengthDelimited (Stream stream)
		{
			var instance = new RemLadder ();
			DeserializeLengthDelimited (stream, instance);
			return instance;
		}

		public static RemLadder Deserialize (Stream stream)
		{
			var instance = new RemLadder ();
			Deserialize (stream, instance);
			return instance;
		}

		public static RemLadder Deserialize (byte[] buffer)
		{
			var instance = new RemLadder ();
			using (var ms = new MemoryStream(buffer))
				Deserialize (ms, instance);
			return instance;
		}

		public static RemLadder Deserialize (byte[] buffer, RemLadder instance)
		{
			using (var ms = new MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static RemLadder Deserialize (Stream stream, RemLadder instance)
		{
			// Existing entries are kept, so deserializing into a reused instance appends, and a
			// stream with no records yields an empty, non-null list.
			if (instance.Ladders == null)
				instance.Ladders = new List<MsgLadder>();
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
				// Key 10 is 1<<3|2. Each occurrence adds one MsgLadder, so two records in the
				// stream give a list of two in stream order.
				case 10:
					instance.Ladders.Add(MsgLadder.DeserializeLengthDelimited(stream));
					instance.hasLadders = true;
					continue;
				}
			}	
		
			return instance;
		}


		public static RemLadder DeserializeLengthDelimited(Stream stream, RemLadder instance)
		{
			if (instance.Ladders == null)
				instance.Ladders = new List<MsgLadder>();
			// The position after the length varint plus the length gives the end of this message;
			// the stream must support Position.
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
					instance.Ladders.Add(MsgLadder.DeserializeLengthDelimited(stream));
					instance.hasLadders = true;
					continue;
				}
			}

			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
			return instance;
		}


		public static void Serialize(Stream stream, RemLadder instance)
		{
			// A null Ladders writes nothing, producing the same bytes as an empty list.
			if (instance.Ladders != null)
			{
				foreach (MsgLadder element in instance.Ladders)
				{
					stream.WriteByte(10);
					
					using (var ms = new MemoryStream())
					{
						MsgLadder.Serialize(ms, element);
						uint length = (uint)ms.Length;
						ProtocolParser.WriteUInt32(stream, length);
						// Only the first length bytes of the backing array are valid, which is why
						// the count is passed explicitly rather than writing the whole buffer.
						stream.Write(ms.GetBuffer(), 0, (int)length);
					}
					}
			}
		}

		public static byte[] SerializeToBytes(RemLadder instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
