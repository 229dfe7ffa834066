/*
 * Holds one record of uint, bool and string values and converts it to and from the protocol
 * buffers wire format with the SilentOrbit ProtocolParser helpers. The stream-based Deserialize
 * overloads match single-byte keys for field numbers 1 to 15 inline. They hand every other key to
 * ReadExtendedField, which decodes fields 16 to 36 or skips what it does not recognise. Each field
 * read sets its matching has flag, and nothing clears those flags. Serialize writes fields in
 * ascending field-number order with hard-coded key bytes and no length prefix, so its output pairs
 * with Deserialize rather than DeserializeLengthDelimited.
 */
namespace Msg{
  using SilentOrbit.ProtocolBuffers;

  public class PlayerData
  {
    /// <summary>
    /// Field numbers as used on the wire. The key bytes in the readers and writer are these numbers
    /// shifted left by three with the wire type in the low three bits, e.g. 1 &lt;&lt; 3 | 0 = 8
    /// for Cid. The code below hard-codes those results instead of reading these constants.
    /// </summary>
    public const int CidFieldID = 1;
    public const int AidFieldID = 2;
    public const int LvFieldID = 3;
    public const int ExpFieldID = 4;
    public const int CurcarFieldID = 5;
    public const int OilFieldID = 6;
    public const int OilCdFieldID = 7;
    public const int NitrogenFieldID = 8;
    public const int GoldFieldID = 9;
    public const int SilverFieldID = 10;
    /// <summary>
    /// String fields use wire type 2, so field 11 becomes 11 &lt;&lt; 3 | 2 = 90 and field 13
    /// becomes 13 &lt;&lt; 3 | 2 = 106 in the key-byte switches.
    /// </summary>
    public const int FigureurlFieldID = 11;
    public const int CarnumRefreshTimeFieldID = 12;
    public const int NicknameFieldID = 13;
    public const int EventRewardFieldID = 14;
    public const int RaceMapFieldID = 15;
    /// <summary>
    /// From field 16 upward the shifted key no longer fits in seven bits, so these fields take a
    /// two-byte varint key and are decoded through ReadExtendedField rather than the single-byte
    /// switch.
    /// </summary>
    public const int DailyTimeFieldID = 16;
    public const int LeaveTimeFieldID = 17;
    public const int UpgradeCdFieldID = 18;
    public const int GmLvFieldID = 19;
    public const int GiftBagFieldID = 20;
    public const int AchivementPointFieldID = 21;
    public const int RegTimeFieldID = 22;
    public const int LastLoginFieldID = 23;
    public const int IsGuideFieldID = 24;
    public const int OnlineFlagFieldID = 25;
    public const int VipFieldID = 26;
    public const int GenderFieldID = 27;
    public const int DirtyFieldID = 28;
    public const int GuideStateFieldID = 29;
    public const int RechargeGoldFieldID = 30;
    public const int CarNumFieldID = 31;
    public const int LastMsgIdFieldID = 32;
    public const int IsUpFieldID = 33;
    public const int GiftStatusFieldID = 34;
    public const int UnlockTimeFieldID = 35;
    public const int LastLoginIpFieldID = 36;

    /// <summary>
    /// Set to true by the readers when the matching field is decoded. The property setters and
    /// Serialize never touch them, and no code here resets them to false, so reading into a reused
    /// instance leaves flags from earlier reads in place.
    /// </summary>
    public bool hasCid;
    public bool hasAid;
    public bool hasLv;
    public bool hasExp;
    public bool hasCurcar;
    public bool hasOil;
    public bool hasOilCd;
    public bool hasNitrogen;
    public bool hasGold;
    public bool hasSilver;
    public bool hasFigureurl;
    public bool hasCarnumRefreshTime;
    public bool hasNickname;
    public bool hasEventReward;
    public bool hasRaceMap;
    public bool hasDailyTime;
    public bool hasLeaveTime;
    public bool hasUpgradeCd;
    public bool hasGmLv;
    public bool hasGiftBag;
    public bool hasAchivementPoint;
    public bool hasRegTime;
    public bool hasLastLogin;
    public bool hasIsGuide;
    public bool hasOnlineFlag;
    public bool hasVip;
    public bool hasGender;
    public bool hasDirty;
    public bool hasGuideState;
    public bool hasRechargeGold;
    public bool hasCarNum;
    public bool hasLastMsgId;
    public bool hasIsUp;
    public bool hasGiftStatus;
    public bool hasUnlockTime;
    public bool hasLastLoginIp;

    /// <summary>
    /// Reads one message from the current position until the stream reports end, so the stream must
    /// hold nothing after this message.
    /// </summary>
    public static PlayerData Deserialize(global::System.IO.Stream stream)
    {
      PlayerData instance = new PlayerData();
      Deserialize(stream, instance);
      return instance;
    }

    /// <summary>
    /// Reads a varint length prefix and then exactly that many bytes into a fresh instance. The
    /// stream must support Position.
    /// </summary>
    public static PlayerData DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
      PlayerData instance = new PlayerData();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    /// <summary>
    /// Decodes a whole buffer as one unprefixed message, such as the output of SerializeToBytes.
    /// </summary>
    public static PlayerData Deserialize(byte[] buffer)
    {
      PlayerData instance = new PlayerData();
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
      {
        Deserialize((global::System.IO.Stream)ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// Merges the buffer into an existing instance and returns that same instance. Fields present
    /// in the buffer overwrite, while absent fields keep their current values and has flags.
    /// </summary>
    public static PlayerData Deserialize(byte[] buffer, PlayerData instance)
    {
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
      {
        Deserialize((global::System.IO.Stream)ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// Merge-reads fields until end of stream. A later occurrence of the same field overwrites the
    /// earlier value.
    /// </summary>
    public static PlayerData Deserialize(global::System.IO.Stream stream, PlayerData instance)
    {
      while (true)
      {
        // ReadByte yields -1 only at end of stream, which is the normal exit when it falls between
        // fields.
        int keyByte = stream.ReadByte();
        if (keyByte == -1)
          break;

        // Fast path: a key byte below 128 is a complete varint key, so fields 1 to 15 with their
        // expected wire type are matched directly. For example, 90 is 11 << 3 | 2, a
        // length-delimited Figureurl.
        switch (keyByte)
        {
          case 8: instance.Cid = ProtocolParser.ReadUInt32(stream); instance.hasCid = true; continue;
          case 16: instance.Aid = ProtocolParser.ReadUInt32(stream); instance.hasAid = true; continue;
          case 24: instance.Lv = ProtocolParser.ReadUInt32(stream); instance.hasLv = true; continue;
          case 32: instance.Exp = ProtocolParser.ReadUInt32(stream); instance.hasExp = true; continue;
          case 40: instance.Curcar = ProtocolParser.ReadUInt32(stream); instance.hasCurcar = true; continue;
          case 48: instance.Oil = ProtocolParser.ReadUInt32(stream); instance.hasOil = true; continue;
          case 56: instance.OilCd = ProtocolParser.ReadUInt32(stream); instance.hasOilCd = true; continue;
          case 64: instance.Nitrogen = ProtocolParser.ReadUInt32(stream); instance.hasNitrogen = true; continue;
          case 72: instance.Gold = ProtocolParser.ReadUInt32(stream); instance.hasGold = true; continue;
          case 80: instance.Silver = ProtocolParser.ReadUInt32(stream); instance.hasSilver = true; continue;
          case 90: instance.Figureurl = ProtocolParser.ReadString(stream); instance.hasFigureurl = true; continue;
          case 96: instance.CarnumRefreshTime = ProtocolParser.ReadUInt32(stream); instance.hasCarnumRefreshTime = true; continue;
          case 106: instance.Nickname = ProtocolParser.ReadString(stream); instance.hasNickname = true; continue;
          case 112: instance.EventReward = ProtocolParser.ReadUInt32(stream); instance.hasEventReward = true; continue;
          case 120: instance.RaceMap = ProtocolParser.ReadUInt32(stream); instance.hasRaceMap = true; continue;
        }

        // Any unmatched byte goes here to become a full Key that ReadExtendedField can dispatch or
        // skip. That includes a field 1 to 15 with an unexpected wire type, or the first byte of a
        // multi-byte key such as 128 for field 16.
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        ReadExtendedField(stream, instance, key);
      }
      return instance;
    }

    /// <summary>
    /// Uses the same field dispatch as Deserialize, but a length prefix bounds the read so it can
    /// stop inside a longer stream.
    /// </summary>
    public static PlayerData DeserializeLengthDelimited(global::System.IO.Stream stream, PlayerData instance)
    {
      // The prefix is a byte count measured from the position just after it. For example, prefix 5
      // read from position 0 leaves Position at 1, giving limit 6.
      long limit = ProtocolParser.ReadUInt32(stream);
      limit += stream.Position;
      while (true)
      {
        // Landing exactly on the limit ends the message. Overshooting means the last value crossed
        // the boundary, and that is reported rather than accepted.
        if (stream.Position >= limit)
        {
          if (stream.Position == limit)
            break;
          throw new global::System.InvalidOperationException("Read past max limit");
        }

        int keyByte = stream.ReadByte();
        // Here end of stream before the limit is an error, unlike the unbounded reader where it
        // ends the message.
        if (keyByte == -1)
          throw new global::System.IO.EndOfStreamException();

        switch (keyByte)
        {
          case 8: instance.Cid = ProtocolParser.ReadUInt32(stream); instance.hasCid = true; continue;
          case 16: instance.Aid = ProtocolParser.ReadUInt32(stream); instance.hasAid = true; continue;
          case 24: instance.Lv = ProtocolParser.ReadUInt32(stream); instance.hasLv = true; continue;
          case 32: instance.Exp = ProtocolParser.ReadUInt32(stream); instance.hasExp = true; continue;
          case 40: instance.Curcar = ProtocolParser.ReadUInt32(stream); instance.hasCurcar = true; continue;
          case 48: instance.Oil = ProtocolParser.ReadUInt32(stream); instance.hasOil = true; continue;
          case 56: instance.OilCd = ProtocolParser.ReadUInt32(stream); instance.hasOilCd = true; continue;
          case 64: instance.Nitrogen = ProtocolParser.ReadUInt32(stream); instance.hasNitrogen = true; continue;
          case 72: instance.Gold = ProtocolParser.ReadUInt32(stream); instance.hasGold = true; continue;
          case 80: instance.Silver = ProtocolParser.ReadUInt32(stream); instance.hasSilver = true; continue;
          case 90: instance.Figureurl = ProtocolParser.ReadString(stream); instance.hasFigureurl = true; continue;
          case 96: instance.CarnumRefreshTime = ProtocolParser.ReadUInt32(stream); instance.hasCarnumRefreshTime = true; continue;
          case 106: instance.Nickname = ProtocolParser.ReadString(stream); instance.hasNickname = true; continue;
          case 112: instance.EventReward = ProtocolParser.ReadUInt32(stream); instance.hasEventReward = true; continue;
          case 120: instance.RaceMap = ProtocolParser.ReadUInt32(stream); instance.hasRaceMap = true; continue;
        }

        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        ReadExtendedField(stream, instance, key);
      }
      return instance;
    }

    /// <summary>
    /// Handles keys not matched by the single-byte switch. It decodes fields 16 to 36 by number
    /// after a wire-type check and rejects field 0 as corrupt input. Everything else, including
    /// fields 1 to 15 with an unexpected wire type, is skipped.
    /// </summary>
    private static void ReadExtendedField(global::System.IO.Stream stream, PlayerData instance, Key key)
    {
      switch (key.Field)
      {
        // Field number 0 is never valid in the format, so a zero key means reading has gone out of
        // step with the data.
        case 0:
          throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        case 16:
          // Each known field is decoded, and its has flag set, only when the key's wire type is
          // the one this field is written with.
          if (key.WireType == Wire.Varint) { instance.DailyTime = ProtocolParser.ReadUInt32(stream); instance.hasDailyTime = true; }
          return;
        case 17:
          if (key.WireType == Wire.Varint) { instance.LeaveTime = ProtocolParser.ReadUInt32(stream); instance.hasLeaveTime = true; }
          return;
        case 18:
          if (key.WireType == Wire.Varint) { instance.UpgradeCd = ProtocolParser.ReadUInt32(stream); instance.hasUpgradeCd = true; }
          return;
        case 19:
          if (key.WireType == Wire.Varint) { instance.GmLv = ProtocolParser.ReadUInt32(stream); instance.hasGmLv = true; }
          return;
        case 20:
          if (key.WireType == Wire.Varint) { instance.GiftBag = ProtocolParser.ReadUInt32(stream); instance.hasGiftBag = true; }
          return;
        case 21:
          if (key.WireType == Wire.Varint) { instance.AchivementPoint = ProtocolParser.ReadUInt32(stream); instance.hasAchivementPoint = true; }
          return;
        case 22:
          if (key.WireType == Wire.Varint) { instance.RegTime = ProtocolParser.ReadUInt32(stream); instance.hasRegTime = true; }
          return;
        case 23:
          if (key.WireType == Wire.Varint) { instance.LastLogin = ProtocolParser.ReadUInt32(stream); instance.hasLastLogin = true; }
          return;
        case 24:
          // Booleans travel as varints and are decoded with ReadBool, as are OnlineFlag and Dirty
          // below.
          if (key.WireType == Wire.Varint) { instance.IsGuide = ProtocolParser.ReadBool(stream); instance.hasIsGuide = true; }
          return;
        case 25:
          if (key.WireType == Wire.Varint) { instance.OnlineFlag = ProtocolParser.ReadBool(stream); instance.hasOnlineFlag = true; }
          return;
        case 26:
          if (key.WireType == Wire.Varint) { instance.Vip = ProtocolParser.ReadUInt32(stream); instance.hasVip = true; }
          return;
        case 27:
          if (key.WireType == Wire.Varint) { instance.Gender = ProtocolParser.ReadUInt32(stream); instance.hasGender = true; }
          return;
        case 28:
          if (key.WireType == Wire.Varint) { instance.Dirty = ProtocolParser.ReadBool(stream); instance.hasDirty = true; }
          return;
        case 29:
          if (key.WireType == Wire.Varint) { instance.GuideState = ProtocolParser.ReadUInt32(stream); instance.hasGuideState = true; }
          return;
        case 30:
          if (key.WireType == Wire.Varint) { instance.RechargeGold = ProtocolParser.ReadUInt32(stream); instance.hasRechargeGold = true; }
          return;
        case 31:
          if (key.WireType == Wire.Varint) { instance.CarNum = ProtocolParser.ReadUInt32(stream); instance.hasCarNum = true; }
          return;
        case 32:
          if (key.WireType == Wire.Varint) { instance.LastMsgId = ProtocolParser.ReadUInt32(stream); instance.hasLastMsgId = true; }
          return;
        case 33:
          if (key.WireType == Wire.Varint) { instance.IsUp = ProtocolParser.ReadUInt32(stream); instance.hasIsUp = true; }
          return;
        case 34:
          if (key.WireType == Wire.Varint) { instance.GiftStatus = ProtocolParser.ReadUInt32(stream); instance.hasGiftStatus = true; }
          return;
        case 35:
          if (key.WireType == Wire.Varint) { instance.UnlockTime = ProtocolParser.ReadUInt32(stream); instance.hasUnlockTime = true; }
          return;
        case 36:
          // Field 36 is the only extended field carried as a length-delimited string.
          if (key.WireType == Wire.LengthDelimited) { instance.LastLoginIp = ProtocolParser.ReadString(stream); instance.hasLastLoginIp = true; }
          return;
        default:
          // SkipKey consumes the payload according to the key's wire type, so an unrecognised
          // field does not leave the read loop positioned mid-value.
          ProtocolParser.SkipKey(stream, key);
          return;
      }
    }

    /// <summary>
    /// Writes every numeric and bool field unconditionally, ignoring the has flags, so unset values
    /// go out as 0 or false. String fields are written only when non-null. Keys are pre-encoded
    /// constants in field-number order.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, PlayerData instance)
    {
      stream.WriteByte((byte)8);
      ProtocolParser.WriteUInt32(stream, instance.Cid);
      stream.WriteByte((byte)16);
      ProtocolParser.WriteUInt32(stream, instance.Aid);
      stream.WriteByte((byte)24);
      ProtocolParser.WriteUInt32(stream, instance.Lv);
      stream.WriteByte((byte)32);
      ProtocolParser.WriteUInt32(stream, instance.Exp);
      stream.WriteByte((byte)40);
      ProtocolParser.WriteUInt32(stream, instance.Curcar);
      stream.WriteByte((byte)48);
      ProtocolParser.WriteUInt32(stream, instance.Oil);
      stream.WriteByte((byte)56);
      ProtocolParser.WriteUInt32(stream, instance.OilCd);
      stream.WriteByte((byte)64);
      ProtocolParser.WriteUInt32(stream, instance.Nitrogen);
      stream.WriteByte((byte)72);
      ProtocolParser.WriteUInt32(stream, instance.Gold);
      stream.WriteByte((byte)80);
      ProtocolParser.WriteUInt32(stream, instance.Silver);
      // A null string is omitted entirely, while an empty string is still written as a zero-length
      // field.
      if (instance.Figureurl != null)
      {
        stream.WriteByte((byte)90);
        // The string goes out as UTF-8 bytes through WriteBytes, the counterpart of ReadString in
        // the readers.
        ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Figureurl));
      }
      stream.WriteByte((byte)96);
      ProtocolParser.WriteUInt32(stream, instance.CarnumRefreshTime);
      if (instance.Nickname != null)
      {
        stream.WriteByte((byte)106);
        ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Nickname));
      }
      stream.WriteByte((byte)112);
      ProtocolParser.WriteUInt32(stream, instance.EventReward);
      stream.WriteByte((byte)120);
      ProtocolParser.WriteUInt32(stream, instance.RaceMap);
      // Field 16 varint needs key 16 << 3 = 128, which as a varint is the bytes 128 and 1, so
      // two-byte keys are written from here on.
      stream.Write(new byte[] { 128, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.DailyTime);
      stream.Write(new byte[] { 136, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.LeaveTime);
      stream.Write(new byte[] { 144, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.UpgradeCd);
      stream.Write(new byte[] { 152, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.GmLv);
      stream.Write(new byte[] { 160, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.GiftBag);
      stream.Write(new byte[] { 168, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.AchivementPoint);
      stream.Write(new byte[] { 176, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.RegTime);
      stream.Write(new byte[] { 184, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.LastLogin);
      stream.Write(new byte[] { 192, 1 }, 0, 2);
      // Bool fields use the same varint wire type as the numbers and pair with ReadBool on the
      // read side.
      ProtocolParser.WriteBool(stream, instance.IsGuide);
      stream.Write(new byte[] { 200, 1 }, 0, 2);
      ProtocolParser.WriteBool(stream, instance.OnlineFlag);
      stream.Write(new byte[] { 208, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.Vip);
      stream.Write(new byte[] { 216, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.Gender);
      stream.Write(new byte[] { 224, 1 }, 0, 2);
      ProtocolParser.WriteBool(stream, instance.Dirty);
      stream.Write(new byte[] { 232, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.GuideState);
      stream.Write(new byte[] { 240, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.RechargeGold);
      stream.Write(new byte[] { 248, 1 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.CarNum);
      // Field 32 varint: 32 << 3 = 256, whose varint bytes are 128 then 2.
      stream.Write(new byte[] { 128, 2 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.LastMsgId);
      stream.Write(new byte[] { 136, 2 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.IsUp);
      stream.Write(new byte[] { 144, 2 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.GiftStatus);
      stream.Write(new byte[] { 152, 2 }, 0, 2);
      ProtocolParser.WriteUInt32(stream, instance.UnlockTime);
      if (instance.LastLoginIp != null)
      {
        // Field 36 length-delimited: 36 << 3 | 2 = 290 = 34 + 2 × 128, so the low byte is 34 | 128
        // = 162, followed by 2.
        stream.Write(new byte[] { 162, 2 }, 0, 2);
        ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.LastLoginIp));
      }
    }

    /// <summary>
    /// Returns the unprefixed encoding. Read it back with Deserialize(byte[]), not
    /// DeserializeLengthDelimited, which expects a length prefix first.
    /// </summary>
    public static byte[] SerializeToBytes(PlayerData instance)
    {
      // ToArray copies the contents out before the using block disposes the MemoryStream.
      using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
      {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    /// <summary>
    /// Plain backing fields. The setters do not set the has flags, so only the readers mark a field
    /// as present.
    /// </summary>
    private uint _cid;
    public uint Cid
    {
      get { return _cid; }
      set { _cid = value; }
    }

    private uint _aid;
    public uint Aid
    {
      get { return _aid; }
      set { _aid = value; }
    }

    private uint _lv;
    public uint Lv
    {
      get { return _lv; }
      set { _lv = value; }
    }

    private uint _exp;
    public uint Exp
    {
      get { return _exp; }
      set { _exp = value; }
    }

    private uint _curcar;
    public uint Curcar
    {
      get { return _curcar; }
      set { _curcar = value; }
    }

    private uint _oil;
    public uint Oil
    {
      get { return _oil; }
      set { _oil = value; }
    }

    private uint _oil_cd;
    public uint OilCd
    {
      get { return _oil_cd; }
      set { _oil_cd = value; }
    }

    private uint _nitrogen;
    public uint Nitrogen
    {
      get { return _nitrogen; }
      set { _nitrogen = value; }
    }

    private uint _gold;
    public uint Gold
    {
      get { return _gold; }
      set { _gold = value; }
    }

    private uint _silver;
    public uint Silver
    {
      get { return _silver; }
      set { _silver = value; }
    }

    /// <summary>
    /// May be null, in which case Serialize omits field 11.
    /// </summary>
    private string _figureurl;
    public string Figureurl
    {
      get { return _figureurl; }
      set { _figureurl = value; }
    }

    private uint _carnum_refresh_time;
    public uint CarnumRefreshTime
    {
      get { return _carnum_refresh_time; }
      set { _carnum_refresh_time = value; }
    }

    /// <summary>
    /// May be null, in which case Serialize omits field 13.
    /// </summary>
    private string _nickname;
    public string Nickname
    {
      get { return _nickname; }
      set { _nickname = value; }
    }

    private uint _event_reward;
    public uint EventReward
    {
      get { return _event_reward; }
      set { _event_reward = value; }
    }

    private uint _race_map;
    public uint RaceMap
    {
      get { return _race_map; }
      set { _race_map = value; }
    }

    private uint _daily_time;
    public uint DailyTime
    {
      get { return _daily_time; }
      set { _daily_time = value; }
    }

    private uint _leave_time;
    public uint LeaveTime
    {
      get { return _leave_time; }
      set { _leave_time = value; }
    }

    private uint _upgrade_cd;
    public uint UpgradeCd
    {
      get { return _upgrade_cd; }
      set { _upgrade_cd = value; }
    }

    private uint _gm_lv;
    public uint GmLv
    {
      get { return _gm_lv; }
      set { _gm_lv = value; }
    }

    private uint _gift_bag;
    public uint GiftBag
    {
      get { return _gift_bag; }
      set { _gift_bag = value; }
    }

    private uint _achivement_point;
    public uint AchivementPoint
    {
      get { return _achivement_point; }
      set { _achivement_point = value; }
    }

    private uint _reg_time;
    public uint RegTime
    {
      get { return _reg_time; }
      set { _reg_time = value; }
    }

    private uint _last_login;
    public uint LastLogin
    {
      get { return _last_login; }
      set { _last_login = value; }
    }

    /// <summary>
    /// Filled by ReadBool for field 24 and written with WriteBool.
    /// </summary>
    private bool _is_guide;
    public bool IsGuide
    {
      get { return _is_guide; }
      set { _is_guide = value; }
    }

    private bool _online_flag;
    public bool OnlineFlag
    {
      get { return _online_flag; }
      set { _online_flag = value; }
    }

    private uint _vip;
    public uint Vip
    {
      get { return _vip; }
      set { _vip = value; }
    }

    private uint _gender;
    public uint Gender
    {
      get { return _gender; }
      set { _gender = value; }
    }

    private bool _dirty;
    public bool Dirty
    {
      get { return _dirty; }
      set { _dirty = value; }
    }

    private uint _guide_state;
    public uint GuideState
    {
      get { return _guide_state; }
      set { _guide_state = value; }
    }

    private uint _recharge_gold;
    public uint RechargeGold
    {
      get { return _recharge_gold; }
      set { _recharge_gold = value; }
    }

    private uint _carNum;
    public uint CarNum
    {
      get { return _carNum; }
      set { _carNum = value; }
    }

    private uint _lastMsgId;
    public uint LastMsgId
    {
      get { return _lastMsgId; }
      set { _lastMsgId = value; }
    }

    private uint _is_up;
    public uint IsUp
    {
      get { return _is_up; }
      set { _is_up = value; }
    }

    private uint _gift_status;
    public uint GiftStatus
    {
      get { return _gift_status; }
      set { _gift_status = value; }
    }

    private uint _unlockTime;
    public uint UnlockTime
    {
      get { return _unlockTime; }
      set { _unlockTime = value; }
    }

    /// <summary>
    /// May be null, in which case Serialize omits field 36 and its two-byte key.
    /// </summary>
    private string _lastLoginIp;
    public string LastLoginIp
    {
      get { return _lastLoginIp; }
      set { _lastLoginIp = value; }
    }
  }
}
