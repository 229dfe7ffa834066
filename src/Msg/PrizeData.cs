/*
 * Converts a slot-and-item pair between an object and protocol buffer wire bytes. Deserialize
 * reads tags until the stream ends and DeserializeLengthDelimited stops after a leading byte
 * count; both set a value and its has flag for tag 8 or 16 and skip any other key. Serialize
 * always writes both numbers, and SerializeToBytes returns them as one array.
 */
namespace Msg
{
  public class PrizeData
  {

    public uint Slot { get; set; }

		public bool hasSlot;

    public uint Item { get; set; }

		public bool hasItem;

    #region net proto struct
    /// <summary>
    /// Slot and Item start at 0 and both has flags at false, which is what a missing field leaves
    /// behind after reading.
    /// </summary>
    public PrizeData(){
		}

    /// <summary>
    /// Slot's tag byte is 1 * 8 + 0 = 8 and Item's is 2 * 8 + 0 = 16, both varints.
    /// </summary>
    public const int SlotFieldID = 1;
    public const int ItemFieldID = 2;

  	public static PrizeData Deserialize(System.IO.Stream stream)
		{
			var instance = new PrizeData();
			Deserialize(stream, instance);
			return instance;
		}
		
	  /// <summary>
	  /// Helper method to read length delimited messages
	  /// </summary>
	  public static PrizeData DeserializeLengthDelimited(System.IO.Stream stream)
	  {
	    var instance = new PrizeData();
	    DeserializeLengthDelimited(stream, instance);
	    return instance;
	  }

  	public static PrizeData Deserialize(byte[] buffer)
		{
			var instance = new PrizeData();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

    public static PrizeData Deserialize(byte[] buffer, PrizeData instance)
    {
        using (var ms = new System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

		/// <summary>
		/// Read a PrizeData from the stream
		/// </summary>
		public static PrizeData Deserialize(System.IO.Stream stream, PrizeData instance)
		{
			// Reads until end of stream, with the last occurrence of a tag winning; an empty
			// stream returns the instance unchanged.
			while(true)
			{
			    int bb = stream.ReadByte();
			    if(bb == -1)
			      break;
			
			  switch (bb)
			  {
			    case 8:
			      instance.Slot = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasSlot = true;
			      continue;
			    case 16:
			      instance.Item = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasItem = true;
			      continue;
			    default:
                  // Unmatched keys are decoded and their values skipped; a key for field 0 throws
                  // IOException.
                  var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)bb, stream);
			      
			        uint field = key.Field;
			      
					if (field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
			    
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}

			return instance;
		}
	
		public static PrizeData DeserializeLengthDelimited(System.IO.Stream stream, PrizeData instance)
		{
			// Needs a readable Position; reading must land exactly on the position after the
			// prefix plus its value, otherwise it throws InvalidOperationException, or
			// EndOfStreamException if bytes run out first.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
			if (stream.Position >= limit)
			  {
			    if(stream.Position == limit)
			      break;
			    else
			      throw new System.InvalidOperationException("Read past max limit");
			  }
			    int bb = stream.ReadByte();
			    if(bb == -1)
			      throw new System.IO.EndOfStreamException();
			  switch (bb)
			  {
			    case 8:
			      instance.Slot = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasSlot = true;
			      continue;
			    case 16:
			      instance.Item = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasItem = true;
			      continue;
			    default:
                  var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)bb, stream);
			      
			        uint field = key.Field;
			      
					if (field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
			    
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
					continue;
				}
			}

			return instance;
		}
	
		/// <summary>
		/// Both fields are written even when 0 and whatever the has flags say, so a round trip
		/// always yields hasSlot and hasItem true.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, PrizeData instance)
		{
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Slot);
			stream.WriteByte(16);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Item);
		}
		
		/// <summary>
		/// Returns exactly the bytes written by Serialize, with no length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(PrizeData instance)
		{
			using(var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

    #endregion
  }
	
}
