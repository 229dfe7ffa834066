/*
 * Defines seven message types that read and write themselves in the protocol buffer wire format
 * through the SilentOrbit ProtocolParser helpers. Each type follows one pattern. The stream and
 * buffer overloads of Deserialize all lead to a loop that matches known one-byte keys, stores the
 * value, sets the matching has flag, and passes any other key to ReadKey and SkipKey.
 * DeserializeLengthDelimited runs the same loop but first reads a varint length and stops at
 * exactly that many bytes. Serialize writes each field as a key byte followed by its value, and
 * SerializeToBytes runs it over a MemoryStream and copies out the result. SkillsData is the only
 * type that nests another message, reading and writing each MsgSkill in length-prefixed form.
 */
namespace Msg {
  /// <summary>
  /// Holds a repeated field 1 of nested MsgSkill messages. The list stays null on a fresh instance
  /// until a deserializer creates it.
  /// </summary>
  public class SkillsData {
    /// <summary>
    /// Field number 1, which the key byte 10 used below encodes together with wire type 2.
    /// </summary>
    public const int SkillFieldID = 1;
    public System.Collections.Generic.List<MsgSkill> Skill { get; set; }

    /// <summary>
    /// Only the deserializers set this, once at least one element has been read. Serialize ignores
    /// it and goes by the list alone.
    /// </summary>
    public bool hasSkill = false;

    public SkillsData() {
    }

    /// <summary>
    /// Reads until the stream reports end of input, so everything left in the stream must belong to
    /// this one message.
    /// </summary>
    public static SkillsData Deserialize(System.IO.Stream stream) {
      SkillsData instance = new SkillsData();
      Deserialize(stream, instance);
      return instance;
    }
    /// <summary>
    /// Reads a varint length prefix first and stops after exactly that many bytes. The stream is
    /// left at whatever follows, so several messages can sit back to back in one stream.
    /// </summary>
    public static SkillsData DeserializeLengthDelimited(System.IO.Stream stream) {
      SkillsData instance = new SkillsData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    /// <summary>
    /// Wraps the whole array in a MemoryStream, so the entire buffer is parsed as one message with
    /// no length prefix.
    /// </summary>
    public static SkillsData Deserialize(byte[] buffer) {
      SkillsData instance = new SkillsData();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

      /// <summary>
      /// Fills a caller-supplied instance. Elements are appended to any Skill list already present,
      /// so reusing an instance adds to its skills rather than replacing them.
      /// </summary>
      public static SkillsData Deserialize(byte[] buffer, SkillsData instance)
      {
	using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
	    Deserialize(ms, instance);
	return instance;
      }
    public static SkillsData Deserialize(System.IO.Stream stream, SkillsData instance) {
      // The list is created here and not in the constructor. An existing list is kept and appended
      // to, never cleared.
      if (instance.Skill == null)
        instance.Skill = new System.Collections.Generic.List<MsgSkill>();
      while (true) {
        // ReadByte returns -1 only at end of stream, which is the normal way out of this unbounded
        // form.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        switch (keyByte) {
          // 10 is the single-byte key for field 1 with wire type 2 (length-delimited), since 1 <<
          // 3 | 2 = 10. Matching the raw byte avoids a full key decode for the expected field.
          case 10:
            // Each element carries its own length prefix, so the nested reader consumes only its
            // own bytes and returns with the stream at the next key.
            instance.Skill.Add(MsgSkill.DeserializeLengthDelimited(stream));
            instance.hasSkill = true;
            continue;
        }

        // Any other byte is decoded as a full key, which may pull further bytes for larger field
        // numbers. Field 1 arriving with an unexpected wire type also lands here and is skipped.
        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          case 0:
            // Field number 0 cannot occur in a well-formed key, so seeing it means the reader is
            // misaligned or the data is corrupt. Throwing stops the loop from skipping over
            // garbage.
            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        // Unknown fields are passed over according to their wire type, so data carrying extra
        // fields still parses into the known ones.
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

      /// <summary>
      /// Used both for top-level framed messages and by parent messages reading a nested one. Like
      /// the unbounded form, it appends to an existing Skill list.
      /// </summary>
      public static SkillsData DeserializeLengthDelimited(System.IO.Stream stream, SkillsData instance)
      {
	if (instance.Skill == null)
	  instance.Skill = new System.Collections.Generic.List<MsgSkill>();

	// The prefix counts the bytes after itself, and adding the current position turns it into an
	// absolute end. For example, a prefix of 6 that leaves Position at 20 gives an endPosition of
	// 26. This relies on the stream supporting Position.
	long endPosition = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	endPosition += stream.Position;
	while (true) {
	  // Landing exactly on the end finishes the message. Being past it means a field ran beyond
	  // the declared length, and that is reported rather than quietly consuming bytes of the next
	  // message.
	  if (stream.Position >= endPosition) {
	    if (stream.Position == endPosition)
	      break;
	    else
	    throw new System.InvalidOperationException("Read past max limit");
    }
	  // Inside a bounded message, end of stream before endPosition means truncated input, so it
	  // throws instead of returning a partly filled object.
	  int keyByte = stream.ReadByte();
	  if (keyByte == -1)
	      throw new System.IO.EndOfStreamException();

	  switch (keyByte) {
	  case 10:
	    instance.Skill.Add(MsgSkill.DeserializeLengthDelimited(stream));
	    instance.hasSkill = true;
	    continue;
	  }

	  SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
	  switch (key.Field) {
	  case 0:
	    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
	  }
	  SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
	}
	return instance;
      }

    public static void Serialize(System.IO.Stream stream, SkillsData instance) {
      // A null list and an empty list both write nothing at all. Either one reads back as an empty
      // list with hasSkill false.
      if (instance.Skill != null) {
        foreach (MsgSkill element in instance.Skill) {
          // Key byte 10 again: field 1, length-delimited, written once per element.
          stream.WriteByte(10);
          // Each element is first written to a scratch stream, because its length prefix must come
          // before its bytes and the length is not known until it has been serialized.
          using (var ms = new System.IO.MemoryStream()) {
            MsgSkill.Serialize(ms, element);
            uint Size = (uint)ms.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Size);
            // GetBuffer returns the internal array, which can be longer than the data written. The
            // count limits the copy to the Size bytes that were actually produced.
            stream.Write(ms.GetBuffer(), 0, (int)Size);
          }
        }
      }
    }

    /// <summary>
    /// ToArray copies only the written bytes, so the result is the bare message with no outer
    /// length prefix. Read it back with Deserialize(byte[]), not with the length-delimited reader.
    /// </summary>
    public static byte[] SerializeToBytes(SkillsData instance) {
      using (var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
  }

  /// <summary>
  /// Carries a single varint at field 1. Its methods follow the SkillsData pattern with a scalar in
  /// place of the nested list.
  /// </summary>
  public class EnterMap {
    public const int MapidFieldID = 1;
    public uint Mapid { get; set; }

    /// <summary>
    /// Set by the deserializers when field 1 is read. Serialize does not consult it.
    /// </summary>
    public bool hasMapid = false;

    public EnterMap() {
    }

    public static EnterMap Deserialize(System.IO.Stream stream) {
      EnterMap instance = new EnterMap();
      Deserialize(stream, instance);
      return instance;
    }
    public static EnterMap DeserializeLengthDelimited(System.IO.Stream stream) {
      EnterMap instance = new EnterMap();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static EnterMap Deserialize(byte[] buffer) {
      EnterMap instance = new EnterMap();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

      public static EnterMap Deserialize(byte[] buffer, EnterMap instance)
      {
	using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
	    Deserialize(ms, instance);
	return instance;
      }
    public static EnterMap Deserialize(System.IO.Stream stream, EnterMap instance) {
      // No field is reset before the loop, so values already on a reused instance stay unless the
      // input overwrites them.
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        switch (keyByte) {
          // 8 is field 1 with wire type 0 (varint), since 1 << 3 | 0 = 8.
          case 8:
            // If field 1 appears more than once, the last value read wins.
            instance.Mapid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasMapid = true;
            continue;
        }

        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          case 0:
            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

      public static EnterMap DeserializeLengthDelimited(System.IO.Stream stream, EnterMap instance)
      {
	// Same bound as in SkillsData: the end is the prefix value plus the position just after the
	// prefix.
	long endPosition = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	endPosition += stream.Position;
	while (true) {
	  if (stream.Position >= endPosition) {
	    if (stream.Position == endPosition)
	      break;
	    else
	    throw new System.InvalidOperationException("Read past max limit");
    }
	  int keyByte = stream.ReadByte();
	  // Running out of stream before the declared end is treated as truncation.
	  if (keyByte == -1)
	      throw new System.IO.EndOfStreamException();

	  switch (keyByte) {
	  case 8:
	    instance.Mapid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasMapid = true;
	    continue;
	  }

	  SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
	  switch (key.Field) {
	  case 0:
	    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
	  }
	  SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
	}
	return instance;
      }

    public static void Serialize(System.IO.Stream stream, EnterMap instance) {
      // Field 1 is written every time, even when Mapid is 0. A zero value costs two bytes (key 8,
      // then varint 0) and reads back with hasMapid true.
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Mapid);
    }

    /// <summary>
    /// Returns the bare encoding, for example the two bytes 8, 1 for a Mapid of 1.
    /// </summary>
    public static byte[] SerializeToBytes(EnterMap instance) {
      using (var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
  }

  /// <summary>
  /// Two varint fields, 1 and 2. They may arrive in either order because each key byte is matched
  /// on its own.
  /// </summary>
  public class ModifyOil {
    public const int CmdFieldID = 1;
    public uint Cmd { get; set; }

    /// <summary>
    /// Like the other has flags, this records only whether the field was seen while reading.
    /// </summary>
    public bool hasCmd = false;
    public const int ValueFieldID = 2;
    public uint Value { get; set; }

    public bool hasValue = false;

    public ModifyOil() {
    }

    public static ModifyOil Deserialize(System.IO.Stream stream) {
      ModifyOil instance = new ModifyOil();
      Deserialize(stream, instance);
      return instance;
    }
    public static ModifyOil DeserializeLengthDelimited(System.IO.Stream stream) {
      ModifyOil instance = new ModifyOil();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static ModifyOil Deserialize(byte[] buffer) {
      ModifyOil instance = new ModifyOil();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

      public static ModifyOil Deserialize(byte[] buffer, ModifyOil instance)
      {
	using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
	    Deserialize(ms, instance);
	return instance;
      }
    public static ModifyOil Deserialize(System.IO.Stream stream, ModifyOil instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        // Each case reads just its own varint and continues, so only unmatched bytes go through
        // the general key path.
        switch (keyByte) {
          case 8:
            instance.Cmd = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCmd = true;
            continue;
          // 16 is field 2 with wire type 0, since 2 << 3 | 0 = 16.
          case 16:
            instance.Value = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasValue = true;
            continue;
        }

        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          case 0:
            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

      public static ModifyOil DeserializeLengthDelimited(System.IO.Stream stream, ModifyOil instance)
      {
	// The bounded form shares the same case list, so the two readers must be changed together when
	// fields are added.
	long endPosition = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	endPosition += stream.Position;
	while (true) {
	  if (stream.Position >= endPosition) {
	    if (stream.Position == endPosition)
	      break;
	    else
	    throw new System.InvalidOperationException("Read past max limit");
    }
	  int keyByte = stream.ReadByte();
	  if (keyByte == -1)
	      throw new System.IO.EndOfStreamException();

	  switch (keyByte) {
	  case 8:
	    instance.Cmd = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasCmd = true;
	    continue;
	  case 16:
	    instance.Value = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasValue = true;
	    continue;
	  }

	  SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
	  switch (key.Field) {
	  case 0:
	    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
	  }
	  SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
	}
	return instance;
      }

    /// <summary>
    /// Writes both fields in field-number order whether or not they were set, so after a round trip
    /// both has flags are always true.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, ModifyOil instance) {
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cmd);
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Value);
    }

    public static byte[] SerializeToBytes(ModifyOil instance) {
      using (var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
  }

  /// <summary>
  /// Two varint fields, 1 and 2, with the same wire layout as ModifyOil, so the bytes of one parse
  /// as the other.
  /// </summary>
  public class MsgBuyCar {
    public const int CaridFieldID = 1;
    public uint Carid { get; set; }

    public bool hasCarid = false;
    public const int MoneyFieldID = 2;
    public uint Money { get; set; }

    public bool hasMoney = false;

    public MsgBuyCar() {
    }

    public static MsgBuyCar Deserialize(System.IO.Stream stream) {
      MsgBuyCar instance = new MsgBuyCar();
      Deserialize(stream, instance);
      return instance;
    }
    public static MsgBuyCar DeserializeLengthDelimited(System.IO.Stream stream) {
      MsgBuyCar instance = new MsgBuyCar();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static MsgBuyCar Deserialize(byte[] buffer) {
      MsgBuyCar instance = new MsgBuyCar();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

      public static MsgBuyCar Deserialize(byte[] buffer, MsgBuyCar instance)
      {
	using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
	    Deserialize(ms, instance);
	return instance;
      }
    public static MsgBuyCar Deserialize(System.IO.Stream stream, MsgBuyCar instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        switch (keyByte) {
          // Key 8: field 1, varint.
          case 8:
            instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCarid = true;
            continue;
          // Key 16: field 2, varint.
          case 16:
            instance.Money = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasMoney = true;
            continue;
        }

        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          case 0:
            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

      public static MsgBuyCar DeserializeLengthDelimited(System.IO.Stream stream, MsgBuyCar instance)
      {
	// Bounded read. The uint prefix is widened to long before the position is added, so the sum
	// cannot wrap.
	long endPosition = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	endPosition += stream.Position;
	while (true) {
	  if (stream.Position >= endPosition) {
	    if (stream.Position == endPosition)
	      break;
	    else
	    throw new System.InvalidOperationException("Read past max limit");
    }
	  int keyByte = stream.ReadByte();
	  // Truncated input inside the declared length throws rather than returning partial fields.
	  if (keyByte == -1)
	      throw new System.IO.EndOfStreamException();

	  switch (keyByte) {
	  case 8:
	    instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasCarid = true;
	    continue;
	  case 16:
	    instance.Money = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasMoney = true;
	    continue;
	  }

	  SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
	  switch (key.Field) {
	  case 0:
	    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
	  }
	  SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
	}
	return instance;
      }

    /// <summary>
    /// Both fields are always written, zero or not. For example, Carid 1 and Money 0 encode as 8,
    /// 1, 16, 0.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, MsgBuyCar instance) {
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Carid);
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Money);
    }

    public static byte[] SerializeToBytes(MsgBuyCar instance) {
      using (var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
  }

  /// <summary>
  /// Five fields: varints at 1, 2, 3 and 5, and a string at field 4.
  /// </summary>
  public class MsgCarRemake {
    public const int CaridFieldID = 1;
    public uint Carid { get; set; }

    public bool hasCarid = false;
    public const int PartFieldID = 2;
    public uint Part { get; set; }

    public bool hasPart = false;
    public const int CmdFieldID = 3;
    public uint Cmd { get; set; }

    public bool hasCmd = false;
    public const int ValueFieldID = 4;
    /// <summary>
    /// May be null. Serialize omits the field when it is, and the deserializers leave it null
    /// unless key 34 arrives.
    /// </summary>
    public string Value { get; set; }

    public bool hasValue = false;
    public const int MoneyFieldID = 5;
    public uint Money { get; set; }

    public bool hasMoney = false;

    public MsgCarRemake() {
    }

    public static MsgCarRemake Deserialize(System.IO.Stream stream) {
      MsgCarRemake instance = new MsgCarRemake();
      Deserialize(stream, instance);
      return instance;
    }
    public static MsgCarRemake DeserializeLengthDelimited(System.IO.Stream stream) {
      MsgCarRemake instance = new MsgCarRemake();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static MsgCarRemake Deserialize(byte[] buffer) {
      MsgCarRemake instance = new MsgCarRemake();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

      public static MsgCarRemake Deserialize(byte[] buffer, MsgCarRemake instance)
      {
	using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
	    Deserialize(ms, instance);
	return instance;
      }
    public static MsgCarRemake Deserialize(System.IO.Stream stream, MsgCarRemake instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        // Keys are matched in any order. A repeated field keeps its last value.
        switch (keyByte) {
          case 8:
            instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCarid = true;
            continue;
          case 16:
            instance.Part = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasPart = true;
            continue;
          // 24 is field 3 with wire type 0, since 3 << 3 | 0 = 24.
          case 24:
            instance.Cmd = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasCmd = true;
            continue;
          // 34 is field 4 with wire type 2, since 4 << 3 | 2 = 34. ReadString consumes a length
          // prefix and that many bytes, matching what Serialize writes.
          case 34:
            instance.Value = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasValue = true;
            continue;
          // 40 is field 5 with wire type 0, since 5 << 3 | 0 = 40.
          case 40:
            instance.Money = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasMoney = true;
            continue;
        }

        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          case 0:
            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

      public static MsgCarRemake DeserializeLengthDelimited(System.IO.Stream stream, MsgCarRemake instance)
      {
	// Same framing rule as the other length-delimited readers: the stream must end exactly at
	// prefix plus starting position.
	long endPosition = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	endPosition += stream.Position;
	while (true) {
	  if (stream.Position >= endPosition) {
	    if (stream.Position == endPosition)
	      break;
	    else
	    throw new System.InvalidOperationException("Read past max limit");
    }
	  int keyByte = stream.ReadByte();
	  if (keyByte == -1)
	      throw new System.IO.EndOfStreamException();

	  switch (keyByte) {
	  case 8:
	    instance.Carid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasCarid = true;
	    continue;
	  case 16:
	    instance.Part = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasPart = true;
	    continue;
	  case 24:
	    instance.Cmd = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasCmd = true;
	    continue;
	  // The string case in this copy must keep the same key, 34, as the unbounded reader.
	  case 34:
	    instance.Value = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
	    instance.hasValue = true;
	    continue;
	  case 40:
	    instance.Money = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasMoney = true;
	    continue;
	  }

	  SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
	  switch (key.Field) {
	  case 0:
	    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
	  }
	  SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
	}
	return instance;
      }

    /// <summary>
    /// Fields are written in number order from 1 to 5. The string is skipped when it is null.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, MsgCarRemake instance) {
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Carid);
      stream.WriteByte(16);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Part);
      stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cmd);
      // A null Value is left out entirely and reads back as null with hasValue false. An empty
      // string is written as the key plus a zero length and reads back with hasValue true.
      if (instance.Value != null) {
        stream.WriteByte(34);
        // WriteBytes adds a prefix holding the UTF-8 byte count, not the character count. For
        // example, the one-character string "é" gets a prefix of 2.
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Value));
      }
      stream.WriteByte(40);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Money);
    }

    /// <summary>
    /// The output includes the string only when Value is non-null, so its length varies with that
    /// choice.
    /// </summary>
    public static byte[] SerializeToBytes(MsgCarRemake instance) {
      using (var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
  }

  /// <summary>
  /// A varint at field 1, a string at field 2 and a varint at field 3.
  /// </summary>
  public class MsgTip {
    public const int TipFieldID = 1;
    public uint Tip { get; set; }

    public bool hasTip = false;
    public const int ValueFieldID = 2;
    /// <summary>
    /// Null until key 18 is read. A null value is not written by Serialize.
    /// </summary>
    public string Value { get; set; }

    public bool hasValue = false;
    public const int TypeFieldID = 3;
    public uint Type { get; set; }

    public bool hasType = false;

    public MsgTip() {
    }

    public static MsgTip Deserialize(System.IO.Stream stream) {
      MsgTip instance = new MsgTip();
      Deserialize(stream, instance);
      return instance;
    }
    public static MsgTip DeserializeLengthDelimited(System.IO.Stream stream) {
      MsgTip instance = new MsgTip();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static MsgTip Deserialize(byte[] buffer) {
      MsgTip instance = new MsgTip();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

      public static MsgTip Deserialize(byte[] buffer, MsgTip instance)
      {
	using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
	    Deserialize(ms, instance);
	return instance;
      }
    public static MsgTip Deserialize(System.IO.Stream stream, MsgTip instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        switch (keyByte) {
          case 8:
            instance.Tip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasTip = true;
            continue;
          // 18 is field 2 with wire type 2, since 2 << 3 | 2 = 18. Its value is a length-prefixed
          // string.
          case 18:
            instance.Value = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
            instance.hasValue = true;
            continue;
          // Key 24: field 3, varint.
          case 24:
            instance.Type = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasType = true;
            continue;
        }

        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          case 0:
            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

      public static MsgTip DeserializeLengthDelimited(System.IO.Stream stream, MsgTip instance)
      {
	// Bounded read with the same end check and truncation rules as the other types.
	long endPosition = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	endPosition += stream.Position;
	while (true) {
	  if (stream.Position >= endPosition) {
	    if (stream.Position == endPosition)
	      break;
	    else
	    throw new System.InvalidOperationException("Read past max limit");
    }
	  int keyByte = stream.ReadByte();
	  if (keyByte == -1)
	      throw new System.IO.EndOfStreamException();

	  switch (keyByte) {
	  case 8:
	    instance.Tip = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasTip = true;
	    continue;
	  case 18:
	    instance.Value = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
	    instance.hasValue = true;
	    continue;
	  case 24:
	    instance.Type = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasType = true;
	    continue;
	  }

	  SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
	  switch (key.Field) {
	  case 0:
	    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
	  }
	  SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
	}
	return instance;
      }

    /// <summary>
    /// Field 2 sits between the two varints, so with a null Value the output jumps from field 1
    /// straight to field 3.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, MsgTip instance) {
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Tip);
      // Null strings are left out, so a round trip keeps hasValue false and Value null.
      if (instance.Value != null) {
        stream.WriteByte(18);
        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Value));
      }
      stream.WriteByte(24);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Type);
    }

    public static byte[] SerializeToBytes(MsgTip instance) {
      using (var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
  }

  /// <summary>
  /// A single varint at field 1, the same layout as EnterMap, so the bytes of one parse as the
  /// other.
  /// </summary>
  public class Tip {
    public const int IdFieldID = 1;
    public uint Id { get; set; }

    public bool hasId = false;

    public Tip() {
    }

    public static Tip Deserialize(System.IO.Stream stream) {
      Tip instance = new Tip();
      Deserialize(stream, instance);
      return instance;
    }
    public static Tip DeserializeLengthDelimited(System.IO.Stream stream) {
      Tip instance = new Tip();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }
    public static Tip Deserialize(byte[] buffer) {
      Tip instance = new Tip();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
        Deserialize(ms, instance);
      return instance;
    }

      public static Tip Deserialize(byte[] buffer, Tip instance)
      {
	using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
	    Deserialize(ms, instance);
	return instance;
      }
    /// <summary>
    /// An empty stream returns the instance untouched, with hasId false.
    /// </summary>
    public static Tip Deserialize(System.IO.Stream stream, Tip instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        switch (keyByte) {
          case 8:
            instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            instance.hasId = true;
            continue;
        }

        SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
        switch (key.Field) {
          case 0:
            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

      public static Tip DeserializeLengthDelimited(System.IO.Stream stream, Tip instance)
      {
	long endPosition = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	endPosition += stream.Position;
	while (true) {
	  if (stream.Position >= endPosition) {
	    // Stopping exactly at the end keeps any bytes that follow in the stream for the caller.
	    if (stream.Position == endPosition)
	      break;
	    else
	    throw new System.InvalidOperationException("Read past max limit");
    }
	  int keyByte = stream.ReadByte();
	  // End of stream before the declared length throws EndOfStreamException.
	  if (keyByte == -1)
	      throw new System.IO.EndOfStreamException();

	  switch (keyByte) {
	  case 8:
	    instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
	    instance.hasId = true;
	    continue;
	  }

	  SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
	  switch (key.Field) {
	  case 0:
	    throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
	  }
	  SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
	}
	return instance;
      }

    public static void Serialize(System.IO.Stream stream, Tip instance) {
      // Always written, so an Id of 0 encodes as the two bytes 8, 0.
      stream.WriteByte(8);
      SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Id);
    }

    /// <summary>
    /// Produces the unframed bytes. Framed reading through DeserializeLengthDelimited needs a
    /// length prefix that this method does not write.
    /// </summary>
    public static byte[] SerializeToBytes(Tip instance) {
      using (var ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }
  }

}
