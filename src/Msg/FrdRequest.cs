/*
 * Encodes and decodes a protocol buffers message of three unsigned 32-bit fields, Friendopenid,
 * Itemid and Type, with SilentOrbit's ProtocolParser handling varints and keys. Serialize writes
 * all three in field order. The Deserialize overloads fill an instance from a whole stream or byte
 * array. DeserializeLengthDelimited instead reads one length-prefixed message out of a larger
 * stream. Each field read also sets its has flag, which Serialize ignores.
 */
namespace Msg
{
  using SilentOrbit.ProtocolBuffers;
  using System;
  using System.IO;

  public class FrdRequest
  {
    public const int FriendopenidFieldID = 1;
    public const int ItemidFieldID = 2;
    public const int TypeFieldID = 3;
    /// <summary>
    /// The deserializers only ever set these flags to true, so an instance reused across reads
    /// keeps flags from earlier messages.
    /// </summary>
    public bool hasFriendopenid;
    public bool hasItemid;
    public bool hasType;
    public FrdRequest()
    {
    }
    
    public static FrdRequest Deserialize(Stream stream)
    {
      FrdRequest instance = new FrdRequest();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static FrdRequest DeserializeLengthDelimited(Stream stream)
    {
      FrdRequest instance = new FrdRequest();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static FrdRequest Deserialize(byte[] buffer)
    {
      FrdRequest instance = new FrdRequest();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static FrdRequest Deserialize(byte[] buffer, FrdRequest instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Reads tags until ReadByte returns -1, so everything left in the stream must belong to this
    /// message. Tags 8, 16 and 24 are fields 1, 2 and 3 with wire type 0, a varint, since a tag is
    /// (field &lt;&lt; 3) | wireType.
    /// </summary>
    public static FrdRequest Deserialize(Stream stream, FrdRequest instance)
    {
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        case 8:
          instance.Friendopenid = ProtocolParser.ReadUInt32(stream);
          instance.hasFriendopenid = true;
          continue;
        case 16:
          instance.Itemid = ProtocolParser.ReadUInt32(stream);
          instance.hasItemid = true;
          continue;
        case 24:
          instance.Type = ProtocolParser.ReadUInt32(stream);
          instance.hasType = true;
          continue;
        }
        // Any other tag is decoded in full and its value skipped, including field 1 to 3 sent with
        // another wire type, such as 9. Only field number 0 is rejected.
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
    
    public static FrdRequest DeserializeLengthDelimited(Stream stream, FrdRequest instance)
    {
      // The varint prefix gives the body length; a prefix of 6 read ending at position 1 puts the
      // end at 7. Position is read here, so the stream must report it.
      long num = (long) ProtocolParser.ReadUInt32(stream);
      long position = stream.Position + num;
      while (true)
      {
        // Stops exactly at the bound; a field whose value ran past it leaves Position beyond the
        // end and is rejected.
        if (stream.Position >= position)
        {
          if (stream.Position == position)
            break;
          throw new InvalidOperationException("Read past max limit");
        }
        int key1 = stream.ReadByte();
        if (key1 == -1)
          throw new EndOfStreamException();
        switch (key1)
        {
        case 8:
          instance.Friendopenid = ProtocolParser.ReadUInt32(stream);
          instance.hasFriendopenid = true;
          continue;
        case 16:
          instance.Itemid = ProtocolParser.ReadUInt32(stream);
          instance.hasItemid = true;
          continue;
        case 24:
          instance.Type = ProtocolParser.ReadUInt32(stream);
          instance.hasType = true;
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
    
    public static void Serialize(Stream stream, FrdRequest instance)
    {
      // Writes every field, even zero or unflagged ones; Friendopenid 1, Itemid 2 and Type 3 give
      // bytes 08 01 10 02 18 03.
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt32(stream, instance.Friendopenid);
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt32(stream, instance.Itemid);
      stream.WriteByte((byte) 24);
      ProtocolParser.WriteUInt32(stream, instance.Type);
    }
    
    public static byte[] SerializeToBytes(FrdRequest instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public uint Friendopenid { get; set; }
    
    public uint Itemid { get; set; }
    
    public uint Type { get; set; }
  }
}
