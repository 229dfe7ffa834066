/*
 * Encodes and decodes a one-field message, an unsigned tip value in field 1, in protocol buffers
 * wire format. Deserialize(Stream, instance) reads to the end of the stream, while
 * DeserializeLengthDelimited reads a varint size first and stops there. The other overloads only
 * create the instance or wrap a byte array, and SerializeToBytes wraps Serialize.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
    public class CarParkTip
    {

        public const int TipFieldID = 1;
        public uint Tip { get; set; }
        public bool hasTip;

        public CarParkTip ()
        {
        }
        public static CarParkTip Deserialize (Stream stream)
        {
            CarParkTip instance = new CarParkTip ();
            Deserialize (stream, instance);
            return instance;
        }
        public static CarParkTip DeserializeLengthDelimited (Stream stream)
        {
            CarParkTip instance = new CarParkTip ();
            DeserializeLengthDelimited (stream, instance);
            return instance;
        }
        public static CarParkTip Deserialize (byte[] buffer)
        {
            CarParkTip instance = new CarParkTip ();
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        public static CarParkTip Deserialize (byte[] buffer, CarParkTip instance)
        {
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        /// <summary>
        /// Byte 8 is field 1 as a varint, and a later copy of the field replaces an earlier one. An
        /// existing instance keeps its old Tip and hasTip if the stream lacks the field.
        /// </summary>
        public static CarParkTip Deserialize (Stream stream, CarParkTip instance)
        {
            while (true) {
                int b = stream.ReadByte ();
                if (b == -1)
                    break;
                switch (b) {
                case 8:
                    instance.Tip = ProtocolParser.ReadUInt32 (stream);
                    instance.hasTip = true;
                    continue;
                }
                // Any other key, including a multi-byte one, is read fully and its payload is
                // skipped by wire type.
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            return instance;
        }
        public static CarParkTip DeserializeLengthDelimited (Stream stream, CarParkTip instance)
        {
            // Adding the position after the prefix turns the size into an absolute end. A prefix
            // of 2 read from position 0 gives an end of 3, just enough for 08 05.
            long length = ProtocolParser.ReadUInt32 (stream);
            length += stream.Position;
            while (stream.Position < length) {
                int b = stream.ReadByte ();
                if (b == -1)
                    throw new EndOfStreamException ();
                switch (b) {
                case 8:
                    instance.Tip = ProtocolParser.ReadUInt32 (stream);
                    instance.hasTip = true;
                    continue;
                }
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            // A position past the end means a value straddled the declared boundary.
            if (stream.Position != length)
                throw new InvalidOperationException ("Read past max limit");
            return instance;
        }
        public static void Serialize (Stream stream, CarParkTip instance)
        {
            // Written unconditionally, so Tip 0 still yields 08 00.
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt32 (stream, instance.Tip);
        }

        public static byte[] SerializeToBytes (CarParkTip instance)
        {
            using (MemoryStream ms = new MemoryStream ()) {
                Serialize (ms, instance);
                return ms.ToArray ();
            }
        }
    }
}
