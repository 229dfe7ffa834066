/*
 * Converts an MsgBlackResult record, three unsigned numbers and one string, to and from the
 * protocol buffers wire format. Both deserialize loops first offer each key byte to
 * ReadKnownField, which consumes the value for any of the four known one-byte keys. Other keys are
 * completed with ReadKey and skipped, and field 0 throws. The length-delimited loop also stops at
 * the byte count given by its varint prefix. Serialize writes fields 1 to 4 in order.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using SilentOrbit.ProtocolBuffers;

namespace Msg
{
public class MsgBlackResult
{
    public const int TimeFieldID = 1;
    public const int ResultFieldID = 2;
    public const int OperateFieldID = 3;
    public const int Useno2FieldID = 4;

    public bool hasTime;
    public bool hasResult;
    public bool hasOperate;
    public bool hasUseno2;

    public MsgBlackResult()
    {
    }

    public static MsgBlackResult Deserialize(System.IO.Stream stream)
    {
        MsgBlackResult instance = new MsgBlackResult();
        Deserialize(stream, instance);
        return instance;
    }

    public static MsgBlackResult DeserializeLengthDelimited(System.IO.Stream stream)
    {
        MsgBlackResult instance = new MsgBlackResult();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static MsgBlackResult Deserialize(byte[] buffer)
    {
        MsgBlackResult instance = new MsgBlackResult();
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    /// <summary>
    /// Parses into the given instance, so fields not in the buffer keep their current values and
    /// their has flags stay as they were.
    /// </summary>
    public static MsgBlackResult Deserialize(byte[] buffer, MsgBlackResult instance)
    {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    public static MsgBlackResult Deserialize(System.IO.Stream stream, MsgBlackResult instance)
    {
        while (true)
        {
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
            {
                break;
            }
            // True means the field was known and its value is already consumed. False means
            // keyByte starts a key that must still be decoded and skipped.
            if (ReadKnownField(stream, instance, keyByte))
            {
                continue;
            }
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
            {
                throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey(stream, key);
        }
        return instance;
    }

    public static MsgBlackResult DeserializeLengthDelimited(System.IO.Stream stream, MsgBlackResult instance)
    {
        // Gives an absolute end offset. For example, a prefix of 6 with Position then at 1 gives a
        // limit of 7, and the loop must land exactly there.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
            if (stream.Position >= limit)
            {
                if (stream.Position == limit)
                {
                    break;
                }
                throw new System.InvalidOperationException("Read past max limit");
            }
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
            {
                throw new System.IO.EndOfStreamException();
            }
            if (ReadKnownField(stream, instance, keyByte))
            {
                continue;
            }
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            if (key.Field == 0)
            {
                throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
            }
            ProtocolParser.SkipKey(stream, key);
        }
        return instance;
    }

    /// <summary>
    /// Matches whole key bytes, so a known field sent with another wire type returns false and the
    /// caller skips it. For example, field 1 as key 10 is skipped.
    /// </summary>
    static bool ReadKnownField(System.IO.Stream stream, MsgBlackResult instance, int keyByte)
    {
        switch (keyByte)
        {
            case 8:
                instance.Time = ProtocolParser.ReadUInt32(stream);
                instance.hasTime = true;
                return true;
            case 16:
                instance.Result = ProtocolParser.ReadUInt32(stream);
                instance.hasResult = true;
                return true;
            // Key 26 is field 3 with wire type 2 (3 << 3 | 2), a length-prefixed UTF-8 string.
            case 26:
                instance.Operate = ProtocolParser.ReadString(stream);
                instance.hasOperate = true;
                return true;
            case 32:
                instance.Useno2 = ProtocolParser.ReadUInt32(stream);
                instance.hasUseno2 = true;
                return true;
        }
        return false;
    }

    /// <summary>
    /// Time, Result and Useno2 are always written, even when 0. Operate is written only when it is
    /// not null, so a null Operate reads back as null with hasOperate false.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, MsgBlackResult instance)
    {
        stream.WriteByte((byte)8);
        ProtocolParser.WriteUInt32(stream, instance.Time);
        stream.WriteByte((byte)16);
        ProtocolParser.WriteUInt32(stream, instance.Result);
        if (instance.Operate != null)
        {
            stream.WriteByte((byte)26);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Operate));
        }
        stream.WriteByte((byte)32);
        ProtocolParser.WriteUInt32(stream, instance.Useno2);
    }

    public static byte[] SerializeToBytes(MsgBlackResult instance)
    {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
            Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    #region Properties
    public uint Time { get; set; }

    public uint Result { get; set; }
    public string Operate { get; set; }

    public uint Useno2 { get; set; }
    #endregion
}
}

#endregion Designer generated code
