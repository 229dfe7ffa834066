/*
 * Reads and writes a message of three unsigned integers, fields 1 to 3, in protocol buffers wire
 * format. Parsing happens in Deserialize(Stream, instance), which consumes the stream to its end,
 * or in DeserializeLengthDelimited, which reads a varint byte count first and stops there. The
 * remaining overloads build a new instance or wrap a byte array before delegating. Serialize emits
 * all three fields every time.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
    public class CarBack
    {

        public const int IdFieldID = 1;
        public uint Id { get; set; }
        /// <summary>
        /// hasId, hasSlot and hasParkid record only which fields a parse saw. Serialize does not
        /// consult them.
        /// </summary>
        public bool hasId;

        public const int SlotFieldID = 2;
        public uint Slot { get; set; }
        public bool hasSlot;

        public const int ParkidFieldID = 3;
        public uint Parkid { get; set; }
        public bool hasParkid;

        public CarBack ()
        {
        }
        public static CarBack Deserialize (Stream stream)
        {
            CarBack instance = new CarBack ();
            Deserialize (stream, instance);
            return instance;
        }
        public static CarBack DeserializeLengthDelimited (Stream stream)
        {
            CarBack instance = new CarBack ();
            DeserializeLengthDelimited (stream, instance);
            return instance;
        }
        public static CarBack Deserialize (byte[] buffer)
        {
            CarBack instance = new CarBack ();
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        public static CarBack Deserialize (byte[] buffer, CarBack instance)
        {
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        /// <summary>
        /// Each tag byte is the field number shifted left three bits plus wire type 0 for a varint,
        /// so 8, 16 and 24 select fields 1, 2 and 3. A passed-in instance is updated in place, so
        /// values from an earlier parse survive when the stream omits them.
        /// </summary>
        public static CarBack Deserialize (Stream stream, CarBack instance)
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
                    instance.Slot = ProtocolParser.ReadUInt32 (stream);
                    instance.hasSlot = true;
                    continue;
                case 24:
                    instance.Parkid = ProtocolParser.ReadUInt32 (stream);
                    instance.hasParkid = true;
                    continue;
                }
                // Bytes outside the switch are decoded as a full key, and that field is skipped by
                // its wire type. Field number 0 is never valid in the format.
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            return instance;
        }
        public static CarBack DeserializeLengthDelimited (Stream stream, CarBack instance)
        {
            // The end position is the byte count plus the position just after the prefix. A
            // one-byte prefix of 6 read from position 0 ends at 1, giving an end of 7.
            long length = ProtocolParser.ReadUInt32 (stream);
            length += stream.Position;
            while (stream.Position < length) {
                int b = stream.ReadByte ();
                // End of stream inside the declared length means the message was cut short.
                if (b == -1)
                    throw new EndOfStreamException ();
                switch (b) {
                case 8:
                    instance.Id = ProtocolParser.ReadUInt32 (stream);
                    instance.hasId = true;
                    continue;
                case 16:
                    instance.Slot = ProtocolParser.ReadUInt32 (stream);
                    instance.hasSlot = true;
                    continue;
                case 24:
                    instance.Parkid = ProtocolParser.ReadUInt32 (stream);
                    instance.hasParkid = true;
                    continue;
                }
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            // A position beyond the end means the last field's value ran across the boundary.
            if (stream.Position != length)
                throw new InvalidOperationException ("Read past max limit");
            return instance;
        }
        public static void Serialize (Stream stream, CarBack instance)
        {
            // Zero values are written too, so Id 1, Slot 0 and Parkid 3 give 08 01 10 00 18 03.
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt32 (stream, instance.Id);
            stream.WriteByte((byte)16);
            ProtocolParser.WriteUInt32 (stream, instance.Slot);
            stream.WriteByte((byte)24);
            ProtocolParser.WriteUInt32 (stream, instance.Parkid);
        }

        public static byte[] SerializeToBytes (CarBack instance)
        {
            using (MemoryStream ms = new MemoryStream ()) {
                Serialize (ms, instance);
                return ms.ToArray ();
            }
        }
    }
}
