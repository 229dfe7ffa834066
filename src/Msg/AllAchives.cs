/*
 * Encodes a list of unsigned integers as repeated field 1 of a protocol buffer message: one key
 * byte 8 followed by one varint per element. Both decoders append every value they meet, in order.
 * The length-delimited decoder stops at the offset given by its varint prefix.
 */
namespace Msg
{
  public class AllAchives
  {
    #region implementation
    public AllAchives()
    {
    }
    
    /// <summary>
    /// Becomes true on the first decoded value and is ignored by Serialize.
    /// </summary>
    public bool hasAchieveids;
    public const int AchieveidsFieldID = 1;
    
    #endregion
    public static AllAchives Deserialize(System.IO.Stream stream)
    {
      var instance = new AllAchives();
      Deserialize(stream, instance);
      return instance;
    }
    
    public static AllAchives DeserializeLengthDelimited(System.IO.Stream stream)
    {
      AllAchives instance = new AllAchives();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    
    public static AllAchives Deserialize(byte[] buffer)
    {
      AllAchives instance = new AllAchives();
      using (var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    
    public static AllAchives Deserialize(byte[] buffer, AllAchives instance)
    {
      using(var ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }
    public static AllAchives Deserialize(System.IO.Stream stream, AllAchives instance) 
    {
      // Creating the list up front means decoding never leaves it null. An instance passed in
      // keeps its old values and gets the new ones appended.
      if(instance.Achieveids == null)
        instance.Achieveids = new System.Collections.Generic.List<uint>();
      while (true)
      {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;
        switch (keyByte)
        {
          // Only the one-value-per-key form is matched. A length-delimited field 1 has key byte
          // 10, falls to the default branch and is skipped, adding nothing.
          case 8:
            // Duplicates are kept; each occurrence adds one entry.
            instance.Achieveids.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
            instance.hasAchieveids = true;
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
    public static AllAchives DeserializeLengthDelimited(System.IO.Stream stream, AllAchives instance)
    {
      if(instance.Achieveids == null)
        instance.Achieveids = new System.Collections.Generic.List<uint>();
      // The prefix plus the current position is the end offset; a prefix of 0 ends the loop at
      // once with an empty list.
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
      
        // Running out of bytes before the limit means the message was cut short.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          throw new System.IO.EndOfStreamException();
        switch (keyByte)
        {
          case 8:
            instance.Achieveids.Add(SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream));
            instance.hasAchieveids = true;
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
    
    public static void Serialize(System.IO.Stream stream, AllAchives instance)
    {
      // Values 3 and 300 produce 8, 3, 8, followed by the two-byte varint 172, 2. A null or empty
      // list writes nothing.
      if(instance.Achieveids != null)
      {
        foreach(uint i in instance.Achieveids)
        {
          
          stream.WriteByte(8);
          SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, i);
        }
      }
    }
    
    public static byte[] SerializeToBytes(AllAchives instance)
    {
      using (var ms = new System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
    
    #region Properties

    
    public System.Collections.Generic.List<uint> Achieveids
    {
      get;
      set;
    }
    
    #endregion
  }
	
}
