/*
 * Converts a record of six unsigned integers and one string between object form and the protocol
 * buffers wire format. The Deserialize overloads read tags until the stream ends.
 * DeserializeLengthDelimited instead reads a varint byte count first and stops at that boundary,
 * so one message can be read out of a longer stream. Both fill an instance field by field and set
 * the matching has flag as each field arrives. Serialize writes the fields in ascending field
 * number, and SerializeToBytes runs it into a MemoryStream to return the bytes.
 */
using System;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
    public class LadderRankMsg
    {
        
        public LadderRankMsg() {}
        
        private uint _Id;
        public uint Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private uint _Vip;
        public uint Vip
        {
            get { return _Vip; }
            set { _Vip = value; }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private uint _Lv;
        public uint Lv
        {
            get { return _Lv; }
            set { _Lv = value; }
        }

        private uint _Racemap;
        public uint Racemap
        {
            get { return _Racemap; }
            set { _Racemap = value; }
        }

        private uint _Carid;
        public uint Carid
        {
            get { return _Carid; }
            set { _Carid = value; }
        }

        private uint _Time;
        public uint Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
        
		/// <summary>
		/// The readers set these when the matching tag arrives, and nothing here clears them.
		/// Serialize ignores them, so an unset integer is still written with its current value.
		/// </summary>
		public bool hasId;
		public bool hasVip;
		public bool hasName;
		public bool hasLv;
		public bool hasRacemap;
		public bool hasCarid;
		public bool hasTime;
		/// <summary>
		/// Each tag byte in the switches is field number &lt;&lt; 3 | wire type. Integers use wire
		/// type 0, so Id is 1 &lt;&lt; 3 = 8 and Time is 7 &lt;&lt; 3 = 56. The string Name uses
		/// type 2, giving 3 &lt;&lt; 3 | 2 = 26.
		/// </summary>
		public const int IdFieldID = 1;
		public const int VipFieldID = 2;
		public const int NameFieldID = 3;
		public const int LvFieldID = 4;
		public const int RacemapFieldID = 5;
		public const int CaridFieldID = 6;
		public const int TimeFieldID = 7;
        public static LadderRankMsg Deserialize(Stream stream)
        {
			LadderRankMsg instance = new LadderRankMsg();
			Deserialize(stream, instance);
			return instance;
        }

        public static LadderRankMsg DeserializeLengthDelimited(Stream stream)
        {
			LadderRankMsg instance = new LadderRankMsg();
			LadderRankMsg.DeserializeLengthDelimited(stream, instance);
			return instance;
        }

        public static LadderRankMsg Deserialize(byte[] buffer)
        {
			LadderRankMsg instance = new LadderRankMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }
        
        /// <summary>
        /// Reads into the caller's instance, so properties missing from the buffer keep their
        /// earlier values and has flags.
        /// </summary>
        public static LadderRankMsg Deserialize(byte[] buffer, LadderRankMsg instance)
        {
            using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }

        /// <summary>
        /// Stops only when ReadByte returns -1, so it consumes everything left in the stream. A
        /// message followed by other data needs DeserializeLengthDelimited.
        /// </summary>
        public static LadderRankMsg Deserialize(Stream stream, LadderRankMsg instance)
        {
            while (true)
            {
                int field = stream.ReadByte();
                switch (field)
                {
                    case -1:
						return instance;
                    case 8:
                        instance.Id = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
                        continue;
                    case 16:
                        instance.Vip = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasVip = true;
                        continue;
                    case 26:
                        instance.Name = ProtocolParser.ReadString(stream);
						instance.hasName = true;
                        continue;
                    case 32:
                        instance.Lv = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
                        continue;
                    case 40:
                        instance.Racemap = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasRacemap = true;
                        continue;
                    case 48:
                        instance.Carid = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
                        continue;
                    case 56:
                        instance.Time = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
                        continue;
                    default:
                        // Reached by any tag not matched above, including the first byte of a tag
                        // longer than one byte. ReadKey takes that byte plus the stream to decode
                        // the full key, and SkipKey uses its wire type to step over the unknown
                        // payload.
                        Key key = ProtocolParser.ReadKey((byte)field, stream);
				        // Field number 0 is never valid, so it signals that reading has lost
				        // alignment.
				        if (key.Field == 0)
					        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
        }
        
		public static LadderRankMsg DeserializeLengthDelimited(Stream stream, LadderRankMsg instance)
		{
	        // The prefix counts body bytes and is made absolute by adding Position. A prefix of 5
	        // ending at position 10 gives limit 15, and the loop runs while Position is below 15.
	        // This needs a stream that reports Position.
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
                        instance.Id = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasId = true;
                        continue;
                    case 16:
                        instance.Vip = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasVip = true;
                        continue;
                    case 26:
                        instance.Name = ProtocolParser.ReadString(stream);
						instance.hasName = true;
                        continue;
                    case 32:
                        instance.Lv = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
                        continue;
                    case 40:
                        instance.Racemap = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasRacemap = true;
                        continue;
                    case 48:
                        instance.Carid = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasCarid = true;
                        continue;
                    case 56:
                        instance.Time = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasTime = true;
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)field, stream);
				        if (key.Field == 0)
					        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
			}
			// A field whose payload crossed the limit leaves Position past it, and that is
			// reported instead of returning.
			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
            return instance;
		}
		
        /// <summary>
        /// Every integer is written even when zero, so a round trip sets all six integer has flags.
        /// As varints, Id 150 becomes 08 96 01 and Time 0 becomes 38 00.
        /// </summary>
        public static void Serialize(Stream stream, LadderRankMsg instance)
        {
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Id);
            stream.WriteByte(16);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Vip);
            // A null Name is omitted and reads back as null with hasName false. An empty string
            // still writes tag 26 and length 0.
            if(instance.Name != null)
            {
                stream.WriteByte(26);
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
            }
            stream.WriteByte(32);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Lv);
            stream.WriteByte(40);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Racemap);
            stream.WriteByte(48);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Carid);
            stream.WriteByte(56);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Time);
        }

        public static byte[] SerializeToBytes(LadderRankMsg instance)
        {
            using (var ms = new MemoryStream())
            {
                LadderRankMsg.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

    }
	
}
