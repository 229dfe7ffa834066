/*
 * Converts a ranking page, a tier with a list of DailyRankTen entries plus counters and times,
 * between objects and protocol buffer wire bytes. The readers loop over tags, storing each scalar
 * and setting its has flag; each list entry is a nested message read through
 * DailyRankTen.DeserializeLengthDelimited and appended. Serialize writes each entry into a
 * temporary MemoryStream first so that its byte length can precede it on the wire, and
 * SerializeToBytes collects the whole output into one array. Both readers make sure List exists
 * before reading, so a deserialized instance always has a non-null List.
 */
namespace Msg
{
  public class DailyRankList
  {

    public uint Tier { get; set; }

		public bool hasTier;

    /// <summary>
    /// May be null on a fresh instance; after any Deserialize call it is an existing list, empty if
    /// the input held no entries.
    /// </summary>
    public System.Collections.Generic.List<DailyRankTen> List { get; set; }

		public bool hasList;

    public uint Updatetime { get; set; }

		public bool hasUpdatetime;

    public uint Myrank { get; set; }

		public bool hasMyrank;

    public uint Num { get; set; }

		public bool hasNum;

    public uint Time { get; set; }

		public bool hasTime;

    public uint Restaddnum { get; set; }

		public bool hasRestaddnum;

    #region net proto struct
    public DailyRankList(){
		}

    public const int TierFieldID = 1;
    public const int ListFieldID = 2;
    public const int UpdatetimeFieldID = 3;
    public const int MyrankFieldID = 4;
    public const int NumFieldID = 5;
    public const int TimeFieldID = 6;
    public const int RestaddnumFieldID = 7;

  	public static DailyRankList Deserialize(System.IO.Stream stream)
		{
			var instance = new DailyRankList();
			Deserialize(stream, instance);
			return instance;
		}
		
	  /// <summary>
	  /// Helper method to read length delimited messages
	  /// </summary>
	  public static DailyRankList DeserializeLengthDelimited(System.IO.Stream stream)
	  {
	    var instance = new DailyRankList();
	    DeserializeLengthDelimited(stream, instance);
	    return instance;
	  }

  	public static DailyRankList Deserialize(byte[] buffer)
		{
			var instance = new DailyRankList();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

    public static DailyRankList Deserialize(byte[] buffer, DailyRankList instance)
    {
        using (var ms = new System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
        return instance;
    }

		/// <summary>
		/// Read a DailyRankList from the stream
		/// </summary>
		public static DailyRankList Deserialize(System.IO.Stream stream, DailyRankList instance)
		{
			// Creating the list before the loop lets the tag 18 case call Add without a null
			// check; an existing list is kept, so reading into a reused instance appends to its
			// old entries.
			if(instance.List == null)
				instance.List = new System.Collections.Generic.List<DailyRankTen>();
			while(true)
			{
			    int bb = stream.ReadByte();
			    if(bb == -1)
			      break;
			
			  switch (bb)
			  {
			    case 8:
			      instance.Tier = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTier = true;
			      continue;
			    // Tag 18 is field 2 with wire type 2; each occurrence carries one length-prefixed
			    // DailyRankTen and adds one element, and hasList turns true only when at least one
			    // entry was read.
			    case 18:
			      instance.List.Add(DailyRankTen.DeserializeLengthDelimited(stream));
			      instance.hasList = true;
			      continue;
			    case 24:
			      instance.Updatetime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasUpdatetime = true;
			      continue;
			    case 32:
			      instance.Myrank = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasMyrank = true;
			      continue;
			    case 40:
			      instance.Num = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasNum = true;
			      continue;
			    case 48:
			      instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTime = true;
			      continue;
			    case 56:
			      instance.Restaddnum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasRestaddnum = true;
			      continue;
			    // Any other byte is decoded as a full key and its value skipped, so unknown fields
			    // do not stop the read; a key naming field 0 throws.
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
	
		public static DailyRankList DeserializeLengthDelimited(System.IO.Stream stream, DailyRankList instance)
		{
			if(instance.List == null)
				instance.List = new System.Collections.Generic.List<DailyRankTen>();
			// The nested entry reads also rely on stream.Position, so the same limit check keeps a
			// bad inner length from running past this message, which then throws
			// InvalidOperationException.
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
			      instance.Tier = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTier = true;
			      continue;
			    case 18:
			      instance.List.Add(DailyRankTen.DeserializeLengthDelimited(stream));
			      instance.hasList = true;
			      continue;
			    case 24:
			      instance.Updatetime = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasUpdatetime = true;
			      continue;
			    case 32:
			      instance.Myrank = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasMyrank = true;
			      continue;
			    case 40:
			      instance.Num = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasNum = true;
			      continue;
			    case 48:
			      instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTime = true;
			      continue;
			    case 56:
			      instance.Restaddnum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasRestaddnum = true;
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
	
		public static void Serialize(System.IO.Stream stream, DailyRankList instance)
		{
			// Tier and the other numbers are always written, even as 0, while list entries come
			// only from a non-null List.
			stream.WriteByte(8);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Tier);
			// A null List and an empty List give the same output, no field 2 at all, and both read
			// back as an empty list.
			if(instance.List != null)
			{
				foreach(var list in instance.List)
				{
					stream.WriteByte(18);
				// The entry is serialized into its own stream first because its length must be
				// written before its bytes; an entry of 12 bytes is written as tag 18, length 12,
				// then the 12 bytes. A null element would throw inside DailyRankTen.Serialize.
				using(var msLength = new System.IO.MemoryStream())
				{
					DailyRankTen.Serialize(msLength, list);
					uint length = (uint)msLength.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					msLength.WriteTo(stream);
				}
				}

			}
			stream.WriteByte(24);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Updatetime);
			stream.WriteByte(32);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Myrank);
			stream.WriteByte(40);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Num);
			stream.WriteByte(48);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Time);
			stream.WriteByte(56);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Restaddnum);
		}
		
		/// <summary>
		/// Returns the full serialized message without an outer length prefix.
		/// </summary>
		public static byte[] SerializeToBytes(DailyRankList instance)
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
