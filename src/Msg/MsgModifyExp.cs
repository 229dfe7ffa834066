/*
 * Converts a message of two unsigned integers, Lv and Exp, to and from protocol buffers wire bytes
 * through SilentOrbit's ProtocolParser. Overloads that construct an instance and decode delegate
 * to one of two readers. Deserialize reads until the stream ends, while DeserializeLengthDelimited
 * reads a length prefix first and stops there; both set hasLv and hasExp for the fields they see.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgModifyExp
	{
		public MsgModifyExp()
		{
		}

		public static MsgModifyExp Deserialize(System.IO.Stream stream)
		{
			MsgModifyExp instance = new MsgModifyExp();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgModifyExp DeserializeLengthDelimited(System.IO.Stream stream)
		{
			MsgModifyExp instance = new MsgModifyExp();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static MsgModifyExp Deserialize(byte[] buffer)
		{
			MsgModifyExp instance = new MsgModifyExp();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// The caller-supplied instance is updated in place; fields missing from the buffer are
		/// left untouched.
		/// </summary>
		public static MsgModifyExp Deserialize(byte[] buffer, MsgModifyExp instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static MsgModifyExp Deserialize(System.IO.Stream stream, MsgModifyExp instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;

				switch (keyByte)
				{
					default:
						// Keys other than 8 and 16 are decoded in full and their values skipped,
						// so unknown fields are tolerated. Field number 0 raises an IOException.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					// 8 and 16 are fields 1 and 2 with varint wire type. A field that repeats
					// overwrites the earlier value.
					case 8:
						instance.Lv = ProtocolParser.ReadUInt32(stream);
						instance.hasLv = true;
						continue;
					case 16:
						instance.Exp = ProtocolParser.ReadUInt32(stream);
						instance.hasExp = true;
						continue;
				}
			}
			return instance;
		}
		
		public static MsgModifyExp DeserializeLengthDelimited(System.IO.Stream stream, MsgModifyExp instance)
		{
            // The prefix counts the bytes after itself, so adding Position turns it into an
            // absolute stop offset. The stream must support Position.
            long limit = ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    default:
                        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 8:
                        instance.Lv = ProtocolParser.ReadUInt32(stream);
                        instance.hasLv = true;
                        continue;
                    case 16:
                        instance.Exp = ProtocolParser.ReadUInt32(stream);
                        instance.hasExp = true;
                        continue;
                }
            }
            // Reached only after the loop ends. Position above limit means the last value overran
            // the prefixed size.
            if (stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");

            return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, MsgModifyExp instance)
		{
            // Writes both fields unconditionally: Lv 1 and Exp 300 produce the bytes 8, 1, 16,
            // 172, 2.
            stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Lv);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Exp);
		}

		public static byte[] SerializeToBytes(MsgModifyExp instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public const int LvFieldID = 1;

		uint _Lv;
		public uint Lv
		{
			get { return this._Lv; }
			set { this._Lv = value; }
		}
		public bool hasLv;

		public const int ExpFieldID = 2;

		uint _Exp;
		public uint Exp
		{
			get { return this._Exp; }
			set { this._Exp = value; }
		}
		public bool hasExp;
	}
}
