/*
 * Reads and writes a protocol buffers message of two unsigned 32-bit fields, Type (field 1) and
 * Value (field 2), through SilentOrbit's ProtocolParser. It uses the same scheme as FrdRequest:
 * whole-stream or byte-array reads run to the end of input, while DeserializeLengthDelimited stops
 * at a varint length prefix. Serialize always emits both fields.
 */
namespace Msg
{
  using SilentOrbit.ProtocolBuffers;
  using System;
  using System.IO;

  public class GetActReward
  {
    public const int TypeFieldID = 1;
    public const int ValueFieldID = 2;
    /// <summary>
    /// These flags record that a field was present in decoded input; Serialize does not look at
    /// them and a later read never clears them.
    /// </summary>
    public bool hasType;
    public bool hasValue;
    public GetActReward()
    {
    }
    
    public static GetActReward Deserialize(Stream stream)
    {
      GetActReward instance = new GetActReward();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static GetActReward DeserializeLengthDelimited(Stream stream)
    {
      GetActReward instance = new GetActReward();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static GetActReward Deserialize(byte[] buffer)
    {
      GetActReward instance = new GetActReward();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    /// <summary>
    /// Fills the caller's instance instead of a new one, so a field missing from buffer keeps the
    /// value it already had.
    /// </summary>
    public static GetActReward Deserialize(byte[] buffer, GetActReward instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static GetActReward Deserialize(Stream stream, GetActReward instance)
    {
      while (true)
      {
        // A -1 from ReadByte means the stream is exhausted, which is the only normal way out of
        // this loop.
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        case 8:
          instance.Type = ProtocolParser.ReadUInt32(stream);
          instance.hasType = true;
          continue;
        case 16:
          instance.Value = ProtocolParser.ReadUInt32(stream);
          instance.hasValue = true;
          continue;
        }
        // Unlisted tags fall through here; SkipKey uses the key's wire type to step over the
        // value, and a decoded field number of 0 is treated as corrupt input.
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
    
    public static GetActReward DeserializeLengthDelimited(Stream stream, GetActReward instance)
    {
      // The end offset is Position after the prefix plus the prefix value, so Position must be
      // readable on this stream.
      long num = (long) ProtocolParser.ReadUInt32(stream);
      long position = stream.Position + num;
      while (true)
      {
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
          instance.Type = ProtocolParser.ReadUInt32(stream);
          instance.hasType = true;
          continue;
        case 16:
          instance.Value = ProtocolParser.ReadUInt32(stream);
          instance.hasValue = true;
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
    
    public static void Serialize(Stream stream, GetActReward instance)
    {
      // Both fields are always written; Type 1 and Value 300 encode as 08 01 10 AC 02, since 300
      // takes two varint bytes.
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt32(stream, instance.Type);
      stream.WriteByte((byte) 16);
      ProtocolParser.WriteUInt32(stream, instance.Value);
    }
    
    public static byte[] SerializeToBytes(GetActReward instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public uint Type { get; set; }
    
    public uint Value { get; set; }
  }
}
