/*
 * Represents a three-field protocol buffer message with unsigned Id, Value and Time. The reading
 * overloads all end in one of two loops that match tags 8, 16 and 24 and set the matching has
 * flag. One loop runs to the end of the stream. The other is bounded by a leading length and
 * requires an exact finish. Serialize writes all three fields in field-number order, and
 * SerializeToBytes collects that output as an array.
 */
namespace Msg
{
    public class DiscountItem
    {

        public const int IdFieldID = 1;

        public const int ValueFieldID = 2;

        /// <summary>
        /// Field 3 gives tag byte (3 &lt;&lt; 3) | 0 = 24, the third case the readers match.
        /// </summary>
        public const int TimeFieldID = 3;

        /// <summary>
        /// Each flag is set only when its field is read. Nothing clears them, so an instance reused
        /// for a second read keeps the flags from the first.
        /// </summary>
        public bool hasId;
        public bool hasValue;
        public bool hasTime;

        public static Msg.DiscountItem Deserialize(System.IO.Stream stream)
        {
            Msg.DiscountItem i = new Msg.DiscountItem();
            Msg.DiscountItem.Deserialize(stream, i);
            return i;
        }

        public static Msg.DiscountItem DeserializeLengthDelimited(System.IO.Stream stream)
        {
            Msg.DiscountItem i = new Msg.DiscountItem();
            Msg.DiscountItem.DeserializeLengthDelimited(stream, i);
            return i;
        }

        public static Msg.DiscountItem Deserialize(byte[] buffer)
        {
            Msg.DiscountItem i = new Msg.DiscountItem();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.DiscountItem.Deserialize(ms, i);
            }
            return i;
        }

        /// <summary>
        /// Decodes into the given instance, so fields missing from the buffer keep their earlier
        /// values instead of resetting to 0.
        /// </summary>
        public static Msg.DiscountItem Deserialize(byte[] buffer, Msg.DiscountItem instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.DiscountItem.Deserialize(ms, instance);
            }
            return instance;
        }

        public static Msg.DiscountItem Deserialize(System.IO.Stream stream, Msg.DiscountItem instance)
        {
            while (true)
            {
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    break;
                // Tags are matched as single bytes, and fields may come in any order. A repeated
                // field takes its last value.
                switch (tmp)
                {
                    case 8:
                        instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasId = true;
                        continue;
                    case 16:
                        instance.Value = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasValue = true;
                        continue;
                    case 24:
                        instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasTime = true;
                        continue;
                }
                // Any byte not in the switch starts some other key. ReadKey completes it from the
                // stream and SkipKey skips its value, so unknown fields do not stop the read.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if (key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static Msg.DiscountItem DeserializeLengthDelimited(System.IO.Stream stream, Msg.DiscountItem instance)
        {
            // The end offset is the length plus the Position after the prefix. A prefix of 7 at
            // offset 0 bounds the message to offsets 1 to 7, ending at 8.
            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                // Reaching the end offset exactly ends the message. Going beyond it means a value
                // crossed the boundary, so the read throws.
                if (stream.Position >= num)
                {
                    if (stream.Position == num)
                        break;
                    throw new System.InvalidOperationException("Read past max limit");
                }
                // Inside the declared length, running out of stream is an error rather than a
                // normal end.
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    throw new System.IO.EndOfStreamException();
                switch (tmp)
                {
                    case 8:
                        instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasId = true;
                        continue;
                    case 16:
                        instance.Value = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasValue = true;
                        continue;
                    case 24:
                        instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasTime = true;
                        continue;
                }
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if (key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }


        public static void Serialize(System.IO.Stream stream, Msg.DiscountItem instance)
        {
            // All three fields are written even when 0. Id = 2, Value = 10 and Time = 1000 give 08
            // 02 10 0A 18 E8 07, which is the seven bytes the length example above bounds.
            stream.WriteByte((byte)8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Id);
            stream.WriteByte((byte)16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Value);
            stream.WriteByte((byte)24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Time);
        }

        public static byte[] SerializeToBytes(Msg.DiscountItem instance)
        {
            // ToArray copies only the bytes written, so the array length equals the encoded
            // message size.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Msg.DiscountItem.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        #region Implementation of IProto

        public uint Id { get; set; }

        public uint Value { get; set; }

        public uint Time { get; set; }

        #endregion
    }
}
