/*
 * Converts a message holding one unsigned Data value, protobuf field 1, to and from the protocol
 * buffers wire format with the SilentOrbit ProtocolParser. The overloads that take a byte array or
 * no instance create or wrap what they need and then call one of two readers. Deserialize reads to
 * the end of the stream, and DeserializeLengthDelimited honours a leading varint length. Serialize
 * writes Data unconditionally, and SerializeToBytes returns that output as an array.
 */
namespace Msg
{
    public class VipChange
    {
        #region Properties
        
        public const int DataFieldID = 1;
        /// <summary>
        /// Becomes true once field 1 has been read. The readers never reset it, and Serialize
        /// ignores it.
        /// </summary>
        public bool hasData = false;
        
        private uint _Data;
        
        public uint Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        #endregion


        #region Standard Methods

        public VipChange()
        {
        }
        
        public static VipChange Deserialize(System.IO.Stream stream)
        {
            VipChange instance = new VipChange();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static VipChange DeserializeLengthDelimited(System.IO.Stream stream)
        {
            VipChange instance = new VipChange();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static VipChange Deserialize(byte[] buffer)
        {
            VipChange instance = new VipChange();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Fills the supplied instance and returns it, so callers can reuse one object across
        /// several buffers.
        /// </summary>
        public static VipChange Deserialize(byte[] buffer, VipChange instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static VipChange Deserialize(System.IO.Stream stream, VipChange instance)
        {
            int b;
            while((b = stream.ReadByte()) != -1)
            {
                switch (b)
                {
                    // Byte 8 is field 1 as a varint (1 << 3 | 0). A field 1 sent with another wire
                    // type goes to the default branch and is skipped.
                    case 8:
                        instance.Data = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasData = true;
                        continue;
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                        switch(key.Field)
                        {
                            // Field number 0 cannot occur in valid protobuf data, so the read
                            // fails.
                            case 0:
                                throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                // Unrecognised fields are skipped by wire type and leave the
                                // instance untouched.
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            
            return instance;
        }
        
        public static VipChange DeserializeLengthDelimited(System.IO.Stream stream, VipChange instance)
        {
            // The limit is an absolute stream position: the prefix length plus the Position after
            // the prefix, held as a long to avoid overflow. For example, prefix 2 at position 0
            // gives a limit of 3.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int b = stream.ReadByte();
                // Unlike in Deserialize, the stream ending before the limit is an error here.
                if (b == -1)
                    throw new System.IO.EndOfStreamException();
                switch (b)
                {
                    case 8:
                        instance.Data = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasData = true;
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
            
            // Rejects a final field that overran the declared length.
            if(stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, VipChange instance)
        {
            stream.WriteByte(8);
            // Data 128 needs two varint bytes, so it encodes as 08 80 01.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Data);
        }
        
        public static byte[] SerializeToBytes(VipChange instance)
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
