/*
 * Encodes and decodes a protocol buffers message whose single repeated field 1 carries embedded
 * MsgEvent messages under tag 10, which is field 1 with wire type 2, length-delimited. Each
 * element is decoded by MsgEvent.DeserializeLengthDelimited and encoded by MsgEvent.Serialize
 * behind its own length prefix. Decoding appends to the Events list.
 */
namespace Msg
{
  using SilentOrbit.ProtocolBuffers;
  using System;
  using System.Collections.Generic;
  using System.IO;

  public class MsgEvents
  {
    public const int EventsFieldID = 1;
    public bool hasEvents;
    public MsgEvents()
    {
    }
    
    public static MsgEvents Deserialize(Stream stream)
    {
      MsgEvents instance = new MsgEvents();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static MsgEvents DeserializeLengthDelimited(Stream stream)
    {
      MsgEvents instance = new MsgEvents();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static MsgEvents Deserialize(byte[] buffer)
    {
      MsgEvents instance = new MsgEvents();
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static MsgEvents Deserialize(byte[] buffer, MsgEvents instance)
    {
      using (var ms = new MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static MsgEvents Deserialize(Stream stream, MsgEvents instance)
    {
      // The list is created before reading, so a decoded instance never has null Events, even for
      // empty input. An existing list is appended to, so reusing an instance accumulates events
      // from every read.
      if (instance.Events == null)
        instance.Events = new List<MsgEvent>();
      while (true)
      {
        int num = stream.ReadByte();
        if (num == -1)
          break;
        switch (num)
        {
        // MsgEvent.DeserializeLengthDelimited reads the element's length prefix and body, leaving
        // the stream at the next tag.
        case 10:
          instance.Events.Add(MsgEvent.DeserializeLengthDelimited(stream));
          // True only once at least one element was read; an empty input gives an empty list with
          // this flag false.
          instance.hasEvents = true;
          continue;
        }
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
    
    public static MsgEvents DeserializeLengthDelimited(Stream stream, MsgEvents instance)
    {
      if (instance.Events == null)
        instance.Events = new List<MsgEvent>();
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
          instance.Events.Add(MsgEvent.DeserializeLengthDelimited(stream));
          instance.hasEvents = true;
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
    
    public static void Serialize(Stream stream, MsgEvents instance)
    {
      // A null or empty list writes no bytes at all, which decodes back as an empty list.
      if (instance.Events != null)
      {
        using (List<MsgEvent>.Enumerator enumerator = instance.Events.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            stream.WriteByte((byte) 10);
            // Each element goes into a scratch stream first because its length must be written
            // before its bytes; the twelve-byte MsgEvent example becomes 0A 0C followed by those
            // twelve bytes.
            using (var ms = new MemoryStream())
            {
              MsgEvent.Serialize(ms, enumerator.Current);
              var msLength = (uint)ms.Length;
              ProtocolParser.WriteUInt32(stream, msLength);
              // GetBuffer can return an array longer than the data written, so only msLength bytes
              // are copied.
              stream.Write(ms.GetBuffer(), 0, (int)msLength);
            }
          }
        }
      }
    }
    
    public static byte[] SerializeToBytes(MsgEvents instance)
    {
      using (var ms = new MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    public List<MsgEvent> Events { get; set; }
  }
}
