/*
 * Reads and writes a message with an unsigned type value and a repeated list of CarNumber entries
 * in protocol buffer wire format. The convenience overloads create or wrap and then forward to two
 * stream readers, which differ only in how they find the end: the end of the stream, or a leading
 * varint length. Each list entry is a length-delimited CarNumber, so reading and writing both
 * delegate to CarNumber's methods. Serialize always writes Type but writes Nums entries only when
 * the list is non-null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{	
	public class AnsNumList
	{
		public const int TypeFieldID = 1;

        public uint Type { get; set; }
        public bool hasType;
        
		
		public const int NumsFieldID = 2;
		
        public List<CarNumber> Nums { get; set; }
        /// <summary>
        /// This becomes true once at least one entry has been read. An empty or absent list leaves
        /// it false, and Serialize never checks it.
        /// </summary>
        public bool hasNums;
		
		public AnsNumList()
		{
		}

        public static AnsNumList Deserialize(Stream stream)
        {
            AnsNumList instance = new AnsNumList( );
            Deserialize(stream, instance);
            return instance;
        }
        
		public static AnsNumList DeserializeLengthDelimited(Stream stream)
		{
			AnsNumList instance = new AnsNumList();
            DeserializeLengthDelimited(stream, instance);
            return instance;
		}

		public static AnsNumList Deserialize(byte[] buffer)
		{
			AnsNumList instance = new AnsNumList();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static AnsNumList Deserialize(byte[] buffer, AnsNumList instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

        public static AnsNumList Deserialize(Stream stream, AnsNumList instance)
        {
            // The list is created only when it is null. Deserializing into a reused instance
            // therefore appends to the existing entries instead of replacing them.
            if(instance.Nums == null)
                instance.Nums = new List<CarNumber>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                switch (keyByte)
                {
                case 8:
                    instance.Type = ProtocolParser.ReadUInt32(stream);
                    instance.hasType = true;
                    continue;
                // Key byte 18 is field 2 with length-delimited wire type, since (2 << 3) | 2 = 18.
                // Each occurrence adds one element, so list order follows wire order.
                case 18:
                    // CarNumber reads its own length prefix and stops at that boundary, which
                    // leaves this loop positioned at the next key.
                    instance.Nums.Add(CarNumber.DeserializeLengthDelimited(stream));
                    instance.hasNums = true;
                    continue;
                default:
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new IOException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }
        public static AnsNumList DeserializeLengthDelimited(Stream stream, AnsNumList instance)
        {
            if(instance.Nums == null)
                instance.Nums = new List<CarNumber>();
            // This is the absolute end position of the message: the varint length plus the stream
            // position just after the prefix.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Reaching the limit exactly ends the message. If a nested CarNumber or a skipped
                // field overruns it, the position lands past the limit and the method throws.
                if (stream.Position >= limit) {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Inside a declared length, running out of input is an error, not a normal end.
                if (keyByte == -1)
                    throw new EndOfStreamException();
                switch (keyByte)
                {
                case 8:
                    instance.Type = ProtocolParser.ReadUInt32(stream);
                    instance.hasType = true;
                    continue;
                case 18:
                    instance.Nums.Add(CarNumber.DeserializeLengthDelimited(stream));
                    instance.hasNums = true;
                    continue;
                default:
                    Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                    if (key.Field == 0)
                        throw new IOException("Invalid field id: 0, something went wrong in the stream");
                    ProtocolParser.SkipKey(stream, key);
                    continue;
                }
            }
            return instance;
        }

        public static void Serialize(Stream stream, AnsNumList instance)
        {
            stream.WriteByte(8);
            ProtocolParser.WriteUInt32(stream, instance.Type);
            if (instance.Nums != null)
            {
                foreach (var itemNums in instance.Nums)
                {
                    stream.WriteByte(18);
                    // Each entry is encoded into a scratch stream first, because its byte length
                    // has to be written before its content.
                    using (var msItemNums = new MemoryStream())
			        {
				        CarNumber.Serialize(msItemNums, itemNums);
                        uint LengthItem = (uint)msItemNums.Length;
                        ProtocolParser.WriteUInt32(stream, LengthItem);
                        // GetBuffer returns the scratch stream's backing array, which can be
                        // larger than the data, so only Length bytes are copied.
                        stream.Write(msItemNums.GetBuffer(), 0, (int)LengthItem);
			        }
                }
            }
        }

        public static byte[] SerializeToBytes(AnsNumList instance)
        {
            using (var ms = new MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
        }
    }
}
