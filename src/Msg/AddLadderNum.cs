/*
 * Encodes and decodes a two-field protocol buffer message with unsigned Num and Restnum values.
 * The byte-array and single-argument overloads create or wrap what they need and then call the
 * Stream-and-instance readers. One reader treats the whole rest of the stream as the message. The
 * other trusts a leading length and must end exactly on it. Writing goes through Serialize, which
 * emits field 1 and then field 2 with no length, and SerializeToBytes returns those bytes as an
 * array.
 */
namespace Msg
{
    public class AddLadderNum
    {

        public const int NumFieldID = 1;

        /// <summary>
        /// Field number 2, whose varint tag byte is (2 &lt;&lt; 3) | 0 = 16.
        /// </summary>
        public const int RestnumFieldID = 2;

        /// <summary>
        /// Set only when the matching tag is read. A fresh instance has both flags false even
        /// though Num and Restnum read as 0.
        /// </summary>
        public bool hasNum;
        public bool hasRestnum;

        public static Msg.AddLadderNum Deserialize(System.IO.Stream stream)
        {
            Msg.AddLadderNum i = new Msg.AddLadderNum();
            Msg.AddLadderNum.Deserialize(stream, i);
            return i;
        }

        public static Msg.AddLadderNum DeserializeLengthDelimited(System.IO.Stream stream)
        {
            Msg.AddLadderNum i = new Msg.AddLadderNum();
            Msg.AddLadderNum.DeserializeLengthDelimited(stream, i);
            return i;
        }

        public static Msg.AddLadderNum Deserialize(byte[] buffer)
        {
            Msg.AddLadderNum i = new Msg.AddLadderNum();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.AddLadderNum.Deserialize(ms, i);
            }
            return i;
        }

        /// <summary>
        /// Reuses the given instance without clearing it. Decoding into an object that already
        /// holds data merges the two, and any field in the buffer replaces the old value.
        /// </summary>
        public static Msg.AddLadderNum Deserialize(byte[] buffer, Msg.AddLadderNum instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.AddLadderNum.Deserialize(ms, instance);
            }
            return instance;
        }

        public static Msg.AddLadderNum Deserialize(System.IO.Stream stream, Msg.AddLadderNum instance)
        {
            while (true)
            {
                // A return of -1 at a tag position is the only clean way out, so any bytes that
                // follow this message in the stream would be parsed as more fields.
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    break;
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
                // An unrecognised first byte may be one byte of a longer key, so ReadKey gets that
                // byte together with the stream to finish decoding it. SkipKey then moves past the
                // value according to its wire type.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if (key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static Msg.AddLadderNum DeserializeLengthDelimited(System.IO.Stream stream, Msg.AddLadderNum instance)
        {
            // The end offset is absolute. With the prefix byte 04 at offset 10, Position becomes
            // 11 and reading must stop at offset 15.
            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                // Overshooting the end offset means the last field crossed the declared boundary,
                // and the read fails instead of returning a partial result.
                if (stream.Position >= num)
                {
                    if (stream.Position == num)
                        break;
                    throw new System.InvalidOperationException("Read past max limit");
                }
                // Running out of stream before the end offset is an error here, unlike the plain
                // reader.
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


        public static void Serialize(System.IO.Stream stream, Msg.AddLadderNum instance)
        {
            // Both fields are written every time. For example, Num = 1 and Restnum = 128 encode as
            // 08 01 10 80 01, because 128 needs two varint bytes.
            stream.WriteByte((byte)8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Num);
            stream.WriteByte((byte)16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Restnum);
        }

        public static byte[] SerializeToBytes(Msg.AddLadderNum instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Msg.AddLadderNum.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        #region Implementation of IProto

        public uint Num { get; set; }

        public uint Restnum { get; set; }

        #endregion
    }
}
