/*
 * Converts a message with a single unsigned Point value, protobuf field 1, to and from the
 * protocol buffers wire format using the SilentOrbit ProtocolParser. Every byte-array and
 * new-instance overload ends in one of two readers. Deserialize reads fields until the stream
 * ends, while DeserializeLengthDelimited first reads a varint length and stops at that boundary.
 * Reading into an existing instance overwrites only the fields it finds and never clears a has
 * flag.
 */
namespace Msg
{
    public class ACHPoint
    {
        #region Properties
        
        public const int PointFieldID = 1;
        /// <summary>
        /// Both readers set this to true when field 1 is read as a varint. Serialize ignores it, so
        /// a default instance still writes Point as 0.
        /// </summary>
        public bool hasPoint = false;
        
        private uint _Point;
        
        public uint Point
        {
            get { return _Point; }
            set { _Point = value; }
        }

        #endregion


        #region Standard Methods

        public ACHPoint()
        {
        }
        
        public static ACHPoint Deserialize(System.IO.Stream stream)
        {
            ACHPoint instance = new ACHPoint();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static ACHPoint DeserializeLengthDelimited(System.IO.Stream stream)
        {
            ACHPoint instance = new ACHPoint();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static ACHPoint Deserialize(byte[] buffer)
        {
            ACHPoint instance = new ACHPoint();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static ACHPoint Deserialize(byte[] buffer, ACHPoint instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// The message must fill the rest of the stream, because reading stops only when ReadByte
        /// returns -1.
        /// </summary>
        public static ACHPoint Deserialize(System.IO.Stream stream, ACHPoint instance)
        {
            int b;
            while((b = stream.ReadByte()) != -1)
            {
                switch (b)
                {
                    // Byte 8 is field 1 with the varint wire type (1 << 3 | 0). This one-byte key
                    // is matched directly, without calling ReadKey.
                    case 8:
                        instance.Point = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasPoint = true;
                        continue;
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                        switch(key.Field)
                        {
                            // Field number 0 is invalid in protobuf, so the bytes are treated as
                            // corrupt.
                            case 0:
                                throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            
            return instance;
        }
        
        public static ACHPoint DeserializeLengthDelimited(System.IO.Stream stream, ACHPoint instance)
        {
            // The cast to long keeps the length plus Position from overflowing. For example, a
            // prefix 02 read at position 0 leaves Position at 1, so the limit is 3 and the body 08
            // 05 ends exactly on it.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int b = stream.ReadByte();
                if (b == -1)
                    throw new System.IO.EndOfStreamException();
                switch (b)
                {
                    case 8:
                        instance.Point = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasPoint = true;
                        continue;
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                        switch(key.Field)
                        {
                            case 0:
                                throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            
            // A value that ran past the limit leaves Position beyond it, and that read is
            // rejected.
            if(stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, ACHPoint instance)
        {
            // Point is written unconditionally; for example, 300 encodes as 08 AC 02.
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Point);
        }
        
        public static byte[] SerializeToBytes(ACHPoint instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                // ToArray returns only the bytes that were written.
                return ms.ToArray();
            }
        }
        #endregion
    }
}
