/*
 * Converts a log record of eleven fields, nine unsigned integers and two strings, to and from the
 * protocol buffer wire format. Both decoders dispatch on the first key byte, with each case label
 * equal to the field number times 8 plus its wire type (0 for varints, 2 for length-prefixed
 * strings). Unknown keys are skipped. LadderNews calls the length-delimited variant for each
 * embedded record. Serialize writes the fields in number order and skips only null strings.
 */
namespace Msg
{
  public class LadderLog
  {
    #region implementation
    public LadderLog()
    {
    }
    
    /// <summary>
    /// Each has flag is set only when its field is decoded; Serialize consults none of them.
    /// </summary>
    public bool hasId;
    public const int IdFieldID = 1;
    
    public bool hasCid;
    public const int CidFieldID = 2;
    
    /// <summary>
    /// Field 3 is a string, so its key uses wire type 2: 3 times 8 plus 2 gives 26.
    /// </summary>
    public bool hasName;
    public const int NameFieldID = 3;
    
    public bool hasTid;
    public const int TidFieldID = 4;
    
    public bool hasTname;
    public const int TnameFieldID = 5;
    
    public bool hasTime;
    public const int TimeFieldID = 6;
    
    public bool hasResult;
    public const int ResultFieldID = 7;
    
    public bool hasSlot;
    public const int SlotFieldID = 8;
    
    public bool hasTslot;
    public const int TslotFieldID = 9;
    
    public bool hasDirty;
    /// <summary>
    /// Field 10 gives key 80. Every field here is numbered 15 or below, so every key fits the
    /// single-byte switch.
    /// </summary>
    public const int DirtyFieldID = 10;
    
    public bool hasIsNew;
    public const int IsNewFieldID = 11;
    
    #endregion
    public static LadderLog Deserialize(System.IO.Stream stream)
    {
      var instance = new LadderLog();
      Deserialize(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// Expects the stream to sit at the length prefix. Because the instance is fresh, fields absent
    /// from the record keep their defaults, 0 or null.
    /// </summary>
    public static LadderLog DeserializeLengthDelimited(System.IO.Stream stream)
    {
      LadderLog instance = new LadderLog();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    /// <summary>
    /// The whole array is one record with no length prefix; every byte up to the end is parsed.
    /// </summary>
    public static LadderLog Deserialize(byte[] buffer)
    {
      LadderLog instance = new LadderLog();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static LadderLog Deserialize(byte[] buffer, LadderLog instance)
    {
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    /// <summary>
    /// Merging into an existing instance overwrites only fields present in the stream; a field that
    /// appears twice keeps its last value.
    /// </summary>
    public static LadderLog Deserialize(System.IO.Stream stream, LadderLog instance) 
    {
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasId = true;
    			continue;
    		  case 16:
            instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCid = true;
    			continue;
    		  // Key 26 carries a varint byte count and the UTF-8 bytes written by Serialize;
    		  // ReadString consumes both.
    		  case 26:
            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasName = true;
    			continue;
    		  case 32:
            instance.Tid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTid = true;
    			continue;
    		  case 42:
            instance.Tname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasTname = true;
    			continue;
    		  case 48:
            instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTime = true;
    			continue;
    		  case 56:
            instance.Result = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasResult = true;
    			continue;
    		  case 64:
            instance.Slot = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasSlot = true;
    			continue;
    		  case 72:
            instance.Tslot = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTslot = true;
    			continue;
    		  case 80:
            instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasDirty = true;
    			continue;
    		  case 88:
            instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasIsNew = true;
    			continue;
    			default:
            // Keys outside the eleven known ones, including multi-byte keys, are decoded fully and
            // their values skipped by wire type.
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
    public static LadderLog DeserializeLengthDelimited(System.IO.Stream stream, LadderLog instance)
    {
      // The varint length becomes an end offset. If the prefix read ends at position 20 and the
      // length is 30, reading must stop exactly at 50.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit+= stream.Position;
      while (true)
      {
        if (stream.Position >= limit)
        {
          // Ending exactly at the limit leaves the stream on whatever follows this record in the
          // parent, such as the next key byte 10 in LadderNews.
          if (stream.Position == limit)
            break;
          else
            throw new System.InvalidOperationException("Read past max limit");
        }
      
        int keyByte = stream.ReadByte();
        // A stream that ends before the limit is truncated, unlike in the unbounded loop, where
        // end of stream is normal.
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasId = true;
    			continue;
    		  case 16:
            instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCid = true;
    			continue;
    		  case 26:
            instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasName = true;
    			continue;
    		  case 32:
            instance.Tid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTid = true;
    			continue;
    		  case 42:
            instance.Tname = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasTname = true;
    			continue;
    		  case 48:
            instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTime = true;
    			continue;
    		  case 56:
            instance.Result = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasResult = true;
    			continue;
    		  case 64:
            instance.Slot = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasSlot = true;
    			continue;
    		  case 72:
            instance.Tslot = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTslot = true;
    			continue;
    		  case 80:
            instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasDirty = true;
    			continue;
    		  case 88:
            instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasIsNew = true;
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
    
    /// <summary>
    /// Integer fields are always written, zeros included. An all-default record still produces 18
    /// bytes: nine key bytes, each followed by a one-byte varint 0.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, LadderLog instance)
    {
      
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Id);
      
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);
      // A null Name is omitted, and decoding then leaves Name null. An empty string is still
      // written, as key 26 followed by length 0.
      if(instance.Name != null)
      {
        
        stream.WriteByte(26);
        // WriteBytes puts the byte count before the bytes, so the length counts UTF-8 bytes, not
        // characters: "é" counts as 2.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Name));
      }
      
      stream.WriteByte(32);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Tid);
      if(instance.Tname != null)
      {
        
        stream.WriteByte(42);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Tname));
      }
      
      // Time is a 32-bit unsigned varint here, so values up to 4294967295 take at most five bytes.
      stream.WriteByte(48);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Time);
      
      stream.WriteByte(56);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Result);
      
      stream.WriteByte(64);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Slot);
      
      stream.WriteByte(72);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Tslot);
      
      stream.WriteByte(80);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Dirty);
      
      stream.WriteByte(88);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.IsNew);
    }
    
    /// <summary>
    /// ToArray copies only the written bytes, so the result is exactly the encoded length.
    /// </summary>
    public static byte[] SerializeToBytes(LadderLog instance)
    {
      using (var ms = new System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    #region Properties

    
    public uint Id
    {
      get;
      set;
    }
    
    public uint Cid
    {
      get;
      set;
    }
    
    /// <summary>
    /// Stays null unless key 26 was decoded or the caller assigned it; a null value is what makes
    /// Serialize leave the field out.
    /// </summary>
    public string Name
    {
      get;
      set;
    }
    
    public uint Tid
    {
      get;
      set;
    }
    
    public string Tname
    {
      get;
      set;
    }
    
    public uint Time
    {
      get;
      set;
    }
    
    public uint Result
    {
      get;
      set;
    }
    
    public uint Slot
    {
      get;
      set;
    }
    
    public uint Tslot
    {
      get;
      set;
    }
    
    public uint Dirty
    {
      get;
      set;
    }
    
    public uint IsNew
    {
      get;
      set;
    }
    
    #endregion
  }
	
}
