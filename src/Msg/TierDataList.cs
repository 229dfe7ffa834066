/*
 * Pairs a list of TierData entries (field 1) with a 64-bit unsigned Time (field 2) in protocol
 * buffer wire form. List entries are length-delimited under key 10 and are decoded one at a time
 * by TierData.DeserializeLengthDelimited. Time is a varint under key 16, read with ReadUInt64.
 * Serialize writes every list entry first, each buffered to learn its size, then always writes
 * Time.
 */
namespace Msg
{
  public class TierDataList
  {
    #region implementation
    public TierDataList()
    {
    }
    
    public bool hasList;
    public const int ListFieldID = 1;
    
    /// <summary>
    /// Set when key 16 is decoded; if Time appears more than once, the last value wins.
    /// </summary>
    public bool hasTime;
    public const int TimeFieldID = 2;
    
    #endregion
    public static TierDataList Deserialize(System.IO.Stream stream)
    {
      var instance = new TierDataList();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static TierDataList DeserializeLengthDelimited(System.IO.Stream stream)
    {
      TierDataList instance = new TierDataList();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static TierDataList Deserialize(byte[] buffer)
    {
      TierDataList instance = new TierDataList();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static TierDataList Deserialize(byte[] buffer, TierDataList instance)
    {
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static TierDataList Deserialize(System.IO.Stream stream, TierDataList instance) 
    {
      // Entries and Time may arrive in any order, and entries are appended in the order they
      // appear. A null list is first replaced by an empty one.
      if(instance.List == null)
        instance.List = new System.Collections.Generic.List<TierData>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 10:
            instance.List.Add(TierData.DeserializeLengthDelimited(stream));
            instance.hasList = true;
    			continue;
    		  case 16:
            // Time uses the 64-bit varint reader, so a value may take up to ten bytes on the wire.
            instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            instance.hasTime = true;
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
    public static TierDataList DeserializeLengthDelimited(System.IO.Stream stream, TierDataList instance)
    {
      if(instance.List == null)
        instance.List = new System.Collections.Generic.List<TierData>();
      // Only the length prefix is read as 32-bit. The end offset is kept in a long, so adding the
      // position cannot overflow an int.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit+= stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          // Stopping exactly at the limit is required; a nested TierData that ends past it makes
          // this check throw.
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
            instance.List.Add(TierData.DeserializeLengthDelimited(stream));
            instance.hasList = true;
    			continue;
    		  case 16:
            instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
            instance.hasTime = true;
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
    
    public static void Serialize(System.IO.Stream stream, TierDataList instance)
    {
      if(instance.List != null)
      {
        foreach(TierData i in instance.List)
        {
          stream.WriteByte(10);
          using (var ms = new System.IO.MemoryStream())
          {
            TierData.Serialize(ms, i);
            // The entry is buffered so its size can be written ahead of it; only size bytes of the
            // buffer are copied.
            uint size = (uint)ms.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, size);
            stream.Write(ms.GetBuffer(), 0, (int)size);
          }
        }
      }
      
      // Time is written even when it is 0 and when List is null, so an empty instance still
      // encodes as the two bytes 16, 0.
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, instance.Time);
    }
    
    public static byte[] SerializeToBytes(TierDataList instance)
    {
      using (var ms = new System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    #region Properties

    
    public System.Collections.Generic.List<TierData> List
    {
      get;
      set;
    }
    
    public ulong Time
    {
      get;
      set;
    }
    
    #endregion
  }
	
}
