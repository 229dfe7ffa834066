/*
 * Converts a message with one optional string Text, protobuf field 1, to and from the protocol
 * buffers wire format using the SilentOrbit ProtocolParser. Deserialize reads fields until the
 * stream ends, and DeserializeLengthDelimited stops at a boundary given by a leading varint
 * length. The other overloads only create an instance or wrap a byte array before calling one of
 * them. Text is written only when it is not null, so a null Text serializes to zero bytes.
 */
namespace Msg
{
    public class GMMsg
    {
        #region Properties
        
        public const int TextFieldID = 1;
        /// <summary>
        /// Set to true once a Text field has been read; a reused instance keeps it true.
        /// </summary>
        public bool hasText = false;
        
        private string _Text;
        
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
	#endregion 

		
        #region Standard Methods

        public GMMsg()
        {
        }
        
        public static GMMsg Deserialize(System.IO.Stream stream)
        {
            GMMsg instance = new GMMsg();
            Deserialize(stream, instance);
            return instance;
        }
        
        public static GMMsg DeserializeLengthDelimited(System.IO.Stream stream)
        {
            GMMsg instance = new GMMsg();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static GMMsg Deserialize(byte[] buffer)
        {
            GMMsg instance = new GMMsg();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static GMMsg Deserialize(byte[] buffer, GMMsg instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        public static GMMsg Deserialize(System.IO.Stream stream, GMMsg instance)
        {
            int b;
            while((b = stream.ReadByte()) != -1)
            {
                switch (b)
                {
                    // Byte 10 is field 1 with the length-delimited wire type (1 << 3 | 2), which
                    // carries the string's byte count followed by its bytes.
                    case 10:
                        instance.Text = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        instance.hasText = true;
                        continue;
                    default:
                        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)b, stream);
                        // Field 0 is rejected as corrupt. Any other key is skipped, including
                        // field 1 sent under another wire type.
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
        
        public static GMMsg DeserializeLengthDelimited(System.IO.Stream stream, GMMsg instance)
        {
            // The limit is the body length plus the Position after the prefix, computed as a long
            // so it cannot overflow. The stream must be able to report Position.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(stream.Position < limit)
            {
                int b = stream.ReadByte();
                if (b == -1)
                    throw new System.IO.EndOfStreamException();
                switch (b)
                {
                    case 10:
                        instance.Text = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        instance.hasText = true;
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
            
            // Reading beyond the limit is rejected, for example when a string's length runs past
            // it.
            if(stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, GMMsg instance)
        {
            if(instance.Text != null)
            {
                stream.WriteByte(10);
                // Text is encoded as UTF-8 before it is written, so the length counts bytes, not
                // characters; for example, "hi" becomes 0A 02 68 69.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Text));
            }
        }
        
        public static byte[] SerializeToBytes(GMMsg instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                // ToArray copies only the bytes written, which for a null Text is an empty array.
                return ms.ToArray();
            }
        }
        #endregion
    }
}
