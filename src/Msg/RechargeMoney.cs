/*
 * Converts a record of one unsigned integer and one string to and from the protocol buffers wire
 * format. The integer is field 1 (tag 8, varint) and the string is field 2 (tag 18,
 * length-prefixed UTF-8). The readers either run to end of stream or, in
 * DeserializeLengthDelimited, stop at a prefixed byte count; each sets a has flag for every field
 * it meets. SerializeToBytes collects Serialize's output in a MemoryStream.
 */
using System;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
    public class RechargeMoney
    {
        
        public RechargeMoney() {}
        
        private uint _Num;
        public uint Num
        {
            get { return _Num; }
            set { _Num = value; }
        }

        private string _UrlParams;
        public string UrlParams
        {
            get { return _UrlParams; }
            set { _UrlParams = value; }
        }
        
		/// <summary>
		/// After a read, hasUrlParams false with UrlParams null means field 2 was absent. An empty
		/// string arrives as true with UrlParams set to empty.
		/// </summary>
		public bool hasNum;
		public bool hasUrlParams;
		public const int NumFieldID = 1;
		public const int UrlParamsFieldID = 2;
        public static RechargeMoney Deserialize(Stream stream)
        {
			RechargeMoney instance = new RechargeMoney();
			Deserialize(stream, instance);
			return instance;
        }

        public static RechargeMoney DeserializeLengthDelimited(Stream stream)
        {
			RechargeMoney instance = new RechargeMoney();
			RechargeMoney.DeserializeLengthDelimited(stream, instance);
			return instance;
        }

        public static RechargeMoney Deserialize(byte[] buffer)
        {
			RechargeMoney instance = new RechargeMoney();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }
        
        public static RechargeMoney Deserialize(byte[] buffer, RechargeMoney instance)
        {
            using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }

        public static RechargeMoney Deserialize(Stream stream, RechargeMoney instance)
        {
            while (true)
            {
                // Returns only when ReadByte reports end of stream, so the stream must end right
                // after the message.
                int field = stream.ReadByte();
                switch (field)
                {
                    case -1:
						return instance;
                    case 8:
                        instance.Num = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasNum = true;
                        continue;
                    case 18:
                        instance.UrlParams = ProtocolParser.ReadString(stream);
						instance.hasUrlParams = true;
                        continue;
                    default:
                        // Any other tag is skipped after ReadKey decodes it, such as a multi-byte
                        // tag or a field number not in this class. Field 0 is rejected as
                        // corruption.
                        Key key = ProtocolParser.ReadKey((byte)field, stream);
				        if (key.Field == 0)
					        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
        }
        
		public static RechargeMoney DeserializeLengthDelimited(Stream stream, RechargeMoney instance)
		{
	        // For example, a prefix of 4 leaving Position at 1 gives limit 5. The bytes 08 0A 12
	        // 00 then set Num to 10 and UrlParams to empty, ending exactly at 5.
	        long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
	        while (stream.Position < limit) 
            {
	            int field = stream.ReadByte();
				if(field == -1)
					throw new EndOfStreamException();
                switch (field)
                {
                    case 8:
                        instance.Num = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasNum = true;
                        continue;
                    case 18:
                        instance.UrlParams = ProtocolParser.ReadString(stream);
						instance.hasUrlParams = true;
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)field, stream);
				        if (key.Field == 0)
					        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
			}
			// Fails if the last field read past the declared end.
			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
            return instance;
		}
		
        public static void Serialize(Stream stream, RechargeMoney instance)
        {
            // Num is written even when zero or unset, so it always reads back with hasNum true.
            // UrlParams is written only when non-null.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Num);
            if(instance.UrlParams != null)
            {
                stream.WriteByte(18);
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.UrlParams));
            }
        }

        /// <summary>
        /// Returns a fresh array holding the body with no length prefix.
        /// </summary>
        public static byte[] SerializeToBytes(RechargeMoney instance)
        {
            using (var ms = new MemoryStream())
            {
                RechargeMoney.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

    }
	
}
