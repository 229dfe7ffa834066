/*
 * Carries a single unsigned id in field 1 and moves it to and from protocol buffers wire format.
 * Deserialize(Stream, instance) reads until end of stream, while DeserializeLengthDelimited stops
 * at a boundary taken from a varint prefix. The remaining overloads create an instance or wrap a
 * byte array first. Serialize writes the id unconditionally, and SerializeToBytes returns the
 * result as an array.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
    public class TradeScoreItem
    {
        public const int IdFieldID = 1;
        public uint Id { get; set; }
        public bool hasId;

        public TradeScoreItem ()
        {
        }
        public static TradeScoreItem Deserialize (Stream stream)
        {
            TradeScoreItem instance = new TradeScoreItem ();
            Deserialize (stream, instance);
            return instance;
        }
        public static TradeScoreItem DeserializeLengthDelimited (Stream stream)
        {
            TradeScoreItem instance = new TradeScoreItem ();
            DeserializeLengthDelimited (stream, instance);
            return instance;
        }
        public static TradeScoreItem Deserialize (byte[] buffer)
        {
            TradeScoreItem instance = new TradeScoreItem ();
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        public static TradeScoreItem Deserialize (byte[] buffer, TradeScoreItem instance)
        {
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        /// <summary>
        /// Only byte 8, field 1 as a varint, is read directly, and repeats overwrite. A passed
        /// instance keeps its old Id when the field is absent.
        /// </summary>
        public static TradeScoreItem Deserialize (Stream stream, TradeScoreItem instance)
        {
            while (true) {
                int b = stream.ReadByte ();
                if (b == -1)
                    break;
                switch (b) {
                case 8:
                    instance.Id = ProtocolParser.ReadUInt32 (stream);
                    instance.hasId = true;
                    continue;
                }
                // Everything else is decoded as a key and skipped by wire type, and field 0 is
                // rejected.
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            return instance;
        }
        public static TradeScoreItem DeserializeLengthDelimited (Stream stream, TradeScoreItem instance)
        {
            // Adding the position after the prefix gives an absolute end. For Id 300 the body is
            // 08 AC 02 with a prefix of 3, so the end is 4 when reading starts at position 0.
            long length = ProtocolParser.ReadUInt32 (stream);
            length += stream.Position;
            while (stream.Position < length) {
                int b = stream.ReadByte ();
                if (b == -1)
                    throw new EndOfStreamException ();
                switch (b) {
                case 8:
                    instance.Id = ProtocolParser.ReadUInt32 (stream);
                    instance.hasId = true;
                    continue;
                }
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            // A position beyond the end means the Id varint ran past the declared length.
            if (stream.Position != length)
                throw new InvalidOperationException ("Read past max limit");
            return instance;
        }
        public static void Serialize (Stream stream, TradeScoreItem instance)
        {
            // Id 0 still writes 08 00, and the output is always between two and six bytes.
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt32 (stream, instance.Id);
        }

        public static byte[] SerializeToBytes (TradeScoreItem instance)
        {
            using (MemoryStream ms = new MemoryStream ()) {
                Serialize (ms, instance);
                return ms.ToArray ();
            }
        }
    }
}
