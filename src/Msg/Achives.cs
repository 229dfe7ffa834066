/*
 * Holds a repeated list of Achive records encoded as field 1 of a protocol buffer message. Each
 * element travels as key 10 (field 1, length-delimited), then a varint size, then the element's
 * own bytes. Decoding hands the stream to Achive.DeserializeLengthDelimited, which stops at that
 * size. Encoding serializes each element into a scratch buffer first to learn the size. The stream
 * and byte-array entry points share the same two loops as the single-record type.
 */
namespace Msg
{
  public class Achives
  {
    #region implementation
    public Achives()
    {
    }
    
    /// <summary>
    /// Stays false when no element arrives, even though Alist is then an empty list rather than
    /// null.
    /// </summary>
    public bool hasAlist;
    public const int AlistFieldID = 1;
    
    #endregion
    public static Achives Deserialize(System.IO.Stream stream)
    {
      var instance = new Achives();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static Achives DeserializeLengthDelimited(System.IO.Stream stream)
    {
      Achives instance = new Achives();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static Achives Deserialize(byte[] buffer)
    {
      Achives instance = new Achives();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Achives Deserialize(byte[] buffer, Achives instance)
    {
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static Achives Deserialize(System.IO.Stream stream, Achives instance) 
    {
      // The list is created before reading, so a decoded message never has a null Alist. When
      // merging into an existing instance, new elements are appended after the old ones.
      if(instance.Alist == null)
        instance.Alist = new System.Collections.Generic.List<Achive>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 10:
            // The nested call reads the size prefix itself and leaves the stream right after this
            // element.
            instance.Alist.Add(Achive.DeserializeLengthDelimited(stream));
            instance.hasAlist = true;
    			continue;
    			default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch(key.Field)
            {
              case 0: throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
              default:
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      return instance;
    }
    public static Achives DeserializeLengthDelimited(System.IO.Stream stream, Achives instance)
    {
      if(instance.Alist == null)
        instance.Alist = new System.Collections.Generic.List<Achive>();
      // Uses the same limit logic as the record type; each nested element must end within this
      // limit, or the Position check below throws.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit+= stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          else
            throw new System.InvalidOperationException("Read past max limit");
        }
      
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 10:
            instance.Alist.Add(Achive.DeserializeLengthDelimited(stream));
            instance.hasAlist = true;
    			continue;
    			default:
            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
            switch(key.Field)
            {
              case 0: throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
              default:
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                continue;
            }
        }
      }
      
      return instance;
    }
    
    public static void Serialize(System.IO.Stream stream, Achives instance)
    {
      // A null list writes nothing, so the output is empty and decodes back to an empty list.
      if(instance.Alist != null)
      {
        foreach(Achive i in instance.Alist)
        {
          stream.WriteByte(10);
          using (var ms = new System.IO.MemoryStream())
          {
            Achive.Serialize(ms, i);
            // The element is buffered because its length must precede it. GetBuffer may return
            // spare capacity beyond Length, so only size bytes are copied.
            uint size = (uint)ms.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
            stream.Write(ms.GetBuffer(), 0, (int)size);
          }
        }
      }
    }
    
    public static byte[] SerializeToBytes(Achives instance)
    {
      using (var ms = new System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    #region Properties

    
    public System.Collections.Generic.List<Achive> Alist
    {
      get;
      set;
    }
    
    #endregion
  }
	
}
