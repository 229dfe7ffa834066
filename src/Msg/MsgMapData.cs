/*
 * Holds a tier number and a list of RaceMap entries, and converts them to and from the protocol
 * buffer wire format. The Deserialize overloads read keys until the stream ends.
 * DeserializeLengthDelimited first reads a varint byte count and stops exactly at that many bytes.
 * Both hand each nested entry to RaceMap.DeserializeLengthDelimited. Serialize writes the tier and
 * then each entry as a key byte, a length and a body; the byte-array overloads expect the
 * unprefixed form that SerializeToBytes produces.
 */
#pragma warning disable 1591, 0612, 3021

using pb = global::SilentOrbit.ProtocolBuffers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Msg
{
    /// <summary>
    /// 地图数据
    /// </summary>
    public class MsgMapData
    {
        
        public uint Tier { get; set; }
        
        public List<RaceMap> Maps { get; set; }
	

        public MsgMapData() {

        }

        public static MsgMapData Deserialize(Stream stream) {
            MsgMapData instance = new MsgMapData();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Each key byte below is the field number times 8 plus the wire type, so Tier is 1*8+0 = 8
        /// (varint) and Maps is 2*8+2 = 18 (length-delimited).
        /// </summary>
        public const int TierFieldID = 1;
        public const int MapsFieldID = 2;
        /// <summary>
        /// Set to true when the matching field is read and never reset; Serialize does not consult
        /// them, so it writes Tier even when hasTier is false.
        /// </summary>
        public bool hasTier ;
        public bool hasMaps ;

        public static MsgMapData DeserializeLengthDelimited(Stream stream) {
            MsgMapData instance = new MsgMapData();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MsgMapData Deserialize(byte[] buffer) {
            MsgMapData instance = new MsgMapData();
            using (var ms = new System.IO.MemoryStream(buffer))
                 Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills a caller-supplied instance, so fields absent from the buffer keep their previous
        /// values and new map entries are appended to any list already present.
        /// </summary>
        public static MsgMapData Deserialize(byte[] buffer, MsgMapData instance) {
            using (var ms = new System.IO.MemoryStream(buffer))
                 Deserialize(ms, instance);
            return instance;
        }

        
        public static MsgMapData Deserialize(Stream stream, MsgMapData instance) {
            if (instance.Maps == null)
                instance.Maps = new List<RaceMap>();
            while(true) {
                int keyByte = stream.ReadByte();
                if(keyByte==-1)
                    break;
                switch(keyByte) {
                    #region Field tier
                    case 8: {
                        instance.Tier = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasTier = true;
                        continue;
                    }
                    #endregion
                    #region Field maps
                    case 18: {
                        instance.Maps.Add(RaceMap.DeserializeLengthDelimited(stream));
                        instance.hasMaps = true;
                        continue;
                    }
                    #endregion
                    default:
                        // Any other key, including multi-byte keys for field numbers above 15, is
                        // decoded from this first byte plus the bytes after it, and its value is
                        // skipped, so fields this class does not know are ignored.
                        var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				        uint field_id = key.Field;
				        if (field_id == 0) throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				        pb.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        
        public static MsgMapData DeserializeLengthDelimited(Stream stream, MsgMapData instance) {
            if (instance.Maps == null)
                instance.Maps = new List<RaceMap>();
            // The prefix counts bytes from the position just after it; a prefix of 20 that leaves
            // Position at 4 gives limit 24. This needs a stream that reports Position.
            long limit = pb.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(true) {
                // A single nested read can step past the limit, so overshoot is reported as an
                // error instead of being accepted.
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
                    #region Field tier
                    case 8: {
                        instance.Tier = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasTier = true;
                        continue;
                    }
                    #endregion
                    #region Field maps
                    case 18: {
                        instance.Maps.Add(RaceMap.DeserializeLengthDelimited(stream));
                        instance.hasMaps = true;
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

        
        public static void Serialize(Stream stream, MsgMapData instance) {
            stream.WriteByte(8);
            pb.ProtocolParser.WriteUInt32(stream, instance.Tier);
            if (instance.Maps != null) {
                foreach (RaceMap elem in instance.Maps){
                    stream.WriteByte(18);
                    // Each entry is written to a scratch stream first because its length has to
                    // come before its bytes.
                    using (var ms = new MemoryStream()){
                        RaceMap.Serialize(ms, elem);
                        uint packedSize = (uint)ms.Length;
                        pb.ProtocolParser.WriteUInt32(stream, packedSize);
                        // GetBuffer can return more capacity than was written, so only packedSize
                        // bytes are copied.
                        stream.Write(ms.GetBuffer(), 0, (int)packedSize);
                    }
                }
            }
        }

        
        public static byte[] SerializeToBytes(MsgMapData instance) {
            using (var ms = new System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
    }
	
}
#pragma warning restore 1591, 0612, 3021
