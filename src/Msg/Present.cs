/*
 * Encodes and decodes a two-field protocol buffers message whose fields, Id and Itemid, are both
 * unsigned 32-bit varints, under tags 8 and 16. Presents stores a list of these and uses
 * DeserializeLengthDelimited and Serialize for each element. Decoding records seen fields in has
 * flags, while encoding writes both fields unconditionally.
 */
namespace Msg
{
  using SilentOrbit.ProtocolBuffers;
  using System;
  using System.IO;

  public class Present
  {
    public const int IdFieldID = 1;
    public const int ItemidFieldID = 2;
    /// <summary>
    /// Set by decoding when the matching tag appears; neither flag is read by Serialize or cleared
    /// by another read.
    /// </summary>
    public bool hasId;
    public bool hasItemid;
    public Present()
    {
    }
    
    public static Present Deserialize(Stream stream)
    {
      Present instance = new Present();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static Present DeserializeLengthDelimited(Stream stream)
    {
      Present instance = new Present();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Starts from a new instance, so any field absent from buffer keeps its default of 0 with its
    /// flag false.
    /// </summary>
    public static Present Deserialize(byte[] buffer)
    {
      Present instance = new Present();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Writes into the supplied instance, keeping its values for any field that buffer leaves out.
    /// </summary>
    public static Present Deserialize(byte[] buffer, Present instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Present Deserialize(Stream stream, Present instance)
    {
      while (true)
      {
        // The loop runs until the stream is exhausted, so all remaining input is taken as this
        // message.
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        case 8:
          instance.Id = ProtocolParser.ReadUInt32(stream);
          instance.hasId = true;
          continue;
        case 16:
          instance.Itemid = ProtocolParser.ReadUInt32(stream);
          instance.hasItemid = true;
          continue;
        }
        // Field 1 or 2 sent with a wire type other than varint does not match a case and is
        // skipped here rather than assigned.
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
    
    public static Present DeserializeLengthDelimited(Stream stream, Present instance)
    {
      // The element's body length is read first; a prefix of 4 after reading to position 10 sets
      // the end at 14.
      long num = (long) ProtocolParser.ReadUInt32(stream);
      long position = stream.Position + num;
      while (true)
      {
        if (stream.Position >= position)
        {
          if (stream.Position == position)
            break;
          // Thrown when decoding stepped beyond the bound, meaning a value overran the prefixed
          // length.
          throw new InvalidOperationException("Read past max limit");
        }
        int key1 = stream.ReadByte();
        if (key1 == -1)
          throw new EndOfStreamException();
        switch (key1)
        {
        case 8:
          instance.Id = ProtocolParser.ReadUInt32(stream);
          instance.hasId = true;
          continue;
        case 16:
          instance.Itemid = ProtocolParser.ReadUInt32(stream);
          instance.hasItemid = true;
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
    
    public static void Serialize(Stream stream, Present instance)
    {
      // Id 1 and Itemid 150 encode as 08 01 10 96 01, since 150 needs two varint bytes.
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt32(stream, instance.Id);
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt32(stream, instance.Itemid);
    }
    
    public static byte[] SerializeToBytes(Present instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public uint Id { get; set; }
    
    public uint Itemid { get; set; }
  }
}
