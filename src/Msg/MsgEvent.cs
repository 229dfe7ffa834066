/*
 * Encodes and decodes a protocol buffers message of six fields: four unsigned 32-bit varints, Cid,
 * Id, Type and Num, then two booleans, IsNew and Dirty. Field numbers 1 to 6 map to tags 8, 16,
 * 24, 32, 40 and 48. MsgEvents holds a list of these and calls DeserializeLengthDelimited and
 * Serialize for each element, so both methods set the inner wire layout of that list. Decoding
 * merges into an instance and sets a has flag for each field seen; encoding writes all six fields
 * every time.
 */
namespace Msg
{
  using SilentOrbit.ProtocolBuffers;
  using System;
  using System.IO;

  public class MsgEvent
  {
    public const int CidFieldID = 1;
    public const int IdFieldID = 2;
    public const int TypeFieldID = 3;
    public const int NumFieldID = 4;
    public const int IsNewFieldID = 5;
    public const int DirtyFieldID = 6;
    public bool hasCid;
    public bool hasId;
    public bool hasType;
    public bool hasNum;
    public bool hasIsNew;
    /// <summary>
    /// A flag is only set to true by decoding; a field absent from the input leaves both its flag
    /// and its property as they were.
    /// </summary>
    public bool hasDirty;
    public MsgEvent()
    {
    }
    
    public static MsgEvent Deserialize(Stream stream)
    {
      MsgEvent instance = new MsgEvent();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static MsgEvent DeserializeLengthDelimited(Stream stream)
    {
      MsgEvent instance = new MsgEvent();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static MsgEvent Deserialize(byte[] buffer)
    {
      MsgEvent instance = new MsgEvent();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static MsgEvent Deserialize(byte[] buffer, MsgEvent instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads until the stream reports end of input; for the length-prefixed form used inside
    /// MsgEvents, use DeserializeLengthDelimited instead.
    /// </summary>
    public static MsgEvent Deserialize(Stream stream, MsgEvent instance)
    {
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        case 8:
          instance.Cid = ProtocolParser.ReadUInt32(stream);
          instance.hasCid = true;
          continue;
        case 16:
          instance.Id = ProtocolParser.ReadUInt32(stream);
          instance.hasId = true;
          continue;
        case 24:
          instance.Type = ProtocolParser.ReadUInt32(stream);
          instance.hasType = true;
          continue;
        case 32:
          instance.Num = ProtocolParser.ReadUInt32(stream);
          instance.hasNum = true;
          continue;
        // Tags 40 and 48 are fields 5 and 6 with wire type 0; ReadBool decodes the varint as a
        // boolean.
        case 40:
          instance.IsNew = ProtocolParser.ReadBool(stream);
          instance.hasIsNew = true;
          continue;
        case 48:
          instance.Dirty = ProtocolParser.ReadBool(stream);
          instance.hasDirty = true;
          continue;
        }
        // Any unmatched tag is decoded in full and its value skipped, so fields added later by a
        // sender do not break this reader; field 0 is rejected.
        Key key = ProtocolParser.ReadKey((byte) num, stream);
        uint field = key.Field;
        if (field != 0)
        {
          ProtocolParser.SkipKey(stream, key);
          continue;
        }
        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
      }
      return instance;
    }
    
    public static MsgEvent DeserializeLengthDelimited(Stream stream, MsgEvent instance)
    {
      // Called once per element by MsgEvents, which leaves the stream at this element's length
      // prefix; the loop must end exactly at prefix position plus length.
      long num = (long) ProtocolParser.ReadUInt32(stream);
      long position = stream.Position + num;
      while (true)
      {
        if (stream.Position >= position)
        {
          if (stream.Position == position)
            break;
          // Reached when the last field's value crossed the bound, meaning the prefix did not
          // match the bytes that followed.
          throw new InvalidOperationException("Read past max limit");
        }
        int key1 = stream.ReadByte();
        if (key1 == -1)
          throw new EndOfStreamException();
        switch (key1)
        {
        case 8:
          instance.Cid = ProtocolParser.ReadUInt32(stream);
          instance.hasCid = true;
          continue;
        case 16:
          instance.Id = ProtocolParser.ReadUInt32(stream);
          instance.hasId = true;
          continue;
        case 24:
          instance.Type = ProtocolParser.ReadUInt32(stream);
          instance.hasType = true;
          continue;
        case 32:
          instance.Num = ProtocolParser.ReadUInt32(stream);
          instance.hasNum = true;
          continue;
        case 40:
          instance.IsNew = ProtocolParser.ReadBool(stream);
          instance.hasIsNew = true;
          continue;
        case 48:
          instance.Dirty = ProtocolParser.ReadBool(stream);
          instance.hasDirty = true;
          continue;
        }
        Key key2 = ProtocolParser.ReadKey((byte) key1, stream);
        uint field = key2.Field;
        if (field != 0)
        {
          ProtocolParser.SkipKey(stream, key2);
          continue;
        }
        throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
      }
      return instance;
    }
    
    /// <summary>
    /// Writes all six fields regardless of has flags. Cid 5, Id 7, Type 0, Num 2, IsNew true and
    /// Dirty false give 08 05 10 07 18 00 20 02 28 01 30 00, twelve bytes.
    /// </summary>
    public static void Serialize(Stream stream, MsgEvent instance)
    {
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt32(stream, instance.Cid);
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt32(stream, instance.Id);
      stream.WriteByte((byte) 24);
      ProtocolParser.WriteUInt32(stream, instance.Type);
      stream.WriteByte((byte) 32);
      ProtocolParser.WriteUInt32(stream, instance.Num);
      stream.WriteByte((byte) 40);
      ProtocolParser.WriteBool(stream, instance.IsNew);
      stream.WriteByte((byte) 48);
      ProtocolParser.WriteBool(stream, instance.Dirty);
    }
    
    public static byte[] SerializeToBytes(MsgEvent instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public uint Cid { get; set; }
    
    public uint Id { get; set; }
    
    public uint Type { get; set; }
    
    public uint Num { get; set; }
    
    public bool IsNew { get; set; }
    
    public bool Dirty { get; set; }
  }
}
