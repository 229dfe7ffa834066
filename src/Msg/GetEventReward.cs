/*
 * Encodes and decodes a one-field protocol buffers message whose Point is a varint-coded unsigned
 * 32-bit value under tag 8. Decoding either consumes the whole input or stops at a length prefix;
 * encoding always writes exactly one tag and one varint.
 */
namespace Msg
{
  using SilentOrbit.ProtocolBuffers;
  using System;
  using System.IO;

  public class GetEventReward
  {
    public const int PointFieldID = 1;
    /// <summary>
    /// Set when tag 8 is decoded; remains false after reading input that lacks Point, and is never
    /// reset by a later read.
    /// </summary>
    public bool hasPoint;
    public GetEventReward()
    {
    }
    
    public static GetEventReward Deserialize(Stream stream)
    {
      GetEventReward instance = new GetEventReward();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static GetEventReward DeserializeLengthDelimited(Stream stream)
    {
      GetEventReward instance = new GetEventReward();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static GetEventReward Deserialize(byte[] buffer)
    {
      GetEventReward instance = new GetEventReward();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static GetEventReward Deserialize(byte[] buffer, GetEventReward instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static GetEventReward Deserialize(Stream stream, GetEventReward instance)
    {
      while (true)
      {
        // Reading ends when the stream returns -1, so trailing bytes from another message would be
        // parsed as fields of this one.
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        case 8:
          instance.Point = ProtocolParser.ReadUInt32(stream);
          instance.hasPoint = true;
          continue;
        }
        // Tags other than 8 are skipped by wire type so unknown fields do not stop decoding; only
        // field number 0 raises an IOException.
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
    
    public static GetEventReward DeserializeLengthDelimited(Stream stream, GetEventReward instance)
    {
      // A prefix of 0 makes the end equal the current Position, so the loop exits at once and
      // Point keeps whatever value the instance had.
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
        // A stream ending before the computed bound throws EndOfStreamException.
        int key1 = stream.ReadByte();
        if (key1 == -1)
          throw new EndOfStreamException();
        switch (key1)
        {
        case 8:
          instance.Point = ProtocolParser.ReadUInt32(stream);
          instance.hasPoint = true;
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
    
    public static void Serialize(Stream stream, GetEventReward instance)
    {
      // Point is written even when it is 0, producing the two bytes 08 00.
      stream.WriteByte((byte) 8);
      ProtocolParser.WriteUInt32(stream, instance.Point);
    }
    
    public static byte[] SerializeToBytes(GetEventReward instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public uint Point { get; set; }
  }
}
