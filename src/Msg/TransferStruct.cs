/*
 * Three message types are defined here, each exchanged in the protocol buffers wire format through
 * the SilentOrbit ProtocolParser helpers. Each type keeps its values in private fields behind
 * plain properties, plus public has-flags and field-number constants. Readers consume a stream one
 * tag byte at a time, set the matching property and flag, and skip any field they do not
 * recognise. The byte-array readers wrap the array in a MemoryStream and hand it to the stream
 * reader. The delimited readers first read a varint byte count and stop at that boundary.
 * Serialize writes fields in ascending field-number order, and SerializeToBytes collects that
 * output into an array.
 */
namespace Msg {
  /// <summary>
  /// Message with fifteen fields numbered 1 to 15: eleven uint values, two strings (Color and
  /// Licenseplate) and two bools (IsNew and Dirty), each carried as a single-byte tag followed by
  /// its payload.
  /// </summary>
  public class MsgEquipt
  {
    /// <summary>
    /// The parameterless constructor leaves every uint at 0, every bool at false and both strings
    /// null, and these are the values a reader keeps for any field absent from the input.
    /// </summary>
    public MsgEquipt() {}
    private uint _cid;
		
    public uint Cid
    {
      get { return _cid; }
      set { _cid = value; }
    }

    private uint _modelid;

    public uint Modelid
    {
      get { return _modelid; }
      set { _modelid = value; }
    }

    private uint _engine;

    public uint Engine
    {
      get { return _engine; }
      set { _engine = value; }
    }

    private uint _n2o;

    public uint N2o
    {
      get { return _n2o; }
      set { _n2o = value; }
    }

    private uint _gearbox_manual;

    public uint GearboxManual
    {
      get { return _gearbox_manual; }
      set { _gearbox_manual = value; }
    }

    private uint _wheel;

    public uint Wheel
    {
      get { return _wheel; }
      set { _wheel = value; }
    }

    private uint _spoiler;

    public uint Spoiler
    {
      get { return _spoiler; }
      set { _spoiler = value; }
    }
    /// <summary>
    /// Color is the first of the two string fields, and null has its own meaning for it: Serialize
    /// omits the field entirely, so a reader leaves Color null and hasColor false.
    /// </summary>
    private string _color;

    public string Color
    {
      get { return _color; }
      set { _color = value; }
    }

    private uint _paster;

    public uint Paster
    {
      get { return _paster; }
      set { _paster = value; }
    }

    private uint _wheel_type;
    public uint WheelType
    {
      get { return _wheel_type; }
      set { _wheel_type = value; }
    }

    private uint _spoiler_type;
    public uint SpoilerType
    {
      get { return _spoiler_type; }
      set { _spoiler_type = value; }
    }

    private uint _dial_type;
    public uint DialType
    {
      get { return _dial_type; }
      set { _dial_type = value; }
    }

    /// <summary>
    /// Licenseplate follows the same null rule as Color: null is not written, while an empty string
    /// is written as tag 106 followed by a zero length.
    /// </summary>
    private string _licenseplate;
    public string Licenseplate
    {
      get { return _licenseplate; }
      set { _licenseplate = value; }
    }

    private bool _is_new;
    public bool IsNew
    {
      get { return _is_new; }
      set { _is_new = value; }
    }

    private bool _dirty;
    public bool Dirty
    {
      get { return _dirty; }
      set { _dirty = value; }
    }

        /// <summary>
        /// The has-flags are set to true only by the readers when the matching tag is seen. Nothing
        /// here ever resets them to false, assigning a property does not set them, and Serialize
        /// ignores them.
        /// </summary>
        public bool hasCid;
        public bool hasModelid;
        public bool hasEngine;
        public bool hasN2o;
        public bool hasGearboxManual;
        public bool hasWheel;
        public bool hasSpoiler;
        public bool hasColor;
        public bool hasPaster;
        public bool hasWheelType;
        public bool hasSpoilerType;
        public bool hasDialType;
        public bool hasLicenseplate;
        public bool hasIsNew;
        public bool hasDirty;
        /// <summary>
        /// Field numbers match the tag bytes used below, with tag = (field number &lt;&lt; 3) |
        /// wire type. For example, CidFieldID 1 with varint type 0 gives 8, and ColorFieldID 8 with
        /// length-delimited type 2 gives 66.
        /// </summary>
        public const int CidFieldID = 1;
        public const int ModelidFieldID = 2;
        public const int EngineFieldID = 3;
        public const int N2oFieldID = 4;
        public const int GearboxManualFieldID = 5;
        public const int WheelFieldID = 6;
        public const int SpoilerFieldID = 7;
        public const int ColorFieldID = 8;
        public const int PasterFieldID = 9;
        public const int WheelTypeFieldID = 10;
        public const int SpoilerTypeFieldID = 11;
        public const int DialTypeFieldID = 12;
        public const int LicenseplateFieldID = 13;
        public const int IsNewFieldID = 14;
        public const int DirtyFieldID = 15;
        /// <summary>
        /// Reads fields until the stream reports its end, so it consumes everything left in the
        /// stream. It cannot read one message that is followed by other data, which is the case the
        /// delimited reader handles.
        /// </summary>
        public static MsgEquipt Deserialize(global::System.IO.Stream stream)
        {
            MsgEquipt instance = new MsgEquipt();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count ahead of the fields and reads only that many bytes, leaving
        /// the stream positioned just after this message.
        /// </summary>
        public static MsgEquipt DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            MsgEquipt instance = new MsgEquipt();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The using statement covers only the single Deserialize call, so the MemoryStream is
        /// disposed before the return while the filled instance is kept.
        /// </summary>
        public static MsgEquipt Deserialize(byte[] buffer)
        {
            MsgEquipt instance = new MsgEquipt();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills a caller-supplied instance. Fields absent from the buffer keep whatever values and
        /// has-flags the instance already held, so a reused object can carry values over from an
        /// earlier read.
        /// </summary>
        public static MsgEquipt Deserialize(byte[] buffer, MsgEquipt instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Core reader that loops over tag bytes until end of stream. If a field appears twice, the
        /// later value overwrites the earlier one, because each case simply assigns the property
        /// again.
        /// </summary>
        public static MsgEquipt Deserialize(global::System.IO.Stream stream, MsgEquipt instance)
        {
            while (true)
            {
                // ReadByte returns -1 only when no byte is left, and that case is a normal finish
                // here. Running out of data partway through a field's payload is left for the
                // parser call reading that payload to deal with.
                int id = stream.ReadByte();
                if (id == -1)
                    break;
                // Matching on a single byte works because every field number here is between 1 and
                // 15, so each expected tag fits in one byte. A known field sent with a different
                // wire type produces a different byte and falls through to the skip logic below.
                switch (id)
                {
                        // Tag 8 is field 1 as a varint. ReadUInt32 consumes the varint bytes that
                        // follow and leaves the stream at the next tag, and continue jumps
                        // straight to reading that next tag.
                        case 8:
                                instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasCid = true;
                                continue;
                        case 16:
                                instance.Modelid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasModelid = true;
                                continue;
                        case 24:
                                instance.Engine = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasEngine = true;
                                continue;
                        case 32:
                                instance.N2o = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasN2o = true;
                                continue;
                        case 40:
                                instance.GearboxManual = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasGearboxManual = true;
                                continue;
                        case 48:
                                instance.Wheel = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasWheel = true;
                                continue;
                        case 56:
                                instance.Spoiler = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasSpoiler = true;
                                continue;
                        // Tag 66 is (8 << 3) | 2: field 8 as a length-delimited value, read as a
                        // varint length followed by that many UTF-8 bytes.
                        case 66:
                                instance.Color = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasColor = true;
                                continue;
                        case 72:
                                instance.Paster = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasPaster = true;
                                continue;
                        case 80:
                                instance.WheelType = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasWheelType = true;
                                continue;
                        case 88:
                                instance.SpoilerType = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasSpoilerType = true;
                                continue;
                        case 96:
                                instance.DialType = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasDialType = true;
                                continue;
                        // Tag 106 is (13 << 3) | 2, the second string field, read the same way as
                        // Color.
                        case 106:
                                instance.Licenseplate = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasLicenseplate = true;
                                continue;
                        // Tag 112 is (14 << 3) | 0, a varint that ReadBool turns into true or
                        // false.
                        case 112:
                                instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasIsNew = true;
                                continue;
                        case 120:
                                instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasDirty = true;
                                continue;
                }

                // Reached for any byte no case matched. ReadKey rebuilds the full key from this
                // first byte plus any varint continuation bytes, so it also handles field numbers
                // above 15.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)id, stream);
                uint field = key.Field;
                // A field number of 0 never occurs in valid input, so it is treated as a sign that
                // the reader has lost its place in the byte stream.
                if (field == 0){
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                // Skips the payload according to the key's wire type, so an unknown field is
                // passed over and the next loop pass starts at a real tag byte.
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);

            }
            return instance;
        }
        /// <summary>
        /// Length-delimited form of the core reader. It reads the same tags, but the loop is
        /// bounded by a byte count instead of by the end of the stream.
        /// </summary>
        public static MsgEquipt DeserializeLengthDelimited(global::System.IO.Stream stream, MsgEquipt instance)
        {
            // The prefix is a varint giving the size of the message body in bytes. It is held in a
            // long so that adding the stream position cannot overflow.
            long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            // Turns the byte count into an absolute end offset, which requires a stream whose
            // Position property works. For example, a 5-byte body whose prefix ends at position 1
            // must end at position 6.
            length += stream.Position;
            while (stream.Position < length) {
                int id = stream.ReadByte();
                // Here the end of the stream is an error, because the prefix promised more bytes
                // than the stream actually holds.
                if (id == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (id)
                {
                        case 8:
                                instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasCid = true;
                                continue;
                        case 16:
                                instance.Modelid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasModelid = true;
                                continue;
                        case 24:
                                instance.Engine = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasEngine = true;
                                continue;
                        case 32:
                                instance.N2o = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasN2o = true;
                                continue;
                        case 40:
                                instance.GearboxManual = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasGearboxManual = true;
                                continue;
                        case 48:
                                instance.Wheel = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasWheel = true;
                                continue;
                        case 56:
                                instance.Spoiler = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasSpoiler = true;
                                continue;
                        case 66:
                                instance.Color = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasColor = true;
                                continue;
                        case 72:
                                instance.Paster = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasPaster = true;
                                continue;
                        case 80:
                                instance.WheelType = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasWheelType = true;
                                continue;
                        case 88:
                                instance.SpoilerType = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasSpoilerType = true;
                                continue;
                        case 96:
                                instance.DialType = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasDialType = true;
                                continue;
                        case 106:
                                instance.Licenseplate = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasLicenseplate = true;
                                continue;
                        case 112:
                                instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasIsNew = true;
                                continue;
                        case 120:
                                instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasDirty = true;
                                continue;
                }

                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)id, stream);
                uint field = key.Field;
                if (field == 0){
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                // Skipped payloads also advance Position, so unknown fields count toward the
                // declared length just as known ones do.
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);

            }
            // The loop exits only once Position is at or past the end offset. A final field whose
            // payload ran beyond the declared length therefore leaves Position greater than length
            // and is rejected here.
            if (stream.Position != length)
                throw new global::System.InvalidOperationException("Read past max limit");
            return instance;
        }
        /// <summary>
        /// Writes all numeric and bool fields even when they are 0 or false, and writes strings
        /// only when they are not null. No length prefix is written, so this output matches the
        /// non-delimited readers. The has-flags play no part in what gets written.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, MsgEquipt instance)
        {
            // Each field is a tag byte followed by a varint. For example, Cid 300 is written as 8,
            // then 0xAC, 0x02: the low seven bits with the continuation bit set, then the
            // remaining bits.
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);

            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Modelid);

            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Engine);

            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.N2o);

            stream.WriteByte(40);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.GearboxManual);

            stream.WriteByte(48);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Wheel);

            stream.WriteByte(56);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Spoiler);

            // A null Color is left out entirely, while an empty string is still written as the tag
            // followed by a length of 0.
            if (instance.Color != null)
            {
                stream.WriteByte(66);
                // WriteBytes writes the byte count as a varint before the bytes themselves. The
                // count is in UTF-8 bytes, not characters, which matches what ReadString expects.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Color));
            }

            stream.WriteByte(72);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Paster);

            stream.WriteByte(80);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.WheelType);

            stream.WriteByte(88);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.SpoilerType);

            stream.WriteByte(96);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.DialType);

            if (instance.Licenseplate != null)
            {
                stream.WriteByte(106);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Licenseplate));
            }
            // A bool is written as a one-byte varint: 0 for false, 1 for true.
            stream.WriteByte(112);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);

            stream.WriteByte(120);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);

        }
        /// <summary>
        /// Serializes into a growable MemoryStream and copies its contents out with ToArray before
        /// the stream is disposed.
        /// </summary>
        public static byte[] SerializeToBytes(MsgEquipt instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
  }

  /// <summary>
  /// Message with eight fields: a uint Id, three strings (Name, Img and Operate), two uint fields
  /// (Time and Slot) and the same IsNew/Dirty bool pair as MsgEquipt, this time as fields 7 and 8.
  /// </summary>
  public class MsgPark
  {
    public MsgPark() {}
    private uint _id;
    public uint Id
    {
      get { return _id; }
      set { _id = value; }
    }

    private string _name;
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private string _img;
    public string Img
    {
      get { return _img; }
      set { _img = value; }
    }

    private uint _time;
    public uint Time
    {
      get { return _time; }
      set { _time = value; }
    }

    private uint _slot;
    public uint Slot
    {
      get { return _slot; }
      set { _slot = value; }
    }

    private string _operate;
    public string Operate
    {
      get { return _operate; }
      set { _operate = value; }
    }

    private bool _is_new;
    public bool IsNew
    {
      get { return _is_new; }
      set { _is_new = value; }
    }

    private bool _dirty;
    public bool Dirty
    {
      get { return _dirty; }
      set { _dirty = value; }
    }

        /// <summary>
        /// As in MsgEquipt, the readers only ever set these flags to true, and Serialize never
        /// looks at them.
        /// </summary>
        public bool hasId;
        public bool hasName;
        public bool hasImg;
        public bool hasTime;
        public bool hasSlot;
        public bool hasOperate;
        public bool hasIsNew;
        public bool hasDirty;
        /// <summary>
        /// The string fields 2, 3 and 6 use wire type 2, so their tags are 18, 26 and 50. The other
        /// fields use varint tags 8, 32, 40, 56 and 64.
        /// </summary>
        public const int IdFieldID = 1;
        public const int NameFieldID = 2;
        public const int ImgFieldID = 3;
        public const int TimeFieldID = 4;
        public const int SlotFieldID = 5;
        public const int OperateFieldID = 6;
        public const int IsNewFieldID = 7;
        public const int DirtyFieldID = 8;
        /// <summary>
        /// Reads until the end of the stream, like MsgEquipt.Deserialize(Stream).
        /// </summary>
        public static MsgPark Deserialize(global::System.IO.Stream stream)
        {
            MsgPark instance = new MsgPark();
            Deserialize(stream, instance);
            return instance;
        }

        public static MsgPark DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            MsgPark instance = new MsgPark();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static MsgPark Deserialize(byte[] buffer)
        {
            MsgPark instance = new MsgPark();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Leaves any field the buffer does not contain at the value the passed-in instance already
        /// had.
        /// </summary>
        public static MsgPark Deserialize(byte[] buffer, MsgPark instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Same loop as in MsgEquipt. The braces around each case only add scope and do not change
        /// control flow.
        /// </summary>
        public static MsgPark Deserialize(global::System.IO.Stream stream, MsgPark instance)
        {
            while (true)
            {
                int id = stream.ReadByte();
                if (id == -1)
                    break;
                switch (id)
                {
                        case 8:
                            {
                                instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasId = true;
                                continue;
                            }
                        // Tag 18 is (2 << 3) | 2: Name as a length-prefixed UTF-8 string.
                        case 18:
                            {
                                instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasName = true;
                                continue;
                            }
                        // Tag 26 is (3 << 3) | 2, the Img string.
                        case 26:
                            {
                                instance.Img = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasImg = true;
                                continue;
                            }
                        case 32:
                            {
                                instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasTime = true;
                                continue;
                            }
                        case 40:
                            {
                                instance.Slot = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasSlot = true;
                                continue;
                            }
                        // Tag 50 is (6 << 3) | 2, the Operate string.
                        case 50:
                            {
                                instance.Operate = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasOperate = true;
                                continue;
                            }
                        // Tag 56 is (7 << 3) | 0. This is IsNew's tag for this type, whereas in
                        // MsgEquipt the same byte belongs to Spoiler, so tags are only meaningful
                        // per message type.
                        case 56:
                            {
                                instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasIsNew = true;
                                continue;
                            }
                        case 64:
                            {
                                instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasDirty = true;
                                continue;
                            }
                }

                // Any other byte, including a known field arriving with an unexpected wire type,
                // is decoded as a full key, rejected if its field number is 0, and otherwise
                // skipped.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)id, stream);
                uint field = key.Field;
                if (field == 0)
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);

            }
            return instance;
        }
        /// <summary>
        /// Bounded by the varint length prefix, with the same end-offset arithmetic and Position
        /// requirement as in MsgEquipt.
        /// </summary>
        public static MsgPark DeserializeLengthDelimited(global::System.IO.Stream stream, MsgPark instance)
        {
            long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length){
                int id = stream.ReadByte();
                // The end of the stream arriving before the end offset means the input is shorter
                // than its own prefix declared.
                if (id == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (id)
                {
                        case 8:
                            {
                                instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasId = true;
                                continue;
                            }
                        case 18:
                            {
                                instance.Name = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasName = true;
                                continue;
                            }
                        case 26:
                            {
                                instance.Img = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasImg = true;
                                continue;
                            }
                        case 32:
                            {
                                instance.Time = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasTime = true;
                                continue;
                            }
                        case 40:
                            {
                                instance.Slot = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasSlot = true;
                                continue;
                            }
                        case 50:
                            {
                                instance.Operate = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                                instance.hasOperate = true;
                                continue;
                            }
                        case 56:
                            {
                                instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasIsNew = true;
                                continue;
                            }
                        case 64:
                            {
                                instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasDirty = true;
                                continue;
                            }
                }

                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)id, stream);
                uint field = key.Field;
                if (field == 0)
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);

            }
            // Catches a last field whose payload crossed the declared end offset.
            if (stream.Position != length)
                throw new global::System.InvalidOperationException("Read past max limit");
            return instance;
        }
        /// <summary>
        /// Writes Id, Time, Slot, IsNew and Dirty every time, and writes each of the three strings
        /// only when it is not null.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, MsgPark instance)
        {
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Id);

            // A null Name produces no bytes at all, so after reading the output back, Name stays
            // null and hasName stays false.
            if (instance.Name != null)
            {
                stream.WriteByte(18);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Name));
            }

            if (instance.Img != null)
            {
                stream.WriteByte(26);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Img));
            }

            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Time);

            stream.WriteByte(40);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Slot);

            if (instance.Operate != null)
            {
                stream.WriteByte(50);
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Operate));
            }
            // IsNew and Dirty are written last with tags 56 and 64, matching field numbers 7 and
            // 8.
            stream.WriteByte(56);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);

            stream.WriteByte(64);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);

        }
        /// <summary>
        /// Returns the unprefixed bytes from Serialize. They can be read back with
        /// Deserialize(byte[]) but not with DeserializeLengthDelimited.
        /// </summary>
        public static byte[] SerializeToBytes(MsgPark instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
  }

  /// <summary>
  /// Message with eight fields: two uint values, four signed int values (Jisu, Jiasu, Zhuadili and
  /// Kongzhi) and the IsNew/Dirty pair. The four int fields travel as 64-bit varints.
  /// </summary>
  public class ExtendVal
  {
    public ExtendVal() {}
    private uint _cid;
    public uint Cid
    {
      get { return _cid; }
      set { _cid = value; }
    }

    private uint _modelid;
    public uint Modelid
    {
      get { return _modelid; }
      set { _modelid = value; }
    }

    /// <summary>
    /// Jisu is the first of the four signed fields. Negative values are allowed, and the encoding
    /// shown in Serialize below makes them take ten bytes on the wire.
    /// </summary>
    private int _jisu;
    public int Jisu
    {
      get { return _jisu; }
      set { _jisu = value; }
    }

    private int _jiasu;
    public int Jiasu
    {
      get { return _jiasu; }
      set { _jiasu = value; }
    }

    private int _zhuadili;
    public int Zhuadili
    {
      get { return _zhuadili; }
      set { _zhuadili = value; }
    }

    private int _kongzhi;
    public int Kongzhi
    {
      get { return _kongzhi; }
      set { _kongzhi = value; }
    }

    private bool _is_new;
    public bool IsNew
    {
      get { return _is_new; }
      set { _is_new = value; }
    }

    private bool _dirty;
    public bool Dirty
    {
      get { return _dirty; }
      set { _dirty = value; }
    }

        /// <summary>
        /// As in the other types, these flags are only ever set to true by the readers.
        /// </summary>
        public bool hasCid;
        public bool hasModelid;
        public bool hasJisu;
        public bool hasJiasu;
        public bool hasZhuadili;
        public bool hasKongzhi;
        public bool hasIsNew;
        public bool hasDirty;
        /// <summary>
        /// Tags follow (field number &lt;&lt; 3) | 0 for every field, because all eight are
        /// varints: 8, 16, 24, 32, 40, 48, 56 and 64.
        /// </summary>
        public const int CidFieldID = 1;
        public const int ModelidFieldID = 2;
        public const int JisuFieldID = 3;
        public const int JiasuFieldID = 4;
        public const int ZhuadiliFieldID = 5;
        public const int KongzhiFieldID = 6;
        public const int IsNewFieldID = 7;
        public const int DirtyFieldID = 8;
        public static ExtendVal Deserialize(global::System.IO.Stream stream)
        {
            ExtendVal instance = new ExtendVal();
            Deserialize(stream, instance);
            return instance;
        }

        public static ExtendVal DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            ExtendVal instance = new ExtendVal();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ExtendVal Deserialize(byte[] buffer)
        {
            ExtendVal instance = new ExtendVal();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
            return instance;
        }

        public static ExtendVal Deserialize(byte[] buffer, ExtendVal instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reads the same way as the other types. The only difference is how the four signed fields
        /// are read, which is shown at tag 24.
        /// </summary>
        public static ExtendVal Deserialize(global::System.IO.Stream stream, ExtendVal instance)
        {
            while (true)
            {
                int id = stream.ReadByte();
                if (id == -1)
                    break;
                switch (id)
                {
                        case 8:
                                instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasCid = true;
                                continue;
                        case 16:
                                instance.Modelid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasModelid = true;
                                continue;
                        case 24:
                                // The value is read as a 64-bit varint and cast to int, which
                                // keeps the low 32 bits in the default unchecked context. For
                                // example, a written -1 comes back as 0xFFFFFFFFFFFFFFFF, whose
                                // low 32 bits give -1 again.
                                instance.Jisu = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                instance.hasJisu = true;
                                continue;
                        case 32:
                                instance.Jiasu = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                instance.hasJiasu = true;
                                continue;
                        case 40:
                                instance.Zhuadili = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                instance.hasZhuadili = true;
                                continue;
                        case 48:
                                instance.Kongzhi = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                instance.hasKongzhi = true;
                                continue;
                        case 56:
                                instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasIsNew = true;
                                continue;
                        case 64:
                                instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasDirty = true;
                                continue;
                }

                // Unmatched bytes are decoded as full keys and skipped, exactly as in the other
                // two readers.
                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)id, stream);
                uint field = key.Field;
                if (field == 0){
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);

            }
            return instance;
        }
        /// <summary>
        /// Length-prefixed variant. It needs a stream with a working Position, and it stops at the
        /// computed end offset.
        /// </summary>
        public static ExtendVal DeserializeLengthDelimited(global::System.IO.Stream stream, ExtendVal instance)
        {
            long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            length += stream.Position;
            while (stream.Position < length) {
                int id = stream.ReadByte();
                // An end of stream reached inside the declared length is reported as
                // EndOfStreamException rather than treated as a normal finish.
                if (id == -1)
                    throw new global::System.IO.EndOfStreamException();
                switch (id)
                {
                        case 8:
                                instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasCid = true;
                                continue;
                        case 16:
                                instance.Modelid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                                instance.hasModelid = true;
                                continue;
                        case 24:
                                instance.Jisu = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                instance.hasJisu = true;
                                continue;
                        case 32:
                                instance.Jiasu = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                instance.hasJiasu = true;
                                continue;
                        case 40:
                                instance.Zhuadili = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                instance.hasZhuadili = true;
                                continue;
                        case 48:
                                instance.Kongzhi = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                                instance.hasKongzhi = true;
                                continue;
                        case 56:
                                instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasIsNew = true;
                                continue;
                        case 64:
                                instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                                instance.hasDirty = true;
                                continue;
                }

                SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)id, stream);
                uint field = key.Field;
                if (field == 0){
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);

            }
            // Rejects input whose final field ran past the length given by the prefix.
            if (stream.Position != length)
                throw new global::System.InvalidOperationException("Read past max limit");
            return instance;
        }
        /// <summary>
        /// Writes every field unconditionally: there are no strings here, so there are no null
        /// checks.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, ExtendVal instance)
        {
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);

            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Modelid);

            // The int is widened to ulong with its sign extended, so a negative value becomes a
            // large 64-bit number. For example, Jisu -1 is written as 0xFFFFFFFFFFFFFFFF, a
            // 10-byte varint, and the reader's (int) cast turns it back into -1.
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Jisu);

            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Jiasu);

            stream.WriteByte(40);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Zhuadili);

            stream.WriteByte(48);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Kongzhi);

            stream.WriteByte(56);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);

            // Dirty goes last with tag 64, the same tag and field number it has in MsgPark.
            stream.WriteByte(64);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);

        }
        /// <summary>
        /// Collects the unprefixed Serialize output into a new byte array.
        /// </summary>
        public static byte[] SerializeToBytes(ExtendVal instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
  }

}
