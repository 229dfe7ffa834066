/*
 * Wraps a repeated list of LadderLog records as field 1 of a protocol buffer message, in the same
 * layout as the Achive list. Each element is key 10, a varint size, then one record's bytes.
 * Decoding appends each record by calling LadderLog.DeserializeLengthDelimited, which consumes the
 * size and stops at it. Encoding buffers each record to measure it before writing.
 */
namespace Msg
{
  public class LadderNews
  {
    #region implementation
    public LadderNews()
    {
    }
    
    /// <summary>
    /// True after one record is decoded. The list itself is non-null after any decode, even when
    /// this flag is false.
    /// </summary>
    public bool hasNew;
    public const int NewFieldID = 1;
    
    #endregion
    public static LadderNews Deserialize(System.IO.Stream stream)
    {
      var instance = new LadderNews();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static LadderNews DeserializeLengthDelimited(System.IO.Stream stream)
    {
      LadderNews instance = new LadderNews();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static LadderNews Deserialize(byte[] buffer)
    {
      LadderNews instance = new LadderNews();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static LadderNews Deserialize(byte[] buffer, LadderNews instance)
    {
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static LadderNews Deserialize(System.IO.Stream stream, LadderNews instance) 
    {
      // Because records are appended to an existing list, decoding twice into the same instance
      // accumulates records rather than replacing them.
      if(instance.New == null)
        instance.New = new System.Collections.Generic.List<LadderLog>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 10:
            // If the nested record overruns its own size, the call throws, which aborts this whole
            // decode with the list partly filled.
            instance.New.Add(LadderLog.DeserializeLengthDelimited(stream));
            instance.hasNew = true;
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
    public static LadderNews DeserializeLengthDelimited(System.IO.Stream stream, LadderNews instance)
    {
      if(instance.New == null)
        instance.New = new System.Collections.Generic.List<LadderLog>();
      // For a prefix of 0 the loop ends at once, yielding an empty list with hasNew false.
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
            instance.New.Add(LadderLog.DeserializeLengthDelimited(stream));
            instance.hasNew = true;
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
    
    public static void Serialize(System.IO.Stream stream, LadderNews instance)
    {
      // A null list and an empty list both encode to zero bytes.
      if(instance.New != null)
      {
        foreach(LadderLog i in instance.New)
        {
          stream.WriteByte(10);
          using (var ms = new System.IO.MemoryStream())
          {
            LadderLog.Serialize(ms, i);
            // A record whose buffer holds 18 bytes is written as 10, 18, then those 18 bytes.
            // GetBuffer can be longer than Length, which is why the copy is bounded by size.
            uint size = (uint)ms.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
            stream.Write(ms.GetBuffer(), 0, (int)size);
          }
        }
      }
    }
    
    public static byte[] SerializeToBytes(LadderNews instance)
    {
      using (var ms = new System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    #region Properties

    
    public System.Collections.Generic.List<LadderLog> New
    {
      get;
      set;
    }
    
    #endregion
  }
	
}
