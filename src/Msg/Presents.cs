/*
 * Encodes and decodes a protocol buffers message holding a repeated field 1 of embedded Present
 * messages, written under tag 10 with wire type 2. Each element passes through
 * Present.DeserializeLengthDelimited and Present.Serialize with its own length prefix. Decoded
 * elements are appended to Items, and an instance with no elements serializes to zero bytes.
 */
namespace Msg
{
  using SilentOrbit.ProtocolBuffers;
  using System;
  using System.Collections.Generic;
  using System.IO;

  public class Presents
  {
    public const int ItemsFieldID = 1;
    public bool hasItems;
    public Presents()
    {
    }
    
    public static Presents Deserialize(Stream stream)
    {
      Presents instance = new Presents();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static Presents DeserializeLengthDelimited(Stream stream)
    {
      Presents instance = new Presents();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static Presents Deserialize(byte[] buffer)
    {
      Presents instance = new Presents();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Presents Deserialize(byte[] buffer, Presents instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Presents Deserialize(Stream stream, Presents instance)
    {
      // Creating the list up front means Items is non-null after any decode; existing contents are
      // kept and new elements added after them.
      if (instance.Items == null)
        instance.Items = new List<Present>();
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        case 10:
          // Present.DeserializeLengthDelimited reads one prefix and body, then returns with the
          // stream at the following tag.
          instance.Items.Add(Present.DeserializeLengthDelimited(stream));
          instance.hasItems = true;
          continue;
        }
        // Tags other than 10 are skipped by wire type, so other fields in the input are ignored
        // rather than rejected, unless the field number is 0.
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
    
    public static Presents DeserializeLengthDelimited(Stream stream, Presents instance)
    {
      if (instance.Items == null)
        instance.Items = new List<Present>();
      // When this list is itself nested, its prefix bounds all elements; an element that overruns
      // the bound shows up as Position past the end.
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
        case 10:
          instance.Items.Add(Present.DeserializeLengthDelimited(stream));
          instance.hasItems = true;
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
    
    public static void Serialize(Stream stream, Presents instance)
    {
      // With Items null nothing is written, the same output as an empty list.
      if (instance.Items != null)
      {
        using (List<Present>.Enumerator enumerator = instance.Items.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            stream.WriteByte((byte) 10);
            // The element is encoded into a scratch stream to learn its length. Id 1 and Itemid 2
            // give four bytes, written as 0A 04 08 01 10 02.
            using (var ms = new MemoryStream())
            {
              Present.Serialize(ms, enumerator.Current);
              var msLength = (uint)ms.Length;
              ProtocolParser.WriteUInt32(stream, msLength);
              // Only msLength bytes are copied because GetBuffer may expose unused capacity beyond
              // the written data.
              stream.Write(ms.GetBuffer(), 0, (int)msLength);
            }
          }
        }
      }
    }
    
    public static byte[] SerializeToBytes(Presents instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public List<Present> Items { get; set; }
  }
}
