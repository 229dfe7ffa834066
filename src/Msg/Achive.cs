/*
 * Converts a record of two unsigned integers to and from the protocol buffer wire format through
 * the SilentOrbit ProtocolParser helpers. Every Deserialize overload funnels into one loop that
 * reads keys until the stream ends. DeserializeLengthDelimited instead reads a varint length first
 * and stops at that offset, which is how a parent message embeds this record. Decoded fields set
 * their has flags, and Serialize writes Aid and Num as varints under keys 8 and 16.
 */
namespace Msg
{
  public class Achive
  {
    #region implementation
    public Achive()
    {
    }
    
    /// <summary>
    /// Set only by the decoders when field 1 arrives; Serialize never reads it.
    /// </summary>
    public bool hasAid;
    public const int AidFieldID = 1;
    
    public bool hasNum;
    public const int NumFieldID = 2;
    
    #endregion
    public static Achive Deserialize(System.IO.Stream stream)
    {
      var instance = new Achive();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static Achive DeserializeLengthDelimited(System.IO.Stream stream)
    {
      Achive instance = new Achive();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static Achive Deserialize(byte[] buffer)
    {
      Achive instance = new Achive();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static Achive Deserialize(byte[] buffer, Achive instance)
    {
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static Achive Deserialize(System.IO.Stream stream, Achive instance) 
    {
      while (true)
      {
        // A key for a field numbered 1 to 15 fits in one byte (field times 8 plus wire type, so 8
        // and 16 here). Here -1 from ReadByte is the normal end of the message.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          case 8:
            instance.Aid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasAid = true;
    			continue;
    		  case 16:
            instance.Num = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasNum = true;
    			continue;
    			default:
            // Any other byte starts a possibly multi-byte key whose value is skipped by wire type,
            // so unknown fields are passed over rather than rejected.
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
    public static Achive DeserializeLengthDelimited(System.IO.Stream stream, Achive instance)
    {
      // The body length plus the current position gives an absolute end offset, so the stream must
      // expose Position. A prefix of 4 whose read ends at position 10 gives limit 14.
      long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
      limit+= stream.Position;
      while (true)
      {
        // Overshooting the limit means a field ran past the declared end.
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
          case 8:
            instance.Aid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasAid = true;
    			continue;
    		  case 16:
            instance.Num = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasNum = true;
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
    /// Both fields are always written, zeros included: Aid 5 and Num 2 give the bytes 8, 5, 16, 2.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, Achive instance)
    {
      
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Aid);
      
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Num);
    }
    
    public static byte[] SerializeToBytes(Achive instance)
    {
      using (var ms = new System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    #region Properties

    
    public uint Aid
    {
      get;
      set;
    }
    
    public uint Num
    {
      get;
      set;
    }
    
    #endregion
  }
	
}
