/*
 * Converts one ranking entry with fourteen fields between objects and protocol buffer wire bytes,
 * using the SilentOrbit ProtocolParser helpers for varints, strings and bools. Every reader
 * funnels into one of two loops: Deserialize reads tags until the stream ends, while
 * DeserializeLengthDelimited first reads a size prefix and stops at exactly that many bytes. Each
 * recognised tag stores its value and sets the matching has flag; unknown tags are skipped.
 * Serialize writes fields in ascending field-number order and SerializeToBytes wraps it in a
 * MemoryStream, so the two sides share only the tag numbers.
 */
namespace Msg
{
  public class DailyRank
  {

    public uint Cid { get; set; }

		/// <summary>
		/// Each has flag is set to true by both readers when its field arrives and is never
		/// cleared, so on a reused instance it stays true; Serialize never reads these flags.
		/// </summary>
		public bool hasCid;

    public uint Tier { get; set; }

		public bool hasTier;

    /// <summary>
    /// Null until a tag 26 is read; Serialize omits the field while it is null, so a null Name
    /// survives a round trip as null with hasName false.
    /// </summary>
    public string Name { get; set; }

		public bool hasName;

    public uint Vip { get; set; }

		public bool hasVip;

    public uint Lv { get; set; }

		public bool hasLv;

    public string Img { get; set; }

		public bool hasImg;

    public uint Carid { get; set; }

		public bool hasCarid;

    public uint Time { get; set; }

		public bool hasTime;

    public uint Updatetime { get; set; }

		public bool hasUpdatetime;

    public string Operate { get; set; }

		public bool hasOperate;

    public string Licenseplate { get; set; }

		public bool hasLicenseplate;

    public string Pf { get; set; }

		public bool hasPf;

    public bool IsNew { get; set; }

		public bool hasIsNew;

    public bool Dirty { get; set; }

		public bool hasDirty;

    #region net proto struct
    /// <summary>
    /// Leaves every number at 0, every bool false and every string null, which is what fields
    /// absent from the input keep after deserialization.
    /// </summary>
    public DailyRank(){
		}

    /// <summary>
    /// Tag bytes in the readers and in Serialize follow the protocol buffer key rule field * 8 +
    /// wire type, so Cid is 1 * 8 + 0 = 8, Name is 3 * 8 + 2 = 26 and Dirty is 14 * 8 + 0 = 112.
    /// </summary>
    public const int CidFieldID = 1;
    public const int TierFieldID = 2;
    public const int NameFieldID = 3;
    public const int VipFieldID = 4;
    public const int LvFieldID = 5;
    public const int ImgFieldID = 6;
    public const int CaridFieldID = 7;
    public const int TimeFieldID = 8;
    public const int UpdatetimeFieldID = 9;
    public const int OperateFieldID = 10;
    public const int LicenseplateFieldID = 11;
    public const int PfFieldID = 12;
    public const int IsNewFieldID = 13;
    public const int DirtyFieldID = 14;

  	/// <summary>
  	/// Consumes the stream to its end, so the message must be the last thing in it; use
  	/// DeserializeLengthDelimited when more data follows.
  	/// </summary>
  	public static DailyRank Deserialize(System.IO.Stream stream)
		{
			var instance = new DailyRank();
			Deserialize(stream, instance);
			return instance;
		}
		
	  /// <summary>
	  /// Helper method to read length delimited messages
	  /// </summary>
	  public static DailyRank DeserializeLengthDelimited(System.IO.Stream stream)
	  {
	    var instance = new DailyRank();
	    DeserializeLengthDelimited(stream, instance);
	    return instance;
	  }

  	/// <summary>
  	/// Wraps the buffer in a MemoryStream and reads it to the end; a null buffer makes the
  	/// MemoryStream constructor throw ArgumentNullException.
  	/// </summary>
  	public static DailyRank Deserialize(byte[] buffer)
		{
			var instance = new DailyRank();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

    /// <summary>
    /// Fills the given instance instead of a new one, so fields missing from the buffer keep their
    /// earlier values and has flags already true remain true.
    /// </summary>
    public static DailyRank Deserialize(byte[] buffer, DailyRank instance)
    {
        using (var ms = new System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

		/// <summary>
		/// Read a DailyRank from the stream
		/// </summary>
		public static DailyRank Deserialize(System.IO.Stream stream, DailyRank instance)
		{
			// Ends only when ReadByte reports end of stream; a repeated tag overwrites the earlier
			// value, so the last occurrence wins.
			while(true)
			{
			    int bb = stream.ReadByte();
			    if(bb == -1)
			      break;
			
			  switch (bb)
			  {
			    // Every field number here is below 16, so its key fits in one byte and can be
			    // matched on the raw byte before any varint decoding.
			    case 8:
			      instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCid = true;
			      continue;
			    case 16:
			      instance.Tier = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTier = true;
			      continue;
			    case 26:
			      instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasName = true;
			      continue;
			    case 32:
			      instance.Vip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasVip = true;
			      continue;
			    case 40:
			      instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasLv = true;
			      continue;
			    case 50:
			      instance.Img = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasImg = true;
			      continue;
			    case 56:
			      instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCarid = true;
			      continue;
			    case 64:
			      instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTime = true;
			      continue;
			    case 72:
			      instance.Updatetime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasUpdatetime = true;
			      continue;
			    case 82:
			      instance.Operate = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasOperate = true;
			      continue;
			    case 90:
			      instance.Licenseplate = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasLicenseplate = true;
			      continue;
			    case 98:
			      instance.Pf = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasPf = true;
			      continue;
			    case 104:
			      instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            instance.hasIsNew = true;
			      continue;
			    case 112:
			      instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            instance.hasDirty = true;
			      continue;
                // A byte with no case is a multi-byte key, an unknown field, or a known field with
                // an unexpected wire type (for example 10, field 1 as wire type 2); ReadKey
                // decodes it and SkipKey discards its value, so such data is dropped rather than
                // rejected, except field 0, which is invalid.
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
	
		public static DailyRank DeserializeLengthDelimited(System.IO.Stream stream, DailyRank instance)
		{
			// Needs a stream whose Position can be read; with the prefix ending at position 10 and
			// a length of 4, the limit is 14 and the loop reads bytes 10 to 13.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
			// A value that ends past the limit means the prefix disagreed with the content, so the
			// read throws instead of continuing into the next message.
			if (stream.Position >= limit)
			  {
			    if(stream.Position == limit)
			      break;
			    else
			      throw new System.InvalidOperationException("Read past max limit");
			  }
			    // Running out of bytes before the limit is an error here, unlike the unbounded
			    // reader where end of stream is the normal stop.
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
			      instance.Tier = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTier = true;
			      continue;
			    case 26:
			      instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasName = true;
			      continue;
			    case 32:
			      instance.Vip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasVip = true;
			      continue;
			    case 40:
			      instance.Lv = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasLv = true;
			      continue;
			    case 50:
			      instance.Img = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasImg = true;
			      continue;
			    case 56:
			      instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCarid = true;
			      continue;
			    case 64:
			      instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTime = true;
			      continue;
			    case 72:
			      instance.Updatetime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasUpdatetime = true;
			      continue;
			    case 82:
			      instance.Operate = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasOperate = true;
			      continue;
			    case 90:
			      instance.Licenseplate = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasLicenseplate = true;
			      continue;
			    case 98:
			      instance.Pf = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasPf = true;
			      continue;
			    case 104:
			      instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            instance.hasIsNew = true;
			      continue;
			    case 112:
			      instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
            instance.hasDirty = true;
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
		/// Numbers and bools are written even when they are 0 or false and regardless of the has
		/// flags, while strings are UTF-8 encoded and written only when non-null; after a round
		/// trip every numeric and bool has flag therefore reads true.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, DailyRank instance)
		{
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);
			stream.WriteByte(16);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Tier);
			if (instance.Name != null)
			{
				stream.WriteByte(26);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
			}
			stream.WriteByte(32);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Vip);
			stream.WriteByte(40);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Lv);
			if (instance.Img != null)
			{
				stream.WriteByte(50);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Img));
			}
			stream.WriteByte(56);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Carid);
			stream.WriteByte(64);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Time);
			stream.WriteByte(72);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Updatetime);
			if (instance.Operate != null)
			{
				stream.WriteByte(82);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Operate));
			}
			if (instance.Licenseplate != null)
			{
				stream.WriteByte(90);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Licenseplate));
			}
			if (instance.Pf != null)
			{
				stream.WriteByte(98);
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Pf));
			}
			stream.WriteByte(104);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);
			stream.WriteByte(112);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);
		}
		
		/// <summary>
		/// ToArray returns the bytes written so far, so the result holds exactly one serialized
		/// message with no length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(DailyRank instance)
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
