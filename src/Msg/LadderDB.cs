/*
 * Converts a LadderDB record to and from the protocol buffers wire format, using the SilentOrbit
 * ProtocolParser helpers for varints, strings and keys. Every deserialize overload ends in a loop
 * that reads one key byte at a time. Keys for fields 1 to 15 fit in one byte and are matched in
 * ReadSingleByteKeyField. Any other key is decoded into a full Key and passed to
 * ReadMultiByteKeyField, which reads fields 16 and 17 and skips the rest. Serialize writes the
 * fields in ascending field-number order, and SerializeToBytes wraps it in a MemoryStream.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using SilentOrbit.ProtocolBuffers;

namespace Msg
{

public class LadderDB
{
    /// <summary>
    /// Field numbers on the wire. A key is (field &lt;&lt; 3) | wire type, so field 1 as a varint
    /// is the key byte 8, while field 16 needs the two-byte key 128, 1.
    /// </summary>
    public const int IdFieldID = 1;
    public const int CidFieldID = 2;
    public const int CaridFieldID = 3;
    public const int NameFieldID = 4;
    public const int VipFieldID = 5;
    public const int LvFieldID = 6;
    public const int RacemapFieldID = 7;
    public const int CarnumFieldID = 8;
    public const int RacetimeFieldID = 9;
    public const int OperateFieldID = 10;
    public const int ImgFieldID = 11;
    public const int PfFieldID = 12;
    public const int NextTimeFieldID = 15;
    public const int WinStreakFieldID = 16;
    public const int DirtyFieldID = 17;

    /// <summary>
    /// Each flag becomes true when its field is read, and nothing here resets it, so a flag tells
    /// whether the field appeared in any stream parsed into this instance. Serialize does not look
    /// at the flags.
    /// </summary>
    public bool hasId;
    public bool hasCid;
    public bool hasCarid;
    public bool hasName;
    public bool hasVip;
    public bool hasLv;
    public bool hasRacemap;
    public bool hasCarnum;
    public bool hasRacetime;
    public bool hasOperate;
    public bool hasImg;
    public bool hasPf;
    public bool hasNextTime;
    public bool hasWinStreak;
    public bool hasDirty;

    public LadderDB()
    {
    }

    public static LadderDB Deserialize(System.IO.Stream stream)
    {
        LadderDB instance = new LadderDB();
        Deserialize(stream, instance);
        return instance;
    }

    public static LadderDB DeserializeLengthDelimited(System.IO.Stream stream)
    {
        LadderDB instance = new LadderDB();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    public static LadderDB Deserialize(byte[] buffer)
    {
        LadderDB instance = new LadderDB();
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    /// <summary>
    /// Parses into the caller's instance, so properties absent from the buffer keep their earlier
    /// values and fields that are present overwrite them.
    /// </summary>
    public static LadderDB Deserialize(byte[] buffer, LadderDB instance)
    {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        {
            Deserialize(ms, instance);
        }
        return instance;
    }

    public static LadderDB Deserialize(System.IO.Stream stream, LadderDB instance)
    {
        // Reads until the stream ends, since running out of bytes between fields is the normal end
        // of a message. A field that appears twice overwrites the earlier value.
        while (true)
        {
            int keyByte = stream.ReadByte();
            if (keyByte == -1)
            {
                break;
            }
            // When the byte is the complete key of a known field, the value is consumed right
            // here. Otherwise the byte, which may be the first of a multi-byte varint key, goes to
            // ReadKey to finish decoding.
            if (ReadSingleByteKeyField(stream, instance, keyByte))
            {
                continue;
            }
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            ReadMultiByteKeyField(stream, instance, key);
        }
        return instance;
    }

    public static LadderDB DeserializeLengthDelimited(System.IO.Stream stream, LadderDB instance)
    {
        // The prefix holds the message length in bytes, and adding the current position turns it
        // into an absolute end offset. For example, a prefix of 20 with Position at 5 after the
        // prefix gives a limit of 25.
        long limit = ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
            // Landing exactly on the limit ends the message. A field that runs past it means the
            // prefix and the field data disagree, and that throws.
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
            if (ReadSingleByteKeyField(stream, instance, keyByte))
            {
                continue;
            }
            Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
            ReadMultiByteKeyField(stream, instance, key);
        }
        return instance;
    }

    /// <summary>
    /// Returns true after consuming the value when keyByte is the whole one-byte key of one of
    /// fields 1 to 15 with its expected wire type. A false result tells the caller the byte must
    /// still be read as a general key.
    /// </summary>
    static bool ReadSingleByteKeyField(System.IO.Stream stream, LadderDB instance, int keyByte)
    {
        switch (keyByte)
        {
            case 8:
                instance.Id = ProtocolParser.ReadUInt32(stream);
                instance.hasId = true;
                return true;
            case 16:
                instance.Cid = ProtocolParser.ReadUInt32(stream);
                instance.hasCid = true;
                return true;
            case 24:
                instance.Carid = ProtocolParser.ReadUInt32(stream);
                instance.hasCarid = true;
                return true;
            // Key 34 is field 4 with wire type 2 (4 << 3 | 2 = 34), a length-prefixed UTF-8
            // string. The string keys 66, 82, 90 and 98 follow the same pattern.
            case 34:
                instance.Name = ProtocolParser.ReadString(stream);
                instance.hasName = true;
                return true;
            case 40:
                instance.Vip = ProtocolParser.ReadUInt32(stream);
                instance.hasVip = true;
                return true;
            case 48:
                instance.Lv = ProtocolParser.ReadUInt32(stream);
                instance.hasLv = true;
                return true;
            case 56:
                instance.Racemap = ProtocolParser.ReadUInt32(stream);
                instance.hasRacemap = true;
                return true;
            case 66:
                instance.Carnum = ProtocolParser.ReadString(stream);
                instance.hasCarnum = true;
                return true;
            case 72:
                instance.Racetime = ProtocolParser.ReadUInt32(stream);
                instance.hasRacetime = true;
                return true;
            case 82:
                instance.Operate = ProtocolParser.ReadString(stream);
                instance.hasOperate = true;
                return true;
            case 90:
                instance.Img = ProtocolParser.ReadString(stream);
                instance.hasImg = true;
                return true;
            case 98:
                instance.Pf = ProtocolParser.ReadString(stream);
                instance.hasPf = true;
                return true;
            case 120:
                instance.NextTime = ProtocolParser.ReadUInt32(stream);
                instance.hasNextTime = true;
                return true;
        }
        return false;
    }

    /// <summary>
    /// Handles keys decoded by ReadKey. For the two-byte key 128, 1 the varint value is 0 + (1
    /// &lt;&lt; 7) = 128, so Field is 16 and WireType is Varint.
    /// </summary>
    static void ReadMultiByteKeyField(System.IO.Stream stream, LadderDB instance, Key key)
    {
        switch (key.Field)
        {
            case 0:
                throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
            case WinStreakFieldID:
                if (key.WireType != Wire.Varint)
                {
                    break;
                }
                instance.WinStreak = ProtocolParser.ReadUInt32(stream);
                instance.hasWinStreak = true;
                break;
            case DirtyFieldID:
                if (key.WireType != Wire.Varint)
                {
                    break;
                }
                instance.Dirty = ProtocolParser.ReadBool(stream);
                instance.hasDirty = true;
                break;
            default:
                // Fields with no mapping here are skipped by SkipKey so that parsing can go on
                // after them. So is a field 1 to 15 sent with an unexpected wire type, such as
                // field 1 as key 10.
                ProtocolParser.SkipKey(stream, key);
                break;
        }
    }

    /// <summary>
    /// Writes every numeric field even when it is zero or its has flag is false, so parsing the
    /// output sets all of those flags. For example, Id 300 is written as 8, 172, 2.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, LadderDB instance)
    {
        stream.WriteByte((byte)8);
        ProtocolParser.WriteUInt32(stream, instance.Id);
        stream.WriteByte((byte)16);
        ProtocolParser.WriteUInt32(stream, instance.Cid);
        stream.WriteByte((byte)24);
        ProtocolParser.WriteUInt32(stream, instance.Carid);
        // A null string is left out and reads back as null. An empty string is still written, as
        // key 34 followed by length 0.
        if (instance.Name != null)
        {
            stream.WriteByte((byte)34);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
        }
        stream.WriteByte((byte)40);
        ProtocolParser.WriteUInt32(stream, instance.Vip);
        stream.WriteByte((byte)48);
        ProtocolParser.WriteUInt32(stream, instance.Lv);
        stream.WriteByte((byte)56);
        ProtocolParser.WriteUInt32(stream, instance.Racemap);
        if (instance.Carnum != null)
        {
            stream.WriteByte((byte)66);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Carnum));
        }
        stream.WriteByte((byte)72);
        ProtocolParser.WriteUInt32(stream, instance.Racetime);
        if (instance.Operate != null)
        {
            stream.WriteByte((byte)82);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Operate));
        }
        if (instance.Img != null)
        {
            stream.WriteByte((byte)90);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Img));
        }
        if (instance.Pf != null)
        {
            stream.WriteByte((byte)98);
            ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Pf));
        }
        stream.WriteByte((byte)120);
        ProtocolParser.WriteUInt32(stream, instance.NextTime);
        // Fields 16 and 17 need two-byte keys: 128, 1 is the varint for 16 << 3 = 128, and 136, 1
        // is the varint for 17 << 3 = 136.
        stream.Write(new byte[] { 128, 1 }, 0, 2);
        ProtocolParser.WriteUInt32(stream, instance.WinStreak);
        stream.Write(new byte[] { 136, 1 }, 0, 2);
        ProtocolParser.WriteBool(stream, instance.Dirty);
    }

    /// <summary>
    /// Returns only the serialized bytes with no length prefix, so the result pairs with
    /// Deserialize(byte[]) rather than DeserializeLengthDelimited.
    /// </summary>
    public static byte[] SerializeToBytes(LadderDB instance)
    {
        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
        {
            Serialize(ms, instance);
            return ms.ToArray();
        }
    }

    #region Properties
    public uint Id { get; set; }
    public uint Cid { get; set; }
    public uint Carid { get; set; }
    public string Name { get; set; }
    public uint Vip { get; set; }
    public uint Lv { get; set; }
    public uint Racemap { get; set; }
    public string Carnum { get; set; }
    public uint Racetime { get; set; }
    public string Operate { get; set; }
    public string Img { get; set; }
    public string Pf { get; set; }
    public uint NextTime { get; set; }
    public uint WinStreak { get; set; }
    public bool Dirty { get; set; }

    #endregion
}
}

#endregion Designer generated code
