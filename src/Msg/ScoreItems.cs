/*
 * Reads and writes a message whose single field, number 1, is a repeated list of length-delimited
 * ScoreItem records held in Items. Both readers ensure Items exists, then add one element for
 * every key 10, delegating each element's bytes to ScoreItem.DeserializeLengthDelimited. The
 * unbounded reader stops at end of stream. The length-delimited reader stops at its prefix-derived
 * limit. Serialize writes each element as key 0x0a, a varint length and the element's bytes,
 * measured by first serializing it into a scratch stream.
 */
using System;
namespace Msg
{
	public class ScoreItems
	{
		public const int ItemsFieldID = 1;

		public ScoreItems ()
		{
		}
		public System.Collections.Generic.List<ScoreItem> Items { get; set; }

		/// <summary>
		/// Becomes true after the first element is read. It stays false when the message has no
		/// entries.
		/// </summary>
		public bool hasItems;
		public static ScoreItems Deserialize(System.IO.Stream stream)
		{
			var instance = new ScoreItems();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ScoreItems DeserializeLengthDelimited(System.IO.Stream stream)
		{
			ScoreItems instance = new ScoreItems();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ScoreItems Deserialize(byte[] buffer)
		{
			var instance = new ScoreItems();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Appends to the instance's existing Items list, so decoding twice into one instance
		/// concatenates both sets of items.
		/// </summary>
		public static ScoreItems Deserialize(byte[] buffer, ScoreItems instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static ScoreItems Deserialize(System.IO.Stream stream, ScoreItems instance)
		{
			// The list is created before reading, so a caller always gets a non-null Items even
			// from an empty buffer.
			if(instance.Items == null)
				instance.Items = new System.Collections.Generic.List<ScoreItem>();
			while(true)
			{
				int field = stream.ReadByte();
				if(field == -1)
					break;
				switch(field)
				{
					case 0:
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream"); 
					default:
					// Key 10 means field 1 with length-delimited wire type. The element consumes
					// its own length prefix and payload.
					if(field == 10){
						instance.Items.Add(ScoreItem.DeserializeLengthDelimited(stream));
						instance.hasItems = true;
						continue;
					}
					// Unknown keys are decoded from the byte already read and their values
					// skipped, which keeps the stream aligned on the next key.
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static ScoreItems DeserializeLengthDelimited(System.IO.Stream stream, ScoreItems instance)
		{
			if(instance.Items == null)
				instance.Items = new System.Collections.Generic.List<ScoreItem>();
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// The limit is absolute, the prefix value plus the position after the prefix. Element
			// reads must end exactly on it.
			limit += stream.Position;
			
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch(field)
				{
					// Running out of stream before the declared length is treated as truncation.
					case -1: 
						throw new System.IO.EndOfStreamException(); 
					case 0:
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream"); 
					default:
					if(field == 10){
						instance.Items.Add(ScoreItem.DeserializeLengthDelimited(stream));
						instance.hasItems = true;
						continue;
					}
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, ScoreItems instance)
		{
			// A null or empty Items list produces no bytes, which decodes back to an empty list.
			if(instance.Items != null)
			{
				foreach(var elem in instance.Items)
				{
					stream.WriteByte(0x0a);
					using (var ms = new System.IO.MemoryStream())
					{
						ScoreItem.Serialize(ms, elem);
						// The length is taken only after the element is fully written to the
						// scratch stream, since the prefix must precede the data.
						uint length = (uint)ms.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						// GetBuffer returns the internal array, which can be larger than the data,
						// so only length bytes are written.
						stream.Write(ms.GetBuffer(), 0, (int)length);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(ScoreItems instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
