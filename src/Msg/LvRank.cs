/*
 * Reads and writes a message holding a repeated list of embedded records plus one unsigned
 * integer. On the wire, each list element is tag 10 followed by a length-prefixed body. Reading
 * therefore hands each element to LvRankMsg.DeserializeLengthDelimited, and writing serializes
 * each element into a temporary stream first to learn its length. Both readers create the list
 * when it is null and append to it, so the list is never null after a read.
 */
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace Msg
{
    public class LvRank
    {
        
        public LvRank() {}
        private global::System.Collections.Generic.List<Msg.LvRankMsg> _Rankmsg;
        public global::System.Collections.Generic.List<Msg.LvRankMsg> Rankmsg
        {
            get { return _Rankmsg; }
            set { _Rankmsg = value; }
        }
  

        private uint _Myrank;
        public uint Myrank
        {
            get { return _Myrank; }
            set { _Myrank = value; }
        }
        
		public bool hasRankmsg;
		public bool hasMyrank;
		public const int RankmsgFieldID = 1;
		public const int MyrankFieldID = 2;
        public static LvRank Deserialize(Stream stream)
        {
			LvRank instance = new LvRank();
			Deserialize(stream, instance);
			return instance;
        }

        public static LvRank DeserializeLengthDelimited(Stream stream)
        {
			LvRank instance = new LvRank();
			LvRank.DeserializeLengthDelimited(stream, instance);
			return instance;
        }

        public static LvRank Deserialize(byte[] buffer)
        {
			LvRank instance = new LvRank();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }
        
        public static LvRank Deserialize(byte[] buffer, LvRank instance)
        {
            using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
        }

        public static LvRank Deserialize(Stream stream, LvRank instance)
        {
            // Elements are appended, so deserializing into a reused instance adds to its old
            // elements instead of replacing them.
            if(instance.Rankmsg == null)
                instance.Rankmsg = new List<LvRankMsg>();
            while (true)
            {
                int field = stream.ReadByte();
                switch (field)
                {
                    case -1:
						return instance;
                    // Tag 10 is field 1 with wire type 2. The nested reader consumes the element's
                    // own length prefix, so no length is read here. hasRankmsg becomes true only
                    // once at least one element is seen.
                    case 10:
                        instance.Rankmsg.Add(LvRankMsg.DeserializeLengthDelimited(stream));
						instance.hasRankmsg = true;
                        continue;
                    case 16:
                        instance.Myrank = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasMyrank = true;
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)field, stream);
				        if (key.Field == 0)
					        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
        }
        
		public static LvRank DeserializeLengthDelimited(Stream stream, LvRank instance)
		{
            if(instance.Rankmsg == null)
                instance.Rankmsg = new List<LvRankMsg>();
	        long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
	        // In well-formed input each element's own limit lies inside this one, so this loop
	        // resumes right after each element.
	        while (stream.Position < limit) 
            {
	            int field = stream.ReadByte();
				if(field == -1)
					throw new EndOfStreamException();
                switch (field)
                {
                    case 10:
                        instance.Rankmsg.Add(LvRankMsg.DeserializeLengthDelimited(stream));
						instance.hasRankmsg = true;
                        continue;
                    case 16:
                        instance.Myrank = (uint)ProtocolParser.ReadUInt32(stream);
						instance.hasMyrank = true;
                        continue;
                    default:
                        Key key = ProtocolParser.ReadKey((byte)field, stream);
				        if (key.Field == 0)
					        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				        ProtocolParser.SkipKey(stream, key);
                        continue;
                }
			}
			if (stream.Position != limit)
				throw new InvalidOperationException("Read past max limit");
            return instance;
		}
		
        public static void Serialize(Stream stream, LvRank instance)
        {
            // A null list and an empty list both write no elements, and both read back as an empty
            // list with hasRankmsg false.
            if(instance.Rankmsg != null)
            {
                foreach(var elem in instance.Rankmsg)
                {
                    stream.WriteByte(10);
                    using (var ms = new MemoryStream())
                    {
                        LvRankMsg.Serialize(ms, elem);
                        // The element's length must be known before its prefix can be written,
                        // hence the temporary stream. GetBuffer returns the stream's internal
                        // array, which can be longer than Length, so only length bytes are copied.
                        uint length = (uint)ms.Length;
                        ProtocolParser.WriteUInt32(stream, length);
                        stream.Write(ms.GetBuffer(), 0, (int)length);
                    }
                }
            }
            // Myrank is always written, even when hasMyrank is false.
            stream.WriteByte(16);
            ProtocolParser.WriteUInt32(stream, (uint)instance.Myrank);
        }

        /// <summary>
        /// The result has no outer length prefix, so it pairs with Deserialize(byte[]) rather than
        /// DeserializeLengthDelimited.
        /// </summary>
        public static byte[] SerializeToBytes(LvRank instance)
        {
            using (var ms = new MemoryStream())
            {
                LvRank.Serialize(ms, instance);
                return ms.ToArray();
            }
        }

    }
	
}
