/*
 * Holds a tier, a level and a list of RaceBest records, and converts them to and from protocol
 * buffer wire format in the same pattern as MsgMapData. The plain Deserialize overloads consume
 * the stream to its end. DeserializeLengthDelimited reads a varint length and stops exactly there.
 * Both read each record through RaceBest.DeserializeLengthDelimited. Serialize writes Tier and
 * Level unconditionally, then each record with its own length prefix, and SerializeToBytes returns
 * that output as an array.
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
    /// 每个城市下所有排行
    /// </summary>
    public class MsgRaceBest
    {
        
        public uint Tier { get; set; }
        
        public uint Level { get; set; }
        
        public List<RaceBest> Racebest { get; set; }
        

        public MsgRaceBest() {

        }

        public static MsgRaceBest Deserialize(Stream stream) {
            MsgRaceBest instance = new MsgRaceBest();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// The key bytes below come from these numbers: Tier 1*8+0 = 8, Level 2*8+0 = 16 and
        /// Racebest 3*8+2 = 26, where wire type 0 is a varint and 2 is length-delimited.
        /// </summary>
        public const int TierFieldID = 1;
        public const int LevelFieldID = 2;
        public const int RacebestFieldID = 3;
        /// <summary>
        /// Each flag turns true when its field is decoded and then stays true; Serialize ignores
        /// them.
        /// </summary>
        public bool hasTier ;
        public bool hasLevel ;
        public bool hasRacebest ;

        public static MsgRaceBest DeserializeLengthDelimited(Stream stream) {
            MsgRaceBest instance = new MsgRaceBest();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MsgRaceBest Deserialize(byte[] buffer) {
            MsgRaceBest instance = new MsgRaceBest();
            using (var ms = new System.IO.MemoryStream(buffer))
                 Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Decodes into an existing instance, so fields missing from the buffer keep their old
        /// values and new records are added after any already in Racebest.
        /// </summary>
        public static MsgRaceBest Deserialize(byte[] buffer, MsgRaceBest instance) {
            using (var ms = new System.IO.MemoryStream(buffer))
                 Deserialize(ms, instance);
            return instance;
        }

        
        public static MsgRaceBest Deserialize(Stream stream, MsgRaceBest instance) {
            // The list is created only when absent, so a message with no records leaves Racebest
            // empty rather than null.
            if (instance.Racebest == null)
                instance.Racebest = new List<RaceBest>();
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
                    #region Field level
                    case 16: {
                        instance.Level = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasLevel = true;
                        continue;
                    }
                    #endregion
                    #region Field racebest
                    case 26: {
                        // Each record carries its own length prefix, which
                        // RaceBest.DeserializeLengthDelimited reads and honours, so this loop
                        // resumes at the byte after the record.
                        instance.Racebest.Add(RaceBest.DeserializeLengthDelimited(stream));
                        instance.hasRacebest = true;
                        continue;
                    }
                    #endregion
                    default:
                        var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
				        uint field_id = key.Field;
				        // Field number 0 cannot appear in valid data, so it is treated as a broken
				        // stream rather than skipped.
				        if (field_id == 0) throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				        pb.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }

            return instance;
        }

        
        public static MsgRaceBest DeserializeLengthDelimited(Stream stream, MsgRaceBest instance) {
            if (instance.Racebest == null)
                instance.Racebest = new List<RaceBest>();
            // Turns the relative length into an absolute end position; with the stream at 0 and a
            // one-byte prefix of 12, Position becomes 1 and limit becomes 13.
            long limit = pb.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while(true) {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break; // Inside limit
                    else
                        throw new System.InvalidOperationException("Read past max limit");
                }
				// Running out of data before the limit means the prefix promised more bytes than
				// exist, so this is an error here rather than the quiet exit used in Deserialize.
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
                    #region Field level
                    case 16: {
                        instance.Level = pb.ProtocolParser.ReadUInt32(stream);
                        instance.hasLevel = true;
                        continue;
                    }
                    #endregion
                    #region Field racebest
                    case 26: {
                        instance.Racebest.Add(RaceBest.DeserializeLengthDelimited(stream));
                        instance.hasRacebest = true;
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

        
        public static void Serialize(Stream stream, MsgRaceBest instance) {
            stream.WriteByte(8);
            pb.ProtocolParser.WriteUInt32(stream, instance.Tier);
            // Level is written even when it is zero or was never set, so a round trip always sets
            // hasLevel on the reading side.
            stream.WriteByte(16);
            pb.ProtocolParser.WriteUInt32(stream, instance.Level);
            if (instance.Racebest != null) {
                foreach (RaceBest elem in instance.Racebest){
                    stream.WriteByte(26);
                    using (var ms = new MemoryStream()){
                        RaceBest.Serialize(ms, elem);
                        // The record length is measured from the scratch stream; a 9-byte record
                        // gives the prefix byte 9 followed by those 9 bytes.
                        uint packedSize = (uint)ms.Length;
                        pb.ProtocolParser.WriteUInt32(stream, packedSize);
                        stream.Write(ms.GetBuffer(), 0, (int)packedSize);
                    }
                }
            }
        }

        
        public static byte[] SerializeToBytes(MsgRaceBest instance) {
            using (var ms = new System.IO.MemoryStream()) {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

    }
	
}
#pragma warning restore 1591, 0612, 3021
