/*
 * Encodes and decodes a protocol buffer message pairing an unsigned Chapter (field 1) with a
 * repeated list of MsgRaceInfo entries (field 2), each stored as a nested message with its own
 * length prefix. Decoding goes through Deserialize(Stream, instance) for a whole stream or
 * DeserializeLengthDelimited for a message framed by a leading varint length, and both fill the
 * same instance fields. Serialize writes Chapter, then each list element framed by its byte
 * length.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using System.Collections.Generic;

namespace Msg
{
	public class MsgSectionRaceInfo
	{
		public MsgSectionRaceInfo()
		{
		}
	
		public uint Chapter { get; set; }
	
		public List<MsgRaceInfo> Race { get; set; }
	
		public const int ChapterFieldID = 1;
		public bool hasChapter;
		public const int RaceFieldID = 2;
		public bool hasRace;
	
		public static MsgSectionRaceInfo Deserialize(Stream stream)
		{
			MsgSectionRaceInfo instance = new MsgSectionRaceInfo();
			Deserialize(stream, instance);
			return instance;
		}
	
		public static MsgSectionRaceInfo DeserializeLengthDelimited(Stream stream)
		{
			MsgSectionRaceInfo instance = new MsgSectionRaceInfo();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
	
		public static MsgSectionRaceInfo Deserialize(byte[] buffer)
		{
			MsgSectionRaceInfo instance = new MsgSectionRaceInfo();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		/// <summary>
		/// Decoding into an existing instance merges: Chapter is overwritten when present, and new
		/// Race entries are appended to the current list rather than replacing it.
		/// </summary>
		public static MsgSectionRaceInfo Deserialize(byte[] buffer, MsgSectionRaceInfo instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
	
		public static MsgSectionRaceInfo Deserialize(Stream stream, MsgSectionRaceInfo instance)
		{
			// Creating the list up front keeps Race non-null after any decode, even when no field
			// 2 appears.
			if(instance.Race == null)
				instance.Race = new List<MsgRaceInfo>();
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch(keyByte)
				{
					case 8:
						instance.Chapter = ProtocolParser.ReadUInt32(stream);
						instance.hasChapter = true;
						continue;
					case 18:
						instance.Race.Add(MsgRaceInfo.DeserializeLengthDelimited(stream));
						instance.hasRace = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							default:
								// Unknown fields are consumed according to their wire type, so
								// decoding continues at the next key.
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
	
			return instance;
		}
	
		public static MsgSectionRaceInfo DeserializeLengthDelimited(Stream stream, MsgSectionRaceInfo instance)
		{
			if(instance.Race == null)
				instance.Race = new List<MsgRaceInfo>();
			// The prefix is a varint of up to 32 bits. Adding it to Position turns it into an
			// absolute end offset for the loop.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch(keyByte)
				{
					case 8:
						instance.Chapter = ProtocolParser.ReadUInt32(stream);
						instance.hasChapter = true;
						continue;
					case 18:
						instance.Race.Add(MsgRaceInfo.DeserializeLengthDelimited(stream));
						instance.hasRace = true;
						continue;
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						switch (key.Field)
						{
							case 0:
								throw new IOException("Invalid field id: 0, something went wrong in the stream");
							default:
								ProtocolParser.SkipKey(stream, key);
								continue;
						}
				}
			}
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
	
			return instance;
		}
		
		
	
		public static void Serialize(Stream stream, MsgSectionRaceInfo instance)
		{
		    stream.WriteByte(0x8);
		    ProtocolParser.WriteUInt32(stream, (uint)instance.Chapter);
			// A null list writes nothing for field 2. An empty list also writes nothing, so both
			// decode back to an empty list.
			if(instance.Race != null)
			{
				foreach (var element in instance.Race)
				{
					stream.WriteByte(0x12);
					using (var msElement = new MemoryStream())
					{
						MsgRaceInfo.Serialize(msElement, element);
						uint length = (uint)msElement.Length;
						ProtocolParser.WriteUInt32(stream, length);
						stream.Write(msElement.GetBuffer(), 0, (int)length);
					}
				}
			}	}
	
		public static byte[] SerializeToBytes(MsgSectionRaceInfo instance)
		{
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
