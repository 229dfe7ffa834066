/*
 * Carries two unsigned counts, Num and Restnum, as a protocol buffer message and converts it to
 * and from bytes. Every Deserialize overload ends in Deserialize(Stream, instance), which reads
 * tag after tag until the stream runs out. DeserializeLengthDelimited instead reads a length
 * prefix and stops at the offset that prefix gives. Serialize always writes both fields, and
 * SerializeToBytes wraps it in a MemoryStream. Only reading sets the has flags, so they record
 * which fields the incoming bytes contained.
 */
namespace Msg
{
    public class AddDailyNum
    {

        /// <summary>
        /// Field number 1. Its tag byte is (1 &lt;&lt; 3) | 0 = 8, where 0 is the varint wire type,
        /// so this is the 8 that the readers match and Serialize writes.
        /// </summary>
        public const int NumFieldID = 1;

        public const int RestnumFieldID = 2;

        /// <summary>
        /// Both flags start false and only the readers set them to true. Serialize never looks at
        /// them, and nothing resets them when an instance is reused.
        /// </summary>
        public bool hasNum;
        public bool hasRestnum;

        public static Msg.AddDailyNum Deserialize(System.IO.Stream stream)
        {
            Msg.AddDailyNum i = new Msg.AddDailyNum();
            Msg.AddDailyNum.Deserialize(stream, i);
            return i;
        }

        public static Msg.AddDailyNum DeserializeLengthDelimited(System.IO.Stream stream)
        {
            Msg.AddDailyNum i = new Msg.AddDailyNum();
            Msg.AddDailyNum.DeserializeLengthDelimited(stream, i);
            return i;
        }

        public static Msg.AddDailyNum Deserialize(byte[] buffer)
        {
            Msg.AddDailyNum i = new Msg.AddDailyNum();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.AddDailyNum.Deserialize(ms, i);
            }
            return i;
        }

        /// <summary>
        /// Fills an existing instance, so any field absent from the buffer keeps the value and flag
        /// it already had.
        /// </summary>
        public static Msg.AddDailyNum Deserialize(byte[] buffer, Msg.AddDailyNum instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.AddDailyNum.Deserialize(ms, instance);
            }
            return instance;
        }

        public static Msg.AddDailyNum Deserialize(System.IO.Stream stream, Msg.AddDailyNum instance)
        {
            while (true)
            {
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    break;
                switch (tmp)
                {
                    // A repeated field 1 overwrites the earlier value, so the last one in the
                    // stream wins.
                    case 8:
                        instance.Num = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasNum = true;
                        continue;
                    case 16:
                        instance.Restnum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasRestnum = true;
                        continue;
                }
                // Any other byte goes back to ReadKey as the first byte of the key, so keys longer
                // than one byte still decode, and then that field is skipped. Field number 0 is
                // never valid in protocol buffers and aborts the read.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if (key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static Msg.AddDailyNum DeserializeLengthDelimited(System.IO.Stream stream, Msg.AddDailyNum instance)
        {
            // The prefix counts bytes from the position just after it. A prefix of 4 read at
            // offset 0 leaves Position at 1, so the message ends at offset 5. The stream must
            // support Position.
            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                // Landing exactly on the end offset is the normal exit. Ending past it means a
                // field ran over the declared length, and that throws rather than returning the
                // message.
                if (stream.Position >= num)
                {
                    if (stream.Position == num)
                        break;
                    throw new System.InvalidOperationException("Read past max limit");
                }
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    throw new System.IO.EndOfStreamException();
                switch (tmp)
                {
                    case 8:
                        instance.Num = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasNum = true;
                        continue;
                    case 16:
                        instance.Restnum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasRestnum = true;
                        continue;
                }
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if (key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }


        public static void Serialize(System.IO.Stream stream, Msg.AddDailyNum instance)
        {
            // Writes no length prefix and includes fields that are zero or were never set. Num = 5
            // and Restnum = 300 give the bytes 08 05 10 AC 02.
            stream.WriteByte((byte)8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Num);
            stream.WriteByte((byte)16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Restnum);
        }

        public static byte[] SerializeToBytes(Msg.AddDailyNum instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Msg.AddDailyNum.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        #region Implementation of IProto

        public uint Num { get; set; }

        public uint Restnum { get; set; }

        #endregion
    }
}
