/*
 * Turns a race result message into protocol buffer bytes and back: Time, Result, Useno2 and Myrank
 * as unsigned integers in fields 1, 2, 4 and 5, and the string Operate in field 3. Each reader
 * loops over keys, matching single-byte keys in a switch and handing anything else to
 * ProtocolParser to decode and skip. The unprefixed reader ends at end of stream, the prefixed one
 * at its declared length. Serialize writes fields in number order, with Operate left out when
 * null.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
using MsgEnum;

namespace Msg
{	
	public class MsgRaceResult
	{
		public const int TimeFieldID = 1;
		public const int ResultFieldID = 2;
		public const int OperateFieldID = 3;
		public const int Useno2FieldID = 4;
		public const int MyrankFieldID = 5;
		public uint Time { get; set; }
		public uint Result { get; set; }
		public string Operate { get; set; }
		public uint Useno2 { get; set; }
		public uint Myrank { get; set; }
		/// <summary>
		/// Only reading sets these; a property at its default of 0 cannot by itself tell whether
		/// the field was sent.
		/// </summary>
		public bool hasTime;
		public bool hasResult;
		public bool hasOperate;
		public bool hasUseno2;
		public bool hasMyrank;
		
		public MsgRaceResult()
		{
		}
		
		public static MsgRaceResult Deserialize(Stream stream)
		{
			MsgRaceResult instance = new MsgRaceResult();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgRaceResult DeserializeLengthDelimited(Stream stream)
		{
			MsgRaceResult instance = new MsgRaceResult();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MsgRaceResult Deserialize(byte[] buffer)
		{
			MsgRaceResult instance = new MsgRaceResult();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads into an existing object, so fields missing from the buffer keep their old values
		/// and flags.
		/// </summary>
		public static MsgRaceResult Deserialize(byte[] buffer, MsgRaceResult instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgRaceResult Deserialize(Stream stream, MsgRaceResult instance)
		{
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    break;
				}
				
				switch (keyByte)
				{
                    case 8:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 16:
						instance.Result = ProtocolParser.ReadUInt32(stream);
						instance.hasResult = true;
						continue;
					case 26:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
					// Keys 32 and 40 are fields 4 and 5 with varint wire type; key 26 before them
					// is the length-delimited string of field 3.
					case 32:
						instance.Useno2 = ProtocolParser.ReadUInt32(stream);
						instance.hasUseno2 = true;
						continue;
					case 40:
						instance.Myrank = ProtocolParser.ReadUInt32(stream);
						instance.hasMyrank = true;
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		public static MsgRaceResult DeserializeLengthDelimited(Stream stream, MsgRaceResult instance)
		{
			// Example: a prefix of 20 read with Position then at 3 gives limit 23; the loop must
			// end with Position exactly 23.
			long length = ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				// Checked before each key, so a field that straddles the limit is only detected
				// after it has been read.
				if (stream.Position >= limit)
				{
				    if (stream.Position == limit)
        				break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
				{
				    throw new System.IO.EndOfStreamException();
				}
				
				switch (keyByte)
				{
                    case 8:
						instance.Time = ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
						continue;
					case 16:
						instance.Result = ProtocolParser.ReadUInt32(stream);
						instance.hasResult = true;
						continue;
					case 26:
						instance.Operate = ProtocolParser.ReadString(stream);
						instance.hasOperate = true;
						continue;
					case 32:
						instance.Useno2 = ProtocolParser.ReadUInt32(stream);
						instance.hasUseno2 = true;
						continue;
					case 40:
						instance.Myrank = ProtocolParser.ReadUInt32(stream);
						instance.hasMyrank = true;
						continue;
				
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint fieldId = key.Field;
						if (fieldId == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						ProtocolParser.SkipKey(stream, key);
						continue;
				}
			}
			return instance;
		}
		
		
		public static void Serialize(Stream stream, MsgRaceResult instance)
		{
			stream.WriteByte(0x8);
			ProtocolParser.WriteUInt32(stream, instance.Time);
			stream.WriteByte(0x10);
			ProtocolParser.WriteUInt32(stream, instance.Result);
			if(instance.Operate != null)
			{
				stream.WriteByte(0x1a);
				ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Operate));
			}
			// The integers after Operate are written whether or not it was, keeping keys in
			// ascending field order: 0x20 is field 4, 0x28 field 5.
			stream.WriteByte(0x20);
			ProtocolParser.WriteUInt32(stream, instance.Useno2);
			stream.WriteByte(0x28);
			ProtocolParser.WriteUInt32(stream, instance.Myrank);
		}
		
		public static byte[] SerializeToBytes(MsgRaceResult instance)
		{
			// The scratch stream is disposed after ToArray has copied the bytes out.
			using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
