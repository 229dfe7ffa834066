/*
 * Carries an unsigned Itemid and Itemnum as a two-field protocol buffer message. The overloads
 * that take a buffer or no instance only set things up and then call the Stream-and-instance
 * readers. Those readers match tag 8 for Itemid and tag 16 for Itemnum and skip anything else.
 * Serialize writes both fields in that order, and SerializeToBytes returns the result as an array.
 */
namespace Msg
{
    public class RandomPrize
    {

        public const int ItemidFieldID = 1;

        /// <summary>
        /// Field 2 as a varint gives tag byte (2 &lt;&lt; 3) | 0 = 16.
        /// </summary>
        public const int ItemnumFieldID = 2;

        /// <summary>
        /// Set only while reading, so a caller can tell a count of 0 that was sent from a field
        /// that was never sent.
        /// </summary>
        public bool hasItemid;
        public bool hasItemnum;

        public static Msg.RandomPrize Deserialize(System.IO.Stream stream)
        {
            Msg.RandomPrize i = new Msg.RandomPrize();
            Msg.RandomPrize.Deserialize(stream, i);
            return i;
        }

        public static Msg.RandomPrize DeserializeLengthDelimited(System.IO.Stream stream)
        {
            Msg.RandomPrize i = new Msg.RandomPrize();
            Msg.RandomPrize.DeserializeLengthDelimited(stream, i);
            return i;
        }

        /// <summary>
        /// The instance is created here, so flags start false. An empty buffer returns an object
        /// with no fields marked as present.
        /// </summary>
        public static Msg.RandomPrize Deserialize(byte[] buffer)
        {
            Msg.RandomPrize i = new Msg.RandomPrize();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.RandomPrize.Deserialize(ms, i);
            }
            return i;
        }

        public static Msg.RandomPrize Deserialize(byte[] buffer, Msg.RandomPrize instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.RandomPrize.Deserialize(ms, instance);
            }
            return instance;
        }

        public static Msg.RandomPrize Deserialize(System.IO.Stream stream, Msg.RandomPrize instance)
        {
            while (true)
            {
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    break;
                // Fields may arrive in either order. If one repeats, its last value is kept.
                switch (tmp)
                {
                    case 8:
                        instance.Itemid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemid = true;
                        continue;
                    case 16:
                        instance.Itemnum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemnum = true;
                        continue;
                }
                // Unmatched bytes are the first byte of some other field's key. ReadKey decodes
                // the rest of the key and SkipKey steps over the value, and field number 0 is
                // rejected as invalid.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if (key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static Msg.RandomPrize DeserializeLengthDelimited(System.IO.Stream stream, Msg.RandomPrize instance)
        {
            // The end is absolute. A prefix of 5 read at offset 0 gives an end of 6, enough for 08
            // E9 07 10 01.
            long num = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            num += stream.Position;
            while (true)
            {
                // An exact stop at the end is the only normal exit. Crossing it throws, so a value
                // cut by the length is never accepted.
                if (stream.Position >= num)
                {
                    if (stream.Position == num)
                        break;
                    throw new System.InvalidOperationException("Read past max limit");
                }
                // Inside the declared length, a premature end of stream throws.
                int tmp = stream.ReadByte();
                if (tmp == -1)
                    throw new System.IO.EndOfStreamException();
                switch (tmp)
                {
                    case 8:
                        instance.Itemid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemid = true;
                        continue;
                    case 16:
                        instance.Itemnum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemnum = true;
                        continue;
                }
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if (key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }


        public static void Serialize(System.IO.Stream stream, Msg.RandomPrize instance)
        {
            // Writes both fields with no length prefix, even when 0. Itemid = 1001 and Itemnum = 1
            // encode as 08 E9 07 10 01.
            stream.WriteByte((byte)8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Itemid);
            stream.WriteByte((byte)16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Itemnum);
        }

        public static byte[] SerializeToBytes(Msg.RandomPrize instance)
        {
            // The stream lives only for this call. ToArray copies out exactly the bytes Serialize
            // wrote.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Msg.RandomPrize.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        #region Implementation of IProto

        public uint Itemid { get; set; }

        public uint Itemnum { get; set; }

        #endregion
    }
}
