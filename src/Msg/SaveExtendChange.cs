/*
 * Converts a three-field message to and from the protocol buffers wire format through the
 * SilentOrbit ProtocolParser: an unsigned Carid as field 1, a nested ExtendVal Value as field 2
 * and an unsigned Moneytype as field 3. Each byte-array or new-instance overload ends in one of
 * two readers. Deserialize reads fields until the stream ends, and DeserializeLengthDelimited
 * reads a varint length and stops at that boundary. Value is handed to ExtendVal's
 * length-delimited reader and its Serialize. An instance passed in is filled in place, so fields
 * absent from the input keep their old values and has flags.
 */
namespace Msg
{
    public class SaveExtendChange
    {
        #region Properties
        
        public const int CaridFieldID = 1;
        public const int ValueFieldID = 2;
        public const int MoneytypeFieldID = 3;
        public bool hasCarid = false;
        
        private uint _Carid;
        /// <summary>
        /// Set when a field 2 is read. Serialize decides whether to write field 2 by checking
        /// whether Value is null, not by checking this flag.
        /// </summary>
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

        public SaveExtendChange()
        {
        }
        
        public static SaveExtendChange Deserialize(System.IO.Stream stream)
        {
            SaveExtendChange instance = new SaveExtendChange();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static SaveExtendChange DeserializeLengthDelimited(System.IO.Stream stream)
        {
            SaveExtendChange instance = new SaveExtendChange();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static SaveExtendChange Deserialize(byte[] buffer)
        {
            SaveExtendChange instance = new SaveExtendChange();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Merges the buffer into the given instance and returns that same object.
        /// </summary>
        public static SaveExtendChange Deserialize(byte[] buffer, SaveExtendChange instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static SaveExtendChange Deserialize(System.IO.Stream stream, SaveExtendChange instance)
        {
            int b;
            // Reading stops only at end of stream, so the message must be the last content in the
            // stream.
            while((b = stream.ReadByte()) != -1)
            {
                switch (b)
                {
                    // 8, 18 and 24 are the one-byte keys of fields 1, 2 and 3. Each is the field
                    // number << 3 plus the wire type: 0 for the varints and 2 for the nested
                    // message.
                    case 8:
                        instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
                    case 18:
                        // If Value exists, from an earlier field 2 or a reused instance, ExtendVal
                        // reads into that object instead of a new one.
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
                        // ReadKey decodes any other byte as a full key. Field 0 is rejected as
                        // corrupt, and the rest are skipped by wire type, including a known field
                        // number that arrives with an unexpected wire type.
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
        
        public static SaveExtendChange DeserializeLengthDelimited(System.IO.Stream stream, SaveExtendChange instance)
        {
            // The length is cast to long and added to the Position after the prefix. For example,
            // a one-byte prefix 4 at position 0 gives a limit of 5.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int b = stream.ReadByte();
                // In this reader, data that ends inside the declared length is an error.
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
            
            // Overrunning the limit is rejected, for example when a nested Value is longer than
            // the remaining bytes.
            if(stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, SaveExtendChange instance)
        {
            // Carid and Moneytype are written even if they were never set, in which case they are
            // written as 0.
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Carid);
            if(instance.Value != null)
            {
                stream.WriteByte(18);
                // The nested message goes to a scratch stream first so that its byte length can be
                // written ahead of it.
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    Msg.ExtendVal.Serialize(ms, instance.Value);
                    uint size = (uint)ms.Length;
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
                    // Only size bytes are copied, because GetBuffer can return an array longer
                    // than the data.
                    stream.Write(ms.GetBuffer(), 0, (int)size);
                }
            }
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Moneytype);
        }
        
        public static byte[] SerializeToBytes(SaveExtendChange instance)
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
