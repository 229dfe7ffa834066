/*
 * Converts one ranked entry (six numeric and string fields) between objects and protocol buffer
 * wire bytes, and serves as the element type of DailyRankList. Deserialize reads tags until the
 * stream ends, while DeserializeLengthDelimited reads a size prefix and stops exactly there, which
 * is how DailyRankList reads each nested entry. Each known single-byte tag stores its value and
 * sets its has flag, and any other key is decoded and skipped. Serialize writes the fields in
 * field-number order with no prefix, leaving the length prefix to the caller.
 */
namespace Msg
{
  public class DailyRankTen
  {

    public uint Cid { get; set; }

		/// <summary>
		/// Each has flag is set only by the readers when its field arrives and never reset;
		/// Serialize ignores them.
		/// </summary>
		public bool hasCid;

    public uint Vip { get; set; }

		public bool hasVip;

    /// <summary>
    /// Stays null unless tag 26 is read, and is written by Serialize only when non-null.
    /// </summary>
    public string Name { get; set; }

		public bool hasName;

    public uint Lv { get; set; }

		public bool hasLv;

    public uint Carid { get; set; }

		public bool hasCarid;

    public uint Time { get; set; }

		public bool hasTime;

    #region net proto struct
    public DailyRankTen(){
		}

    /// <summary>
    /// These numbers match the tag bytes as field * 8 + wire type: Cid 8, Vip 16, Name 3 * 8 + 2 =
    /// 26, Time 6 * 8 + 0 = 48.
    /// </summary>
    public const int CidFieldID = 1;
    public const int VipFieldID = 2;
    public const int NameFieldID = 3;
    public const int LvFieldID = 4;
    public const int CaridFieldID = 5;
    public const int TimeFieldID = 6;

  	public static DailyRankTen Deserialize(System.IO.Stream stream)
		{
			var instance = new DailyRankTen();
			Deserialize(stream, instance);
			return instance;
		}
		
	  /// <summary>
	  /// Helper method to read length delimited messages
	  /// </summary>
	  public static DailyRankTen DeserializeLengthDelimited(System.IO.Stream stream)
	  {
	    var instance = new DailyRankTen();
	    DeserializeLengthDelimited(stream, instance);
	    return instance;
	  }

  	public static DailyRankTen Deserialize(byte[] buffer)
		{
			var instance = new DailyRankTen();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

    public static DailyRankTen Deserialize(byte[] buffer, DailyRankTen instance)
    {
        using (var ms = new System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

		/// <summary>
		/// Read a DailyRankTen from the stream
		/// </summary>
		public static DailyRankTen Deserialize(System.IO.Stream stream, DailyRankTen instance)
		{
			// Stops at end of stream, so used this way the message must fill the rest of the
			// stream; a repeated tag overwrites the earlier value.
			while(true)
			{
			    int bb = stream.ReadByte();
			    if(bb == -1)
			      break;
			
			  switch (bb)
			  {
			    case 8:
			      instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCid = true;
			      continue;
			    case 16:
			      instance.Vip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasVip = true;
			      continue;
			    case 26:
			      instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasName = true;
			      continue;
			    case 32:
			      instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasLv = true;
			      continue;
			    case 40:
			      instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCarid = true;
			      continue;
			    case 48:
			      instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTime = true;
			      continue;
			    // Keys not matched by a case are decoded and skipped, including known fields sent
			    // with another wire type; field 0 throws.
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
	
		public static DailyRankTen DeserializeLengthDelimited(System.IO.Stream stream, DailyRankTen instance)
		{
			// Called by DailyRankList for each tag 18; the limit is the position after the prefix
			// plus its value, so a prefix of 6 ending at position 20 stops the loop at 26 and
			// leaves the stream there for the outer message.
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
			    // End of stream before the limit throws EndOfStreamException, since a truncated
			    // entry would otherwise be returned partly filled.
			    int bb = stream.ReadByte();
			    if(bb == -1)
			      throw new System.IO.EndOfStreamException();
			  switch (bb)
			  {
			    case 8:
			      instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCid = true;
			      continue;
			    case 16:
			      instance.Vip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasVip = true;
			      continue;
			    case 26:
			      instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasName = true;
			      continue;
			    case 32:
			      instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasLv = true;
			      continue;
			    case 40:
			      instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCarid = true;
			      continue;
			    case 48:
			      instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTime = true;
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
		/// Cid, Vip, Lv, Carid and Time are always written, even as 0, so a message read back from
		/// this output has those has flags true; Name is UTF-8 encoded and skipped when null.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, DailyRankTen instance)
		{
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);
			stream.WriteByte(16);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Vip);
			if (instance.Name != null)
			{
				stream.WriteByte(26);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
			}
			stream.WriteByte(32);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Lv);
			stream.WriteByte(40);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Carid);
			stream.WriteByte(48);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Time);
		}
		
		/// <summary>
		/// Returns only this entry's bytes, without the length prefix that DailyRankList adds
		/// around nested entries.
		/// </summary>
		public static byte[] SerializeToBytes(DailyRankTen instance)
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
