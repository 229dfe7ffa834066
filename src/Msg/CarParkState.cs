/*
 * Converts a message holding an unsigned car id and a nested MsgPark to and from protocol buffers
 * wire format. The nested message travels as a length-delimited field. On reading, the stream is
 * handed to MsgPark.DeserializeLengthDelimited; on writing, MsgPark is serialized into a temporary
 * buffer so its size is known first. Both entry loops, whole-stream Deserialize and prefix-bounded
 * DeserializeLengthDelimited, share the same field handling. The other overloads just create an
 * instance or wrap a byte array.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
    public class CarParkState
    {

        public const int CaridFieldID = 1;
        public uint Carid { get; set; }
        public bool hasCarid;

        public const int ParkFieldID = 2;
        public MsgPark Park { get; set; }
        /// <summary>
        /// Set whenever field 2 is read. Serialize instead checks whether Park is non-null.
        /// </summary>
        public bool hasPark;

        public CarParkState ()
        {
        }
        public static CarParkState Deserialize (Stream stream)
        {
            CarParkState instance = new CarParkState ();
            Deserialize (stream, instance);
            return instance;
        }
        public static CarParkState DeserializeLengthDelimited (Stream stream)
        {
            CarParkState instance = new CarParkState ();
            DeserializeLengthDelimited (stream, instance);
            return instance;
        }
        public static CarParkState Deserialize (byte[] buffer)
        {
            CarParkState instance = new CarParkState ();
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        public static CarParkState Deserialize (byte[] buffer, CarParkState instance)
        {
            using (MemoryStream ms = new MemoryStream (buffer))
                Deserialize (ms, instance);
            return instance;
        }
        public static CarParkState Deserialize (Stream stream, CarParkState instance)
        {
            while (true) {
                int b = stream.ReadByte ();
                if (b == -1)
                    break;
                switch (b) {
                case 8:
                    instance.Carid = ProtocolParser.ReadUInt32 (stream);
                    instance.hasCarid = true;
                    continue;
                // Tag 18 is field 2 with wire type 2, and MsgPark reads the length prefix that
                // follows. If Park already exists, that object is passed in to be filled rather
                // than replaced.
                case 18:
                    if (instance.Park == null)
                        instance.Park = MsgPark.DeserializeLengthDelimited (stream);
                    else
                        MsgPark.DeserializeLengthDelimited (stream, instance.Park);
                    instance.hasPark = true;
                    continue;
                }
                // Unknown keys are decoded in full and skipped by wire type. Field 0 signals
                // corrupt input.
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            return instance;
        }
        public static CarParkState DeserializeLengthDelimited (Stream stream, CarParkState instance)
        {
            // End is the prefix value plus the position after the prefix, so a one-byte prefix of
            // 10 read from position 0 gives an end of 11. Nested Park parsing advances the same
            // stream, so it must stay inside this bound or the final check throws.
            long length = ProtocolParser.ReadUInt32 (stream);
            length += stream.Position;
            while (stream.Position < length) {
                int b = stream.ReadByte ();
                if (b == -1)
                    throw new EndOfStreamException ();
                switch (b) {
                case 8:
                    instance.Carid = ProtocolParser.ReadUInt32 (stream);
                    instance.hasCarid = true;
                    continue;
                case 18:
                    if (instance.Park == null)
                        instance.Park = MsgPark.DeserializeLengthDelimited (stream);
                    else
                        MsgPark.DeserializeLengthDelimited (stream, instance.Park);
                    instance.hasPark = true;
                    continue;
                }
                Key key = ProtocolParser.ReadKey ((byte)b, stream);
                if (key.Field == 0)
                    throw new IOException ("Invalid field id: 0, something went wrong in the stream");
                ProtocolParser.SkipKey (stream, key);
            }
            if (stream.Position != length)
                throw new InvalidOperationException ("Read past max limit");
            return instance;
        }
        public static void Serialize (Stream stream, CarParkState instance)
        {
            stream.WriteByte((byte)8);
            ProtocolParser.WriteUInt32 (stream, instance.Carid);
            // Carid is always written, even when it is 0. Park is omitted when null.
            if(instance.Park != null)
            {
                stream.WriteByte(18);
                // The length must come before the nested bytes, so MsgPark is serialized into a
                // scratch stream first. GetBuffer returns the backing array, which can be longer
                // than the data, so the copy is limited to Length.
                using(MemoryStream msParkitemitemitemitemitemitem = new MemoryStream())
                {
            MsgPark.Serialize(msParkitemitemitemitemitemitem, instance.Park);
                    uint lengthParkitemitemitemitemitemitem = (uint)msParkitemitemitemitemitemitem.Length;
                    ProtocolParser.WriteUInt32(stream, lengthParkitemitemitemitemitemitem);
                  stream.Write(msParkitemitemitemitemitemitem.GetBuffer(), 0, (int)lengthParkitemitemitemitemitemitem);
                }
            }
        }

        public static byte[] SerializeToBytes (CarParkState instance)
        {
            using (MemoryStream ms = new MemoryStream ()) {
                Serialize (ms, instance);
                return ms.ToArray ();
            }
        }
    }
}
