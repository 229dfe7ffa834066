/*
 * Holds one best-record entry made of a type, a car id, a user name and a time, and converts it to
 * and from protocol buffer wire format. It has no nested messages, so both readers decode the
 * scalars and one UTF-8 string directly. Deserialize reads until the stream ends.
 * DeserializeLengthDelimited, which MsgRaceBest calls for each record, is bounded by a varint
 * length prefix. Serialize writes the four fields in field-number order with no prefix of its own,
 * so the caller that embeds it supplies the length.
 */
#pragma warning disable 1591, 0612, 3021

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Msg
{
    /// <summary>
    /// 最好记录
    /// </summary>
    public class RaceBest
    {
        public uint Type { get; set; }
        
        public uint Carid { get; set; }
        
        public string Username { get; set; }
        
        public uint Time { get; set; }

        public RaceBest() {

        }

        public static RaceBest Deserialize(Stream stream) {
            RaceBest instance = new RaceBest();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Key bytes are the field number times 8 plus the wire type: Type 8, Carid 16, Username
        /// 3*8+2 = 26 and Time 4*8+0 = 32.
        /// </summary>
        public const int TypeFieldID = 1;
        public const int CaridFieldID = 2;
        public const int UsernameFieldID = 3;
        public const int TimeFieldID = 4;
        /// <summary>
        /// These flags record which fields appeared in the decoded data. In a fresh instance, a
        /// field absent from the input keeps its default of 0 or null and its flag stays false.
        /// </summary>
        public bool hasType ;
        public bool hasCarid ;
        public bool hasUsername ;
        public bool hasTime ;

        public static RaceBest DeserializeLengthDelimited(Stream stream) {
            RaceBest instance = new RaceBest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RaceBest Deserialize(byte[] buffer) {
            RaceBest instance = new RaceBest();
            using (var ms = new System.IO.MemoryStream(buffer))
                 Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Overwrites only the fields present in the buffer; the rest of the supplied instance is
        /// left as it was, including any flags already set to true.
        /// </summary>
        public static RaceBest Deserialize(byte[] buffer, RaceBest instance) {
            using (var ms = new System.IO.MemoryStream(buffer))
                 Deserialize(ms, instance);
            return instance;
        }

        
        public static RaceBest Deserialize(Stream stream, RaceBest instance) {
            while(true) {
                int keyByte = stream.ReadByte();
                if(keyByte==-1)
                    break;
                switch(keyByte) {
                    #region Field type
                    case 8: {
                        instance.Type = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasType = true;
                        continue;
                    }
                    #endregion
                    #region Field carid
                    case 16: {
                        instance.Carid = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
                    }
                    #endregion
                    #region Field username
                    case 26: {
                        // The value is a varint byte count followed by that many UTF-8 bytes, so
                        // Username stays null only when field 3 never appears.
                        instance.Username = pb.ProtocolParser.ReadString(stream);
                        instance.hasUsername = true;
                        continue;
                    }
                    #endregion
                    #region Field time
                    case 32: {
                        instance.Time = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasTime = true;
                        continue;
                    }
                    #endregion
                    default:
                        // Keys other than the four single-byte values above are decoded in full
                        // and their values skipped, so a record with extra fields still parses.
                        var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				        uint field_id = key.Field;
				        if (field_id == 0) throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				        pb.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        
        public static RaceBest DeserializeLengthDelimited(Stream stream, RaceBest instance) {
            // Marks the absolute end of this record as the prefix value plus the position after
            // the prefix; a prefix of 7 that ends at Position 30 gives limit 37.
            long limit = pb.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(true) {
                // The check runs before every key so that the loop stops exactly at the record
                // boundary and leaves the caller's stream at the next outer field.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break; // Inside limit
                    else
                        throw new System.InvalidOperationException("Read past max limit");
                }
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch(keyByte) {
                    #region Field type
                    case 8: {
                        instance.Type = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasType = true;
                        continue;
                    }
                    #endregion
                    #region Field carid
                    case 16: {
                        instance.Carid = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
                    }
                    #endregion
                    #region Field username
                    case 26: {
                        instance.Username = pb.ProtocolParser.ReadString(stream);
                        instance.hasUsername = true;
                        continue;
                    }
                    #endregion
                    #region Field time
                    case 32: {
                        instance.Time = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasTime = true;
                        continue;
                    }
                    #endregion
                    default:
                        var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				        uint field_id = key.Field;
				        if (field_id == 0) throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				        pb.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        
        public static void Serialize(Stream stream, RaceBest instance) {
            stream.WriteByte(8);
            pb.ProtocolParser.WriteUInt32(stream, instance.Type);
            stream.WriteByte(16);
            pb.ProtocolParser.WriteUInt32(stream, instance.Carid);
            // A null Username is left out entirely, while an empty string is still written as key
            // 26 with length 0, so the reader can tell the two apart through hasUsername.
            if (instance.Username != null){
                
                stream.WriteByte(26);
                // WriteBytes puts the UTF-8 byte count, not the character count, before the bytes,
                // so non-ASCII names take more bytes than characters.
                pb.ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Username));
            }
            // Time is written after Username to keep field-number order, although the readers
            // accept fields in any order.
            stream.WriteByte(32);
            pb.ProtocolParser.WriteUInt32(stream, instance.Time);
        }

        
        /// <summary>
        /// The output has no length prefix, so it pairs with Deserialize(byte[]) rather than
        /// DeserializeLengthDelimited.
        /// </summary>
        public static byte[] SerializeToBytes(RaceBest instance) {
            using (var ms = new System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

    }
	
}
#pragma warning restore 1591, 0612, 3021
