/*
 * Converts a message holding one unsigned Exp value, protobuf field 1, to and from the protocol
 * buffers wire format using the SilentOrbit ProtocolParser. All overloads end in one of two
 * readers: Deserialize reads fields until the stream ends, and DeserializeLengthDelimited reads a
 * varint byte count and stops there. Serialize and SerializeToBytes do the reverse. Passing an
 * existing instance updates it in place: absent fields keep their values and hasExp is never
 * reset.
 */
namespace Msg
{
    public class ExpChange
    {
        #region Properties
        
        public const int ExpFieldID = 1;
        /// <summary>
        /// Records that field 1 was read. Serialize writes Exp whether or not this flag is set.
        /// </summary>
        public bool hasExp = false;
        
        private uint _Exp;
        
        public uint Exp
        {
            get { return _Exp; }
            set { _Exp = value; }
        }
        #endregion


        #region Standard Methods

        public ExpChange()
        {
        }
        
        public static ExpChange Deserialize(System.IO.Stream stream)
        {
            ExpChange instance = new ExpChange();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static ExpChange DeserializeLengthDelimited(System.IO.Stream stream)
        {
            ExpChange instance = new ExpChange();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static ExpChange Deserialize(byte[] buffer)
        {
            ExpChange instance = new ExpChange();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Merges the buffer into the given instance and returns that same instance.
        /// </summary>
        public static ExpChange Deserialize(byte[] buffer, ExpChange instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static ExpChange Deserialize(System.IO.Stream stream, ExpChange instance)
        {
            int b;
            while((b = stream.ReadByte()) != -1)
            {
                switch (b)
                {
                    // Byte 8 is the one-byte key of field 1 with the varint wire type. If field 1
                    // appears more than once, the last value wins.
                    case 8:
                        instance.Exp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasExp = true;
                        continue;
                    default:
                        // Other keys are decoded by ReadKey. Field 0 is then rejected as corrupt,
                        // and any other field is skipped according to its wire type.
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
            
            return instance;
        }
        
        public static ExpChange DeserializeLengthDelimited(System.IO.Stream stream, ExpChange instance)
        {
            // The prefix gives the body length, not an end offset, so it is added to the Position
            // after the prefix. For example, prefix 2 read from position 0 gives a limit of 3.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int b = stream.ReadByte();
                // Reaching end of stream inside the declared length is an error.
                if (b == -1)
                    throw new System.IO.EndOfStreamException();
                switch (b)
                {
                    case 8:
                        instance.Exp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasExp = true;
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
            
            // Overshooting the limit, which happens when a varint or a skipped field crosses it,
            // is also rejected.
            if(stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, ExpChange instance)
        {
            stream.WriteByte(8);
            // Exp 1 encodes as the two bytes 08 01, and Exp 0 still takes two bytes, 08 00.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Exp);
        }
        
        public static byte[] SerializeToBytes(ExpChange instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        #endregion
    }
}
