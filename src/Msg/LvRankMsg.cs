/*
 * Holds a record of seven unsigned integers and two strings and converts it to and from the
 * protocol buffers wire format. It is the element type LvRank keeps in its list. LvRank reads it
 * through DeserializeLengthDelimited because many elements sit back to back inside one outer
 * message. Deserialize reads until the stream ends, while DeserializeLengthDelimited stops at a
 * prefixed byte count; both overwrite only the fields they meet and set the matching has flag.
 * Serialize writes fields 1 to 9 in order and skips a string only when it is null.
 */
using System;
using System.Text;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
    public class LvRankMsg
    {
        
        public LvRankMsg() {}
        
        private uint _Cid;
        public uint Cid
        {
            get { return _Cid; }
            set { _Cid = value; }
        }

        private string _Img;
        public string Img
        {
            get { return _Img; }
            set { _Img = value; }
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

        private uint _Curcar;
        public uint Curcar
        {
            get { return _Curcar; }
            set { _Curcar = value; }
        }

        private uint _Number;
        public uint Number
        {
            get { return _Number; }
            set { _Number = value; }
        }

        private uint _Regtime;
        public uint Regtime
        {
            get { return _Regtime; }
            set { _Regtime = value; }
        }
        
		/// <summary>
		/// These are public fields, not properties. The readers set them but nothing here clears
		/// them, so a reused instance keeps flags from an earlier read.
		/// </summary>
		public bool hasCid;
		public bool hasImg;
		public bool hasVip;
		public bool hasName;
		public bool hasLv;
		public bool hasRacemap;
		public bool hasCurcar;
		public bool hasNumber;
		public bool hasRegtime;
		/// <summary>
		/// Tags in the switches follow number &lt;&lt; 3 | wire type. The strings Img (2) and Name
		/// (4) use wire type 2, giving 18 and 34. The integers use type 0, so Regtime (9) gives 72.
		/// </summary>
		public const int CidFieldID = 1;
		public const int ImgFieldID = 2;
		public const int VipFieldID = 3;
		public const int NameFieldID = 4;
		public const int LvFieldID = 5;
		public const int RacemapFieldID = 6;
		public const int CurcarFieldID = 7;
		public const int NumberFieldID = 8;
		public const int RegtimeFieldID = 9;
        public static LvRankMsg Deserialize(Stream stream)
        {
			LvRankMsg instance = new LvRankMsg();
			Deserialize(stream, instance);
			return instance;
        }

        public static LvRankMsg DeserializeLengthDelimited(Stream stream)
        {
			LvRankMsg instance = new LvRankMsg();
			LvRankMsg.DeserializeLengthDelimited(stream, instance);
			return instance;
        }

        /// <summary>
        /// The MemoryStream's end marks the message end, so the array must contain one body with no
        /// length prefix, such as bytes from SerializeToBytes.
        /// </summary>
        public static LvRankMsg Deserialize(byte[] buffer)
        {
			LvRankMsg instance = new LvRankMsg();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }
        
        public static LvRankMsg Deserialize(byte[] buffer, LvRankMsg instance)
        {
            using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }

        /// <summary>
        /// Fills the given instance in place. Fields absent from the stream keep whatever values
        /// the instance already had.
        /// </summary>
        public static LvRankMsg Deserialize(Stream stream, LvRankMsg instance)
        {
            while (true)
            {
                // ReadByte returns -1 only at end of stream, and that is the loop's only normal
                // exit.
                int field = stream.ReadByte();
                switch (field)
                {
                    case -1:
						return instance;
                    case 8:
                        instance.Cid = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
                        continue;
                    // ReadString takes a length prefix and that many UTF-8 bytes, matching the
                    // WriteBytes of UTF8.GetBytes in Serialize.
                    case 18:
                        instance.Img = ProtocolParser.ReadString(stream);
						instance.hasImg = true;
                        continue;
                    case 24:
                        instance.Vip = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasVip = true;
                        continue;
                    case 34:
                        instance.Name = ProtocolParser.ReadString(stream);
						instance.hasName = true;
                        continue;
                    case 40:
                        instance.Lv = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
                        continue;
                    case 48:
                        instance.Racemap = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasRacemap = true;
                        continue;
                    case 56:
                        instance.Curcar = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasCurcar = true;
                        continue;
                    case 64:
                        instance.Number = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasNumber = true;
                        continue;
                    case 72:
                        instance.Regtime = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasRegtime = true;
                        continue;
                    default:
                        // Tags not listed here are decoded and skipped rather than rejected, so
                        // data carrying extra fields still parses. Only field number 0 aborts the
                        // read.
                        Key key = ProtocolParser.ReadKey((byte)field, stream);
				        if (key.Field == 0)
					        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
        }
        
		public static LvRankMsg DeserializeLengthDelimited(Stream stream, LvRankMsg instance)
		{
	        // Adding Position turns the body length into an absolute end, which needs a stream
	        // that reports Position. A length of 0 skips the loop and returns the instance
	        // unchanged.
	        long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
	        while (stream.Position < limit) 
            {
	            // Inside the limit, end of stream means the declared length was larger than the
	            // data present, so the read throws.
	            int field = stream.ReadByte();
				if(field == -1)
					throw new EndOfStreamException();
                switch (field)
                {
                    case 8:
                        instance.Cid = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasCid = true;
                        continue;
                    case 18:
                        instance.Img = ProtocolParser.ReadString(stream);
						instance.hasImg = true;
                        continue;
                    case 24:
                        instance.Vip = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasVip = true;
                        continue;
                    case 34:
                        instance.Name = ProtocolParser.ReadString(stream);
						instance.hasName = true;
                        continue;
                    case 40:
                        instance.Lv = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
                        continue;
                    case 48:
                        instance.Racemap = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasRacemap = true;
                        continue;
                    case 56:
                        instance.Curcar = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasCurcar = true;
                        continue;
                    case 64:
                        instance.Number = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasNumber = true;
                        continue;
                    case 72:
                        instance.Regtime = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasRegtime = true;
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)field, stream);
				        if (key.Field == 0)
					        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
			}
			// Equality is required because a field read can run past the limit. Inside LvRank,
			// this stops one element from silently eating into the next.
			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
            return instance;
		}
		
        public static void Serialize(Stream stream, LvRankMsg instance)
        {
            // All seven integers are always written, so a value of 0 still costs two bytes: the
            // tag and a single 00. Number 300 becomes 40 AC 02.
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Cid);
            // Img and Name are each skipped only when null. An empty string still writes its tag
            // and a 0 length, so its has flag reads back true.
            if(instance.Img != null)
            {
                stream.WriteByte(18);
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Img));
            }
            stream.WriteByte(24);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Vip);
            if(instance.Name != null)
            {
                stream.WriteByte(34);
                ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
            }
            stream.WriteByte(40);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Lv);
            stream.WriteByte(48);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Racemap);
            stream.WriteByte(56);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Curcar);
            stream.WriteByte(64);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Number);
            stream.WriteByte(72);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Regtime);
        }

        /// <summary>
        /// The MemoryStream grows as needed, and ToArray trims the result to the bytes written.
        /// </summary>
        public static byte[] SerializeToBytes(LvRankMsg instance)
        {
            using (var ms = new MemoryStream())
            {
                LvRankMsg.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

    }
	
}
