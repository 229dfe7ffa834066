/*
 * Holds three unsigned integers and converts them to and from protocol buffers wire format as
 * fields 1, 2 and 3. Two loops do the parsing: one reads the whole stream, and one is bounded by a
 * varint length prefix. Every other Deserialize overload is a thin wrapper that creates an
 * instance or wraps a byte array. Serialize always writes all three fields, and SerializeToBytes
 * collects that output into an array.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
    public class ScoreItem
    {

        public const int IdFieldID = 1;
        public uint Id { get; set; }
        /// <summary>
        /// The has flags mark fields seen during parsing. Writing does not use them.
        /// </summary>
        public bool hasId;

        public const int ScoreFieldID = 2;
        public uint Score { get; set; }
        public bool hasScore;

        public const int TypeFieldID = 3;
        public uint Type { get; set; }
        public bool hasType;

        public ScoreItem ()
        {
        }
        public static ScoreItem Deserialize (Stream stream)
        {
            ScoreItem instance = new ScoreItem ();
            Deserialize (stream, instance);
            return instance;
        }
        public static ScoreItem DeserializeLengthDelimited (Stream stream)
        {
            ScoreItem instance = new ScoreItem ();
            DeserializeLengthDelimited (stream, instance);
            return instance;
        }
        public static ScoreItem Deserialize (byte[] buffer)
        {
            ScoreItem instance = new ScoreItem ();
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        public static ScoreItem Deserialize (byte[] buffer, ScoreItem instance)
        {
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        /// <summary>
        /// Tag bytes 8, 16 and 24 are fields 1 to 3 with varint wire type. Reading into an existing
        /// instance overwrites only the fields present, leaving the others and their flags as they
        /// were.
        /// </summary>
        public static ScoreItem Deserialize (Stream stream, ScoreItem instance)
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
                case 16:
                    instance.Score = ProtocolParser.ReadUInt32 (stream);
                    instance.hasScore = true;
                    continue;
                case 24:
                    instance.Type = ProtocolParser.ReadUInt32 (stream);
                    instance.hasType = true;
                    continue;
                }
                // An unrecognised byte begins a full key. A zero field number means corrupt data,
                // and any other field is skipped.
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            return instance;
        }
        public static ScoreItem DeserializeLengthDelimited (Stream stream, ScoreItem instance)
        {
            // The prefix is relative, so the position after it is added. A prefix of 6 read from
            // position 0 ends at 7, covering 08 01 10 02 18 03.
            long length = ProtocolParser.ReadUInt32 (stream);
            length += stream.Position;
            while (stream.Position < length) {
                int b = stream.ReadByte ();
                // End of stream before the bound means a truncated message, whereas in the
                // unbounded reader it simply ends parsing.
                if (b == -1)
                    throw new EndOfStreamException ();
                switch (b) {
                case 8:
                    instance.Id = ProtocolParser.ReadUInt32 (stream);
                    instance.hasId = true;
                    continue;
                case 16:
                    instance.Score = ProtocolParser.ReadUInt32 (stream);
                    instance.hasScore = true;
                    continue;
                case 24:
                    instance.Type = ProtocolParser.ReadUInt32 (stream);
                    instance.hasType = true;
                    continue;
                }
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            // Catches a value that was read beyond the declared end.
            if (stream.Position != length)
                throw new InvalidOperationException ("Read past max limit");
            return instance;
        }
        public static void Serialize (Stream stream, ScoreItem instance)
        {
            // Each field costs at least two bytes even when zero, so the smallest output is six
            // bytes.
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt32 (stream, instance.Id);
            stream.WriteByte((byte)16);
            ProtocolParser.WriteUInt32 (stream, instance.Score);
            stream.WriteByte((byte)24);
            ProtocolParser.WriteUInt32 (stream, instance.Type);
        }

        public static byte[] SerializeToBytes (ScoreItem instance)
        {
            using (MemoryStream ms = new MemoryStream ()) {
                Serialize (ms, instance);
                return ms.ToArray ();
            }
        }
    }
}
