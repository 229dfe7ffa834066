// Stand-in for SilentOrbit's ProtocolParser (the protobuf wire reader/writer that the generated Msg classes call).
using System;
using System.IO;
using System.Text;

namespace SilentOrbit.ProtocolBuffers
{
    public static class ProtocolParser
    {
        public static Key ReadKey(byte firstByte, Stream stream)
        {
            if (firstByte < 0x80)
                return new Key((uint)(firstByte >> 3), (Wire)(firstByte & 0x07));
            uint rest = ReadUInt32(stream);
            uint tag = (firstByte & 0x7Fu) | (rest << 7);
            return new Key(tag >> 3, (Wire)(tag & 0x07));
        }

        public static void SkipKey(Stream stream, Key key)
        {
            switch (key.WireType)
            {
                case Wire.Varint:
                    ReadUInt64(stream);
                    return;
                case Wire.Fixed64:
                    ReadExactly(stream, 8);
                    return;
                case Wire.LengthDelimited:
                    ReadExactly(stream, (int)ReadUInt32(stream));
                    return;
                case Wire.Fixed32:
                    ReadExactly(stream, 4);
                    return;
                default:
                    throw new NotSupportedException("Unknown wire type: " + key.WireType);
            }
        }

        /// <summary>
        /// A varint longer than 32 bits is cut to its low 32 bits here. SilentOrbit's ReadUInt32
        /// throws for such a value.
        /// </summary>
        public static uint ReadUInt32(Stream stream)
        {
            return (uint)ReadUInt64(stream);
        }

        public static ulong ReadUInt64(Stream stream)
        {
            ulong value = 0;
            for (int shift = 0; shift < 70; shift += 7)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException("Stream ended inside a varint");
                value |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return value;
            }
            throw new InvalidDataException("Varint longer than 10 bytes");
        }

        /// <summary>
        /// Any nonzero varint reads as true here. SilentOrbit reads a single byte and throws for
        /// anything but 0 or 1.
        /// </summary>
        public static bool ReadBool(Stream stream)
        {
            return ReadUInt64(stream) != 0;
        }

        public static byte[] ReadBytes(Stream stream)
        {
            return ReadExactly(stream, (int)ReadUInt32(stream));
        }

        public static string ReadString(Stream stream)
        {
            return Encoding.UTF8.GetString(ReadBytes(stream));
        }

        public static void WriteUInt32(Stream stream, uint val)
        {
            WriteUInt64(stream, val);
        }

        public static void WriteUInt64(Stream stream, ulong val)
        {
            while (val >= 0x80)
            {
                stream.WriteByte((byte)(val | 0x80));
                val >>= 7;
            }
            stream.WriteByte((byte)val);
        }

        public static void WriteBool(Stream stream, bool val)
        {
            stream.WriteByte(val ? (byte)1 : (byte)0);
        }

        public static void WriteBytes(Stream stream, byte[] val)
        {
            WriteUInt32(stream, (uint)val.Length);
            stream.Write(val, 0, val.Length);
        }

        static byte[] ReadExactly(Stream stream, int length)
        {
            byte[] buffer = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(buffer, read, length - read);
                if (n <= 0)
                    throw new EndOfStreamException("Stream ended before " + length + " bytes");
                read += n;
            }
            return buffer;
        }
    }
}
