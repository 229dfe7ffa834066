/*
 * Encodes and decodes a protobuf message of five scalar fields numbered 2 through 6: three
 * unsigned varints and two booleans. Each decode loop matches the raw key byte against the five
 * one-byte keys, stores the value and sets the matching has flag. Any other key goes to
 * ProtocolParser to be skipped. ItemsData calls the length-delimited loop for each nested entry,
 * and it buffers the output of Serialize to compute that entry's length prefix.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgItem
	{
		/// <summary>
		/// Numbering starts at 2, so a field 1 in the input is treated as unknown and skipped.
		/// </summary>
		public const int ItemidFieldID = 2;
		public const int CidFieldID = 3;
		public const int NumberFieldID = 4;
		public const int IsNewFieldID = 5;
		public const int DirtyFieldID = 6;
		public uint Itemid { get; set; }

		public uint Cid { get; set; }

		public uint Number { get; set; }

		public bool IsNew { get; set; }

		public bool Dirty { get; set; }

		/// <summary>
		/// These flags record which fields appeared during decoding. A field absent from the input
		/// keeps its default value and a false flag, and a flag set earlier is never reset.
		/// </summary>
		public bool hasItemid;
		public bool hasCid;
		public bool hasNumber;
		public bool hasIsNew;
		public bool hasDirty;
		public MsgItem()
		{
		}
		
		public static MsgItem Deserialize(Stream stream)
		{
			MsgItem instance = new MsgItem();
			Deserialize(stream, instance);
			return instance;
		}

		public static MsgItem DeserializeLengthDelimited(Stream stream)
		{
			MsgItem instance = new MsgItem();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MsgItem Deserialize(byte[] buffer)
		{
			MsgItem instance = new MsgItem();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MsgItem Deserialize(byte[] buffer, MsgItem instance)
		{
			using(var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static MsgItem Deserialize(Stream stream, MsgItem instance)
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
					// Listing default first does not change matching, because C# checks every case
					// label before falling back to default.
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						if (key.Field == 0)
							throw new IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					// Keys 16 to 48 are the field numbers 2 to 6 times eight with wire type 0. For
					// example, 40 is field 5, which is read as a boolean.
					case 16:
						instance.Itemid = ProtocolParser.ReadUInt32(stream);
						instance.hasItemid = true;
						continue;
					case 24:
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 32:
						instance.Number = ProtocolParser.ReadUInt32(stream);
						instance.hasNumber = true;
						continue;
					case 40:
						instance.IsNew = ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 48:
						instance.Dirty = ProtocolParser.ReadBool(stream);
						instance.hasDirty = true;
						continue;
				}
				
			}
			
			return instance;
		}

		public static MsgItem DeserializeLengthDelimited(Stream stream, MsgItem instance)
		{
			long limit = (long)ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// The limit check runs before every key, so a message whose prefix is 0 returns at
				// once with no fields set.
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
					case 16:
						instance.Itemid = ProtocolParser.ReadUInt32(stream);
						instance.hasItemid = true;
						continue;
					case 24:
						instance.Cid = ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
						continue;
					case 32:
						instance.Number = ProtocolParser.ReadUInt32(stream);
						instance.hasNumber = true;
						continue;
					case 40:
						instance.IsNew = ProtocolParser.ReadBool(stream);
						instance.hasIsNew = true;
						continue;
					case 48:
						instance.Dirty = ProtocolParser.ReadBool(stream);
						instance.hasDirty = true;
						continue;
				}
				
			}
			
			return instance;
		}

		/// <summary>
		/// Fields are written in number order whether or not they were set. With every value zero
		/// or false, the output is 16,0,24,0,32,0,40,0,48,0.
		/// </summary>
		public static void Serialize(Stream stream, MsgItem instance)
		{
			//Itemid
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Itemid);
			//Cid
			stream.WriteByte(24);
			ProtocolParser.WriteUInt32(stream, instance.Cid);
			//Number
			stream.WriteByte(32);
			ProtocolParser.WriteUInt32(stream, instance.Number);
			//IsNew
			stream.WriteByte(40);
			ProtocolParser.WriteBool(stream, instance.IsNew);
			//Dirty
			stream.WriteByte(48);
			ProtocolParser.WriteBool(stream, instance.Dirty);
		}

		public static byte[] SerializeToBytes(MsgItem instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
