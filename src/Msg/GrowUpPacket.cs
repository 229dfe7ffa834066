/*
 * Converts a message holding one unsigned Lv value, protobuf field 1, to and from the protocol
 * buffers wire format via the SilentOrbit ProtocolParser. The byte-array and new-instance
 * overloads all call one of two readers: Deserialize, which reads to the end of the stream, or
 * DeserializeLengthDelimited, which reads a varint length and stops at it. Serialize writes the
 * field unconditionally, and SerializeToBytes gathers that output into an array.
 */
namespace Msg
{
    public class GrowUpPacket
    {
        #region Properties
        
        public const int LvFieldID = 1;
        /// <summary>
        /// The readers set this when field 1 is seen and leave it true afterwards. Serialize does
        /// not check it.
        /// </summary>
        public bool hasLv = false;
        
        private uint _Lv;
        
        public uint Lv
        {
            get { return _Lv; }
            set { _Lv = value; }
        }
        #endregion


        #region Standard Methods

        public GrowUpPacket()
        {
        }
        
        public static GrowUpPacket Deserialize(System.IO.Stream stream)
        {
            GrowUpPacket instance = new GrowUpPacket();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static GrowUpPacket DeserializeLengthDelimited(System.IO.Stream stream)
        {
            GrowUpPacket instance = new GrowUpPacket();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// The MemoryStream spans the whole buffer, so the entire array is read as one message.
        /// </summary>
        public static GrowUpPacket Deserialize(byte[] buffer)
        {
            GrowUpPacket instance = new GrowUpPacket();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static GrowUpPacket Deserialize(byte[] buffer, GrowUpPacket instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static GrowUpPacket Deserialize(System.IO.Stream stream, GrowUpPacket instance)
        {
            int b;
            // End of stream is the only normal exit, so this overload cannot read a message that
            // is followed by other data.
            while((b = stream.ReadByte()) != -1)
            {
                switch (b)
                {
                    // Byte 8 is the single-byte key for field 1 with the varint wire type. Later
                    // copies of the field overwrite earlier ones.
                    case 8:
                        instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasLv = true;
                        continue;
                    default:
                        // ReadKey finishes decoding any key that is not byte 8. Field 0 throws,
                        // and all other fields are skipped by wire type.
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
        
        public static GrowUpPacket DeserializeLengthDelimited(System.IO.Stream stream, GrowUpPacket instance)
        {
            // For example, a one-byte prefix 2 read at position 5 leaves Position at 6, so the
            // limit is 8 and a body 08 03 ends exactly there.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int b = stream.ReadByte();
                // Running out of data before the limit throws rather than returning a partial
                // message.
                if (b == -1)
                    throw new System.IO.EndOfStreamException();
                switch (b)
                {
                    case 8:
                        instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasLv = true;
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
            
            // Position beyond the limit means a value crossed the boundary, and that is rejected.
            if(stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, GrowUpPacket instance)
        {
            stream.WriteByte(8);
            // For example, Lv 3 becomes 08 03.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Lv);
        }
        
        public static byte[] SerializeToBytes(GrowUpPacket instance)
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
