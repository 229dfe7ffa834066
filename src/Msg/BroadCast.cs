/*
 * Converts a two-field message, an unsigned priority and a text string, to and from protocol
 * buffers wire format. All reading goes through one of two loops. Deserialize(Stream, instance)
 * reads tagged fields until the stream ends. DeserializeLengthDelimited first reads a varint byte
 * count and stops at that boundary. The other overloads only create an instance or wrap a byte
 * array in a MemoryStream before delegating.
 */
using System;
using System.IO;
using System.Text;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
    public class BroadCast
    {

        public const int PriorityFieldID = 1;
        public uint Priority { get; set; }
        /// <summary>
        /// The readers set this to true when field 1 arrives. Serialize ignores it and always
        /// writes Priority.
        /// </summary>
        public bool hasPriority;

        public const int MsgFieldID = 2;
        public string Msg { get; set; }
        public bool hasMsg;

        public BroadCast ()
        {
        }
        public static BroadCast Deserialize (Stream stream)
        {
            BroadCast instance = new BroadCast ();
            Deserialize (stream, instance);
            return instance;
        }
        public static BroadCast DeserializeLengthDelimited (Stream stream)
        {
            BroadCast instance = new BroadCast ();
            DeserializeLengthDelimited (stream, instance);
            return instance;
        }
        public static BroadCast Deserialize (byte[] buffer)
        {
            BroadCast instance = new BroadCast ();
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        public static BroadCast Deserialize (byte[] buffer, BroadCast instance)
        {
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        /// <summary>
        /// Fills the given instance in place. Fields missing from the stream keep their old values,
        /// has flags are never cleared, and a repeated field overwrites the earlier value. Byte 8
        /// is field 1 as a varint (1 &lt;&lt; 3 | 0), and byte 18 is field 2 as length-delimited (2
        /// &lt;&lt; 3 | 2).
        /// </summary>
        public static BroadCast Deserialize (Stream stream, BroadCast instance)
        {
            while (true) {
                int b = stream.ReadByte ();
                if (b == -1)
                    break;
                switch (b) {
                case 8:
                    instance.Priority = ProtocolParser.ReadUInt32 (stream);
                    instance.hasPriority = true;
                    continue;
                case 18:
                    instance.Msg = ProtocolParser.ReadString (stream);
                    instance.hasMsg = true;
                    continue;
                }
                // Any other byte starts a key, possibly several bytes long, that ReadKey finishes
                // decoding. The field is then skipped by its wire type, so a known field sent with
                // another wire type is skipped too.
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            return instance;
        }
        public static BroadCast DeserializeLengthDelimited (Stream stream, BroadCast instance)
        {
            // The prefix counts the bytes after itself, so adding the position after it gives an
            // absolute end. A prefix of 6 that ends at position 1 gives an end of 7.
            long length = ProtocolParser.ReadUInt32 (stream);
            length += stream.Position;
            while (stream.Position < length) {
                int b = stream.ReadByte ();
                if (b == -1)
                    throw new EndOfStreamException ();
                switch (b) {
                case 8:
                    instance.Priority = ProtocolParser.ReadUInt32 (stream);
                    instance.hasPriority = true;
                    continue;
                case 18:
                    instance.Msg = ProtocolParser.ReadString (stream);
                    instance.hasMsg = true;
                    continue;
                }
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            // A value that crossed the declared end leaves the position past length.
            if (stream.Position != length)
                throw new InvalidOperationException ("Read past max limit");
            return instance;
        }
        public static void Serialize (Stream stream, BroadCast instance)
        {
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt32 (stream, instance.Priority);
            // A null Msg is left out, while an empty string still writes tag 18 and a zero length.
            // Priority 5 with Msg "ab" gives 08 05 12 02 61 62.
            if(instance.Msg != null)
            {
                stream.WriteByte((byte)18);
                ProtocolParser.WriteBytes (stream, System.Text.Encoding.UTF8.GetBytes(instance.Msg));
            }
        }

        public static byte[] SerializeToBytes (BroadCast instance)
        {
            using (MemoryStream ms = new MemoryStream ()) {
                Serialize (ms, instance);
                return ms.ToArray ();
            }
        }
    }
}
