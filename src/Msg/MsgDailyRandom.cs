/*
 * Encodes and decodes a protocol buffer message of two unsigned values, Raceid as field 1 and
 * Carid as field 2. Callers can read from a stream or a byte array into a new or existing
 * instance. Reading until end of stream and reading a length-prefixed message share the same tag
 * handling, and each field that is read sets its has flag. Serialize writes both fields without a
 * length, and SerializeToBytes returns the result as an array.
 */
namespace Msg
{
    public class MsgDailyRandom
    {
        
		public const int RaceidFieldID = 1;
		
		public const int CaridFieldID = 2;
		
        /// <summary>
        /// Only the readers set these. A default instance reports both as false while Raceid and
        /// Carid are 0.
        /// </summary>
        public bool hasRaceid;
        public bool hasCarid;

        public static Msg.MsgDailyRandom Deserialize(System.IO.Stream stream)
        {
            Msg.MsgDailyRandom i = new Msg.MsgDailyRandom();
            Msg.MsgDailyRandom.Deserialize(stream, i);
            return i;
        }

        public static Msg.MsgDailyRandom DeserializeLengthDelimited(System.IO.Stream stream)
        {
            Msg.MsgDailyRandom i = new Msg.MsgDailyRandom();
            Msg.MsgDailyRandom.DeserializeLengthDelimited(stream, i);
            return i;
        }

        public static Msg.MsgDailyRandom Deserialize(byte[] buffer)
        {
            Msg.MsgDailyRandom i = new Msg.MsgDailyRandom();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.MsgDailyRandom.Deserialize(ms, i);
            }
            return i;
        }

        /// <summary>
        /// Merges into the caller's instance: fields present in the buffer overwrite, and absent
        /// ones keep their earlier values and flags.
        /// </summary>
        public static Msg.MsgDailyRandom Deserialize(byte[] buffer, Msg.MsgDailyRandom instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                Msg.MsgDailyRandom.Deserialize(ms, instance);
            }
            return instance;
        }

        public static Msg.MsgDailyRandom Deserialize(System.IO.Stream stream, Msg.MsgDailyRandom instance)
        {
            while(true)
            {
                // The plain reader has no length to stop at, so it keeps reading until ReadByte
                // reports the end of the stream with -1.
                int tmp = stream.ReadByte();
                if(tmp == -1)
                    break;
                switch(tmp)
                {
                    case 8:
                        instance.Raceid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	                    instance.hasRaceid = true;
						continue;
					case 16:
                        instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	                    instance.hasCarid = true;
						continue;
                }
                // A byte matching neither case is passed back as the first byte of a key. This
                // lets ReadKey decode keys longer than one byte before SkipKey moves past the
                // unknown field's value.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if(key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        
        public static Msg.MsgDailyRandom DeserializeLengthDelimited(System.IO.Stream stream, Msg.MsgDailyRandom instance)
        {
            // The prefix counts from the byte after it. For 04 08 03 10 14 the prefix is read at
            // offset 0, so Position is 1 and length becomes 5.
            long length = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while(true)
            {
                // Stopping exactly at the computed end is success. A field that carried Position
                // past it makes the read fail rather than return a mixed result.
                if (stream.Position >= length)
                {
                    if (stream.Position == length)
                        break;
                    else
                        throw new System.InvalidOperationException("Read past max limit");
                }
                int tmp = stream.ReadByte();
                // Ending the stream before the declared length is an error here, unlike in the
                // plain reader.
                if(tmp == -1)
                    throw new System.IO.EndOfStreamException();
                switch(tmp)
                {
                    case 8:
                        instance.Raceid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	                    instance.hasRaceid = true;
						continue;
					case 16:
                        instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	                    instance.hasCarid = true;
						continue;
                }
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)tmp, stream);
                if(key.Field == 0)
                    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }
        

        public static void Serialize(System.IO.Stream stream, Msg.MsgDailyRandom instance)
        {
			// Both fields are written unconditionally. Raceid = 3 and Carid = 20 produce 08 03 10
			// 14.
			stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Raceid);
		
			stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)instance.Carid);
		
        }

        public static byte[] SerializeToBytes(Msg.MsgDailyRandom instance)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                Msg.MsgDailyRandom.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        #region Implementation of IProto
        
		public uint Raceid { get; set; }
        
		public uint Carid { get; set; }
    
        #endregion
    }
}
