/*
 * Wraps one unsigned Num as a protocol buffer message with a single field. The Deserialize
 * overloads read until the stream ends, and the DeserializeLengthDelimited pair first reads a byte
 * count and stops there. Both store field 1, set hasNum, and skip any other field by its key.
 * Serialize and SerializeToBytes write the same field back.
 */
namespace Msg
{
    public class DailyNum
    {

        public const int NumFieldID = 1;

        /// <summary>
        /// Serialize never reads this flag, so it is only meaningful after a read.
        /// </summary>
        public bool hasNum;

        public static Msg.DailyNum Deserialize(System.IO.Stream stream)
        {
            Msg.DailyNum i = new Msg.DailyNum();
            Msg.DailyNum.Deserialize(stream, i);
            return i;
        }

        public static Msg.DailyNum DeserializeLengthDelimited(System.IO.Stream stream)
        {
            Msg.DailyNum i = new Msg.DailyNum();
            Msg.DailyNum.DeserializeLengthDelimited(stream, i);
            return i;
        }

        /// <summary>
        /// An empty buffer yields Num = 0 with hasNum false, because the loop exits at the first
        /// ReadByte.
        /// </summary>
        public static Msg.DailyNum Deserialize(byte[] buffer)
        {
            Msg.DailyNum i = new Msg.DailyNum();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.DailyNum.Deserialize(ms, i);
            }
            return i;
        }

        public static Msg.DailyNum Deserialize(byte[] buffer, Msg.DailyNum instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.DailyNum.Deserialize(ms, instance);
            }
            return instance;
        }

        public static Msg.DailyNum Deserialize(System.IO.Stream stream, Msg.DailyNum instance)
        {
            while (true)
            {
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    break;
                // Every other tag, including field 1 sent with a different wire type, goes through
                // ReadKey and SkipKey rather than being stored.
                if (tmp != 8)
                {
                    SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                    // A key whose field number decodes to 0 can only come from corrupt or
                    // misaligned bytes, so the read stops with an exception.
                    if (key.Field == 0)
                        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
                // The value after tag 8 is read as a varint. A later field 1 replaces it, so the
                // last one wins.
                instance.Num = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                instance.hasNum = true;
            }
            return instance;
        }

        public static Msg.DailyNum DeserializeLengthDelimited(System.IO.Stream stream, Msg.DailyNum instance)
        {
            // The prefix plus the Position after reading it gives the absolute end. A prefix of 2
            // at offset 0 means an end of 3, which fits exactly 08 05.
            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                // Finishing exactly on the end offset is the normal exit. Going past it throws,
                // and so does hitting end of stream first.
                if (stream.Position >= num)
                {
                    if (stream.Position == num)
                        break;
                    throw new System.InvalidOperationException("Read past max limit");
                }
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    throw new System.IO.EndOfStreamException();
                if (tmp != 8)
                {
                    SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                    if (key.Field == 0)
                        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
                instance.Num = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                instance.hasNum = true;
            }
            return instance;
        }


        public static void Serialize(System.IO.Stream stream, Msg.DailyNum instance)
        {
            // Always writes the tag and value, so Num = 0 still produces the two bytes 08 00.
            stream.WriteByte((byte)8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Num);
        }

        public static byte[] SerializeToBytes(Msg.DailyNum instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Msg.DailyNum.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        #region Implementation of IProto

        public uint Num { get; set; }

        #endregion
    }
}
