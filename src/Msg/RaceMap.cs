/*
 * Holds one map entry, made up of ids, a name, a car id, a tier, a time, an operate string and two
 * flags, and converts it to and from protocol buffer wire format. MsgMapData embeds a list of
 * these and reads each one through DeserializeLengthDelimited, which stops at a varint length
 * prefix. The plain Deserialize overloads read a standalone entry to the end of the stream. Both
 * readers switch on the first key byte and decode and skip unknown keys. Serialize writes all nine
 * fields in field-number order, omits only null strings and adds no length prefix.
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
	/// 地图数据
	/// </summary>
	public class RaceMap
	{
		
		public uint Cid { get; set; }
		
		public uint Mapid { get; set; }
		
		public string Name { get; set; }
		
		public uint Carid { get; set; }
		
		public uint Tier { get; set; }
		
		public uint Time { get; set; }
		
		public string Operate { get; set; }
		
		public bool IsNew { get; set; }
		
		public bool Dirty { get; set; }

        public RaceMap() {

        }

        public static RaceMap Deserialize(Stream stream) {
            RaceMap instance = new RaceMap();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Each key byte in the switches is the field number times 8 plus the wire type, for
        /// example Name 3*8+2 = 26, Operate 7*8+2 = 58 and Dirty 9*8+0 = 72. All nine fit in one
        /// byte because every field number is below 16.
        /// </summary>
        public const int CidFieldID = 1;
        public const int MapidFieldID = 2;
        public const int NameFieldID = 3;
        public const int CaridFieldID = 4;
        public const int TierFieldID = 5;
        public const int TimeFieldID = 6;
        public const int OperateFieldID = 7;
        public const int IsNewFieldID = 8;
        public const int DirtyFieldID = 9;
        /// <summary>
        /// Set when the matching key is read and never cleared, so they show what some decode
        /// supplied, not whether the current value differs from its default.
        /// </summary>
        public bool hasCid ;
        public bool hasMapid ;
        public bool hasName ;
        public bool hasCarid ;
        public bool hasTier ;
        public bool hasTime ;
        public bool hasOperate ;
        public bool hasIsNew ;
        public bool hasDirty ;

        /// <summary>
        /// Expects the stream to start at the length prefix, which is where MsgMapData's readers
        /// leave it after consuming key byte 18.
        /// </summary>
        public static RaceMap DeserializeLengthDelimited(Stream stream) {
            RaceMap instance = new RaceMap();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static RaceMap Deserialize(byte[] buffer) {
            RaceMap instance = new RaceMap();
            using (var ms = new System.IO.MemoryStream(buffer))
                 Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fields missing from the buffer keep the instance's previous values, so decoding into a
        /// reused instance can mix old and new data.
        /// </summary>
        public static RaceMap Deserialize(byte[] buffer, RaceMap instance) {
            using (var ms = new System.IO.MemoryStream(buffer))
                 Deserialize(ms, instance);
            return instance;
        }

        
        /// <summary>
        /// Only end of stream ends the entry, so any bytes after the entry in the same stream would
        /// be read as more of its fields.
        /// </summary>
        public static RaceMap Deserialize(Stream stream, RaceMap instance) {
            while(true) {
                int keyByte = stream.ReadByte();
                if(keyByte==-1)
                    break;
                switch(keyByte) {
                    #region Field cid
                    case 8: {
                        instance.Cid = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasCid = true;
                        continue;
                    }
                    #endregion
                    #region Field mapid
                    case 16: {
                        instance.Mapid = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasMapid = true;
                        continue;
                    }
                    #endregion
                    #region Field name
                    case 26: {
                        instance.Name = pb.ProtocolParser.ReadString(stream);
                        instance.hasName = true;
                        continue;
                    }
                    #endregion
                    #region Field carid
                    case 32: {
                        instance.Carid = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
                    }
                    #endregion
                    #region Field tier
                    case 40: {
                        instance.Tier = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasTier = true;
                        continue;
                    }
                    #endregion
                    #region Field time
                    case 48: {
                        instance.Time = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasTime = true;
                        continue;
                    }
                    #endregion
                    #region Field operate
                    case 58: {
                        instance.Operate = pb.ProtocolParser.ReadString(stream);
                        instance.hasOperate = true;
                        continue;
                    }
                    #endregion
                    #region Field isNew
                    case 64: {
                        instance.IsNew = pb.ProtocolParser.ReadBool(stream);
                        instance.hasIsNew = true;
                        continue;
                    }
                    #endregion
                    #region Field dirty
                    case 72: {
                        instance.Dirty = pb.ProtocolParser.ReadBool(stream);
                        instance.hasDirty = true;
                        continue;
                    }
                    #endregion
                    default:
                        // Besides unknown field numbers, this path also catches a known field sent
                        // with an unexpected wire type, since its key byte differs from the case
                        // values. The value is then skipped and the property is left untouched.
                        var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				        uint field_id = key.Field;
				        // Field number 0 is reserved in the wire format, so reaching it means the
				        // reader is out of step with the data.
				        if (field_id == 0) throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				        pb.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        
        public static RaceMap DeserializeLengthDelimited(Stream stream, RaceMap instance) {
            // Length prefix for this entry, counted from the byte after the prefix; with the
            // prefix ending at Position 50 and a value of 14, the entry ends at 64.
            long limit = pb.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(true) {
                // The limit check comes before any key is read, so an entry of length 0 returns at
                // once with no fields set.
                if (stream.Position >= limit)
                {
                    // Position can pass the limit when a field's value straddles the boundary,
                    // which shows that the length prefix disagrees with the data.
                    if (stream.Position == limit)
                        break; // Inside limit
                    else
                        throw new System.InvalidOperationException("Read past max limit");
                }
				// Reaching end of stream before the limit is an error here, unlike in Deserialize,
				// where it is the normal end.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                switch(keyByte) {
                    #region Field cid
                    case 8: {
                        instance.Cid = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasCid = true;
                        continue;
                    }
                    #endregion
                    #region Field mapid
                    case 16: {
                        instance.Mapid = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasMapid = true;
                        continue;
                    }
                    #endregion
                    #region Field name
                    case 26: {
                        instance.Name = pb.ProtocolParser.ReadString(stream);
                        instance.hasName = true;
                        continue;
                    }
                    #endregion
                    #region Field carid
                    case 32: {
                        instance.Carid = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasCarid = true;
                        continue;
                    }
                    #endregion
                    #region Field tier
                    case 40: {
                        instance.Tier = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasTier = true;
                        continue;
                    }
                    #endregion
                    #region Field time
                    case 48: {
                        instance.Time = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasTime = true;
                        continue;
                    }
                    #endregion
                    #region Field operate
                    case 58: {
                        instance.Operate = pb.ProtocolParser.ReadString(stream);
                        instance.hasOperate = true;
                        continue;
                    }
                    #endregion
                    #region Field isNew
                    case 64: {
                        instance.IsNew = pb.ProtocolParser.ReadBool(stream);
                        instance.hasIsNew = true;
                        continue;
                    }
                    #endregion
                    #region Field dirty
                    case 72: {
                        instance.Dirty = pb.ProtocolParser.ReadBool(stream);
                        instance.hasDirty = true;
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

        
        public static void Serialize(Stream stream, RaceMap instance) {
            stream.WriteByte(8);
            pb.ProtocolParser.WriteUInt32(stream, instance.Cid);
            stream.WriteByte(16);
            pb.ProtocolParser.WriteUInt32(stream, instance.Mapid);
            // Name is skipped when null but written when empty, so hasName on the reading side
            // tells the two apart.
            if (instance.Name != null){
                
                stream.WriteByte(26);
                pb.ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Name));
            }
            // Numeric and bool fields are always written, even as zeros, so each costs at least a
            // key byte plus a value byte. With all values 0 or false and both strings null, an
            // entry takes 7 * 2 = 14 bytes.
            stream.WriteByte(32);
            pb.ProtocolParser.WriteUInt32(stream, instance.Carid);
            stream.WriteByte(40);
            pb.ProtocolParser.WriteUInt32(stream, instance.Tier);
            stream.WriteByte(48);
            pb.ProtocolParser.WriteUInt32(stream, instance.Time);
            if (instance.Operate != null){
                
                stream.WriteByte(58);
                // Operate is encoded as UTF-8 behind a byte-count prefix, the same form ReadString
                // expects when reading it back.
                pb.ProtocolParser.WriteBytes(stream, Encoding.UTF8.GetBytes(instance.Operate));
            }
            // IsNew and Dirty are sent like any other field, so a receiver decodes them into the
            // same properties with their has flags set.
            stream.WriteByte(64);
            pb.ProtocolParser.WriteBool(stream, instance.IsNew);
            stream.WriteByte(72);
            pb.ProtocolParser.WriteBool(stream, instance.Dirty);
        }

        
        /// <summary>
        /// The returned array is exactly the written length and has no prefix, so it pairs with
        /// Deserialize(byte[]); to nest it, a caller must add the length, as MsgMapData.Serialize
        /// does.
        /// </summary>
        public static byte[] SerializeToBytes(RaceMap instance) {
            using (var ms = new System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

    }
	
}
#pragma warning restore 1591, 0612, 3021
