/*
 * Holds a single unsigned Id as a one-field protocol buffer message. Every reading overload ends
 * in one of two loops, one that runs to the end of the stream and one that stops at a
 * length-prefixed offset. Both loops store field 1 and skip any other field. Serialize writes that
 * field, and SerializeToBytes turns the output into an array.
 */
namespace Msg
{
    public class DailyCar
    {

        /// <summary>
        /// Field 1 with varint wire type gives tag byte (1 &lt;&lt; 3) | 0 = 8.
        /// </summary>
        public const int IdFieldID = 1;

        /// <summary>
        /// Becomes true only after field 1 is read, which lets a caller tell an Id of 0 in the
        /// stream from a message without one.
        /// </summary>
        public bool hasId;

        public static Msg.DailyCar Deserialize(System.IO.Stream stream)
        {
            Msg.DailyCar i = new Msg.DailyCar();
            Msg.DailyCar.Deserialize(stream, i);
            return i;
        }

        public static Msg.DailyCar DeserializeLengthDelimited(System.IO.Stream stream)
        {
            Msg.DailyCar i = new Msg.DailyCar();
            Msg.DailyCar.DeserializeLengthDelimited(stream, i);
            return i;
        }

        public static Msg.DailyCar Deserialize(byte[] buffer)
        {
            Msg.DailyCar i = new Msg.DailyCar();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.DailyCar.Deserialize(ms, i);
            }
            return i;
        }

        public static Msg.DailyCar Deserialize(byte[] buffer, Msg.DailyCar instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.DailyCar.Deserialize(ms, instance);
            }
            return instance;
        }

        public static Msg.DailyCar Deserialize(System.IO.Stream stream, Msg.DailyCar instance)
        {
            while (true)
            {
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    break;
                // Any byte other than 8 is taken as the start of some other field's key and
                // skipped, so the only field this loop keeps is field 1.
                if (tmp != 8)
                {
                    SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                    // Zero is never a valid field number, so a key that decodes to 0 stops the
                    // read with an exception.
                    if (key.Field == 0)
                        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                    SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                    continue;
                }
                // No continue is needed here because this is the end of the loop body. If field 1
                // appears twice, the later value overwrites the earlier one.
                instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                instance.hasId = true;
            }
            return instance;
        }

        public static Msg.DailyCar DeserializeLengthDelimited(System.IO.Stream stream, Msg.DailyCar instance)
        {
            // The prefix counts from the byte after it. A prefix of 3 read at offset 0 means the
            // message occupies offsets 1 to 3 and reading stops at 4.
            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                if (stream.Position >= num)
                {
                    // Only an exact stop at the end offset is accepted. A field that overruns it
                    // throws.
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
                instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                instance.hasId = true;
            }
            return instance;
        }


        public static void Serialize(System.IO.Stream stream, Msg.DailyCar instance)
        {
            // Writes no length prefix and writes Id even when it is 0. Id = 150 becomes 08 96 01.
            stream.WriteByte((byte)8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Id);
        }

        public static byte[] SerializeToBytes(Msg.DailyCar instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Msg.DailyCar.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        #region Implementation of IProto

        public uint Id { get; set; }

        #endregion
    }
}
