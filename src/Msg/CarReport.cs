/*
 * Serializes and parses a four-field message of three unsigned integers and one boolean in
 * protocol buffers wire format. Two loops share the field handling: Deserialize(Stream, instance)
 * stops at end of stream, and DeserializeLengthDelimited stops at a position computed from a
 * varint length prefix. The remaining overloads allocate an instance or turn a byte array into a
 * MemoryStream and delegate. Serialize writes all four fields in field order without checking the
 * has flags.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
    public class CarReport
    {

        public const int SlotFieldID = 1;
        public uint Slot { get; set; }
        public bool hasSlot;

        public const int FlatFieldID = 2;
        public bool Flat { get; set; }
        /// <summary>
        /// Tells a received false apart from an absent field, since Flat is false in both cases.
        /// </summary>
        public bool hasFlat;

        public const int CountFieldID = 3;
        public uint Count { get; set; }
        public bool hasCount;

        public const int TimeFieldID = 4;
        public uint Time { get; set; }
        public bool hasTime;

        public CarReport ()
        {
        }
        public static CarReport Deserialize (Stream stream)
        {
            CarReport instance = new CarReport ();
            Deserialize (stream, instance);
            return instance;
        }
        public static CarReport DeserializeLengthDelimited (Stream stream)
        {
            CarReport instance = new CarReport ();
            DeserializeLengthDelimited (stream, instance);
            return instance;
        }
        public static CarReport Deserialize (byte[] buffer)
        {
            CarReport instance = new CarReport ();
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        public static CarReport Deserialize (byte[] buffer, CarReport instance)
        {
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        /// <summary>
        /// Each tag is the field number shifted left three bits, with varint wire type 0: 8 is
        /// Slot, 16 is Flat, 24 is Count and 32 is Time. A passed instance keeps its existing
        /// values for fields the stream omits.
        /// </summary>
        public static CarReport Deserialize (Stream stream, CarReport instance)
        {
            while (true) {
                int b = stream.ReadByte ();
                if (b == -1)
                    break;
                switch (b) {
                case 8:
                    instance.Slot = ProtocolParser.ReadUInt32 (stream);
                    instance.hasSlot = true;
                    continue;
                case 16:
                    instance.Flat = ProtocolParser.ReadBool (stream);
                    instance.hasFlat = true;
                    continue;
                case 24:
                    instance.Count = ProtocolParser.ReadUInt32 (stream);
                    instance.hasCount = true;
                    continue;
                case 32:
                    instance.Time = ProtocolParser.ReadUInt32 (stream);
                    instance.hasTime = true;
                    continue;
                }
                // Any other byte is the first byte of a key. The field it names is skipped by wire
                // type, and field 0 is rejected as malformed.
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            return instance;
        }
        public static CarReport DeserializeLengthDelimited (Stream stream, CarReport instance)
        {
            // The absolute end is the prefix value plus the position after reading it, so a
            // one-byte prefix of 8 read from position 0 gives an end of 9.
            long length = ProtocolParser.ReadUInt32 (stream);
            length += stream.Position;
            while (stream.Position < length) {
                int b = stream.ReadByte ();
                // The stream ended before the declared length was used up.
                if (b == -1)
                    throw new EndOfStreamException ();
                switch (b) {
                case 8:
                    instance.Slot = ProtocolParser.ReadUInt32 (stream);
                    instance.hasSlot = true;
                    continue;
                case 16:
                    instance.Flat = ProtocolParser.ReadBool (stream);
                    instance.hasFlat = true;
                    continue;
                case 24:
                    instance.Count = ProtocolParser.ReadUInt32 (stream);
                    instance.hasCount = true;
                    continue;
                case 32:
                    instance.Time = ProtocolParser.ReadUInt32 (stream);
                    instance.hasTime = true;
                    continue;
                }
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            // Overshooting the end means a varint ran across the message boundary.
            if (stream.Position != length)
                throw new InvalidOperationException ("Read past max limit");
            return instance;
        }
        public static void Serialize (Stream stream, CarReport instance)
        {
            // Slot 2, Flat true, Count 0 and Time 7 encode as 08 02 10 01 18 00 20 07. Zeros and
            // false are still written.
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt32 (stream, instance.Slot);
            stream.WriteByte((byte)16);
            ProtocolParser.WriteBool (stream, instance.Flat);
            stream.WriteByte((byte)24);
            ProtocolParser.WriteUInt32 (stream, instance.Count);
            stream.WriteByte((byte)32);
            ProtocolParser.WriteUInt32 (stream, instance.Time);
        }

        /// <summary>
        /// ToArray returns a copy sized to exactly the written bytes.
        /// </summary>
        public static byte[] SerializeToBytes (CarReport instance)
        {
            using (MemoryStream ms = new MemoryStream ()) {
                Serialize (ms, instance);
                return ms.ToArray ();
            }
        }
    }
}
