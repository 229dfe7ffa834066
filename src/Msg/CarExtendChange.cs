/*
 * Converts a message of three protobuf fields to and from the wire format through the SilentOrbit
 * ProtocolParser: an unsigned Carid as field 1, a nested ExtendVal Value as field 2 and an
 * unsigned Moneytype as field 3. The byte-array and new-instance overloads all lead to one of two
 * readers. Deserialize reads until the stream ends, and DeserializeLengthDelimited reads a varint
 * length first and stops at that boundary. Value is read and written through ExtendVal's own
 * length-delimited methods. Reading into an existing instance overwrites only what the input
 * contains and never clears a has flag.
 */
namespace Msg
{
    public class CarExtendChange
    {
        #region Properties
        
        public const int CaridFieldID = 1;
        public const int ValueFieldID = 2;
        public const int MoneytypeFieldID = 3;
        /// <summary>
        /// The readers set each has flag when its field arrives. Serialize ignores these flags and
        /// writes Carid and Moneytype even when they were never set.
        /// </summary>
        public bool hasCarid = false;
        
        private uint _Carid;
        public bool hasValue = false;
        
        private ExtendVal _Value;
        public bool hasMoneytype = false;
        
        private uint _Moneytype;
        
        public uint Carid
        {
            get { return _Carid; }
            set { _Carid = value; }
        }
        
        public ExtendVal Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        
        public uint Moneytype
        {
            get { return _Moneytype; }
            set { _Moneytype = value; }
        }
        #endregion


        #region Standard Methods

        public CarExtendChange()
        {
        }
        
        public static CarExtendChange Deserialize(System.IO.Stream stream)
        {
            CarExtendChange instance = new CarExtendChange();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static CarExtendChange DeserializeLengthDelimited(System.IO.Stream stream)
        {
            CarExtendChange instance = new CarExtendChange();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static CarExtendChange Deserialize(byte[] buffer)
        {
            CarExtendChange instance = new CarExtendChange();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static CarExtendChange Deserialize(byte[] buffer, CarExtendChange instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static CarExtendChange Deserialize(System.IO.Stream stream, CarExtendChange instance)
        {
            int b;
            // Reading stops only when ReadByte returns -1, so the message must fill the rest of
            // the stream.
            while((b = stream.ReadByte()) != -1)
            {
                switch (b)
                {
                    // Each tag byte is the field number << 3 | the wire type. So 8 is field 1 as a
                    // varint, 18 is field 2 length-delimited, and 24 is field 3 as a varint.
                    case 8:
                        instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
                    case 18:
                        // If Value already exists, from an earlier field 2 or a reused instance,
                        // ExtendVal reads into that object instead of a new one.
                        if(instance.Value == null)
                            instance.Value = Msg.ExtendVal.DeserializeLengthDelimited(stream);
                        else
                            Msg.ExtendVal.DeserializeLengthDelimited(stream, instance.Value);
                        instance.hasValue = true;
                        continue;
                    case 24:
                        instance.Moneytype = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasMoneytype = true;
                        continue;
                    default:
                        // Any other byte is decoded as a full key. This also covers multi-byte
                        // keys and known field numbers sent with an unexpected wire type, which
                        // are skipped rather than read.
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                        switch(key.Field)
                        {
                            // Field 0 is invalid in protobuf, so the stream is treated as corrupt.
                            case 0:
                                throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                            default:
                                // Unknown fields are skipped by their wire type, so extra fields
                                // in the input do not fail the read.
                                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                                continue;
                        }
                }
            }
            
            return instance;
        }
        
        public static CarExtendChange DeserializeLengthDelimited(System.IO.Stream stream, CarExtendChange instance)
        {
            // The length prefix is cast to long before Position is added, so the sum cannot
            // overflow; the stream must also report Position. For example, a one-byte prefix 6 at
            // position 10 leaves Position at 11, so the limit is 17.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int b = stream.ReadByte();
                // Unlike the unbounded reader, this one treats the data ending before the limit as
                // an error.
                if (b == -1)
                    throw new System.IO.EndOfStreamException();
                switch (b)
                {
                    case 8:
                        instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
                    case 18:
                        if(instance.Value == null)
                            instance.Value = Msg.ExtendVal.DeserializeLengthDelimited(stream);
                        else
                            Msg.ExtendVal.DeserializeLengthDelimited(stream, instance.Value);
                        instance.hasValue = true;
                        continue;
                    case 24:
                        instance.Moneytype = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasMoneytype = true;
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
            
            // Position beyond the limit means the last field overran the boundary, and that is
            // rejected.
            if(stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, CarExtendChange instance)
        {
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Carid);
            // A null Value leaves out field 2 entirely, while the other two fields are written
            // unconditionally.
            if(instance.Value != null)
            {
                stream.WriteByte(18);
                // The nested message is serialized to a scratch stream first, because its length
                // prefix must come before its bytes.
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    Msg.ExtendVal.Serialize(ms, instance.Value);
                    uint size = (uint)ms.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
                    // GetBuffer exposes the internal array, which can be longer than the data, so
                    // only size bytes are copied.
                    stream.Write(ms.GetBuffer(), 0, (int)size);
                }
            }
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Moneytype);
        }
        
        public static byte[] SerializeToBytes(CarExtendChange instance)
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
