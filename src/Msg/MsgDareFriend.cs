/*
 * Reads and writes a message with two unsigned progress values and a text identifier in protocol
 * buffer wire format, through ProtocolParser. The byte-array and parameterless overloads only
 * create an instance or wrap a MemoryStream, then defer to one of two stream readers. One reader
 * stops at the end of the stream. The other stops at an offset computed from a leading varint
 * length. Both readers fill the same properties and set the matching has flag for each field they
 * see. Serialize writes the two numbers unconditionally and the text only when it is non-null.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{	
	public class MsgDareFriend
	{
		public const int ChapterFieldID = 1;

        /// <summary>
        /// 玩家章节
        /// </summary>
        public uint Chapter { get; set; }
        /// <summary>
        /// The has flags show which fields the last read actually found. Serialize does not look at
        /// them.
        /// </summary>
        public bool hasChapter;
        
		
		public const int LevelFieldID = 2;
        
        /// <summary>
        /// 玩家章节内关卡
        /// </summary>
        public uint Level { get; set; }
        public bool hasLevel;
		
		public const int FriendidFieldID = 3;
		/// <summary>
		/// 好友UID
		/// </summary>
		public string Friendid { get; set; }
		public bool hasFriendid;

        public MsgDareFriend()
		{
		}

        public static MsgDareFriend Deserialize(Stream stream)
        {
            MsgDareFriend instance = new MsgDareFriend( );
            Deserialize(stream, instance);
            return instance;
        }
        
		public static MsgDareFriend DeserializeLengthDelimited(Stream stream)
		{
			MsgDareFriend instance = new MsgDareFriend();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static MsgDareFriend Deserialize(byte[] buffer)
		{
			MsgDareFriend instance = new MsgDareFriend();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgDareFriend Deserialize(byte[] buffer, MsgDareFriend instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

        /// <summary>
        /// Consumes the stream to its end, so the message must be the last data in it. A repeated
        /// key overwrites the earlier value, and unknown keys are skipped by wire type.
        /// </summary>
        public static MsgDareFriend Deserialize(Stream stream, MsgDareFriend instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                // Key byte 8 is field 1 with varint wire type, since (1 << 3) | 0 = 8.
                case 8:
                    instance.Chapter = ProtocolParser.ReadUInt32(stream);
                    instance.hasChapter = true;
                    continue;
                // Key byte 16 is field 2 with varint wire type, since (2 << 3) | 0 = 16.
                case 16:
                    instance.Level = ProtocolParser.ReadUInt32(stream);
                    instance.hasLevel = true;
                    continue;
                // Key byte 26 is field 3 with length-delimited wire type, since (3 << 3) | 2 = 26.
                // The payload is decoded as a string.
                case 26:
                    instance.Friendid = ProtocolParser.ReadString(stream);
                    instance.hasFriendid = true;
                    continue;
                default:
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new IOException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }
        public static MsgDareFriend DeserializeLengthDelimited(Stream stream, MsgDareFriend instance)
        {
            // The end offset is the decoded length plus the position after the prefix. For
            // example, prefix 9 ending at position 1 gives limit 10. The stream must support
            // Position.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Only an exact hit on the limit ends the message. Overshooting throws.
                if (stream.Position >= limit) {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new InvalidOperationException("Read past max limit");
                }
                // Inside a declared length, running out of input is an error.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                    instance.Chapter = ProtocolParser.ReadUInt32(stream);
                    instance.hasChapter = true;
                    continue;
                case 16:
                    instance.Level = ProtocolParser.ReadUInt32(stream);
                    instance.hasLevel = true;
                    continue;
                case 26:
                    instance.Friendid = ProtocolParser.ReadString(stream);
                    instance.hasFriendid = true;
                    continue;
                default:
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new IOException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }

        public static void Serialize(Stream stream, MsgDareFriend instance)
        {
            // Chapter and Level are always written, so a zero and an unset value look the same to
            // the receiver.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, instance.Chapter);
            stream.WriteByte(16);
            ProtocolParser.WriteUInt32(stream, instance.Level);
            if (instance.Friendid != null)
            {
                stream.WriteByte(26);
                // The UTF-8 byte count, not the character count, becomes the length prefix that
                // the reader's ReadString consumes.
                ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Friendid));
            }
        }

        public static byte[] SerializeToBytes(MsgDareFriend instance)
        {
            using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
        }
    }
}
