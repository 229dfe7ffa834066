/*
 * Defines small message classes that convert between objects and protocol buffer wire bytes
 * through the SilentOrbit ProtocolParser helpers. Each class holds uint, bool or string values,
 * and each value has a public has flag. The byte-array and stream overloads of Deserialize all
 * funnel into Deserialize(Stream, instance). DeserializeLengthDelimited first reads a varint
 * length and then stops at that offset. Reading fills only the fields found in the input, sets
 * their has flags and skips unknown keys. Serialize writes numeric fields always and strings only
 * when non-null, and SerializeToBytes wraps it in a MemoryStream; since Serialize writes no length
 * prefix, its output pairs with Deserialize rather than DeserializeLengthDelimited.
 */
namespace Msg
{
    /// <summary>
    /// Carries two unsigned values on the wire: Pay as field 1 and Lv as field 2, both
    /// varint-encoded.
    /// </summary>
    public class VipRecharge
    {
        /// <summary>
        /// These numbers match the key bytes used below. A varint field N is keyed as N shifted
        /// left three bits, so field 1 gives 8 and field 2 gives 16. The methods compare against
        /// those literal bytes and never read these constants.
        /// </summary>
        public const int PayFieldID = 1;
        public const int LvFieldID = 2;

        /// <summary>
        /// Only the deserializers set these to true, when the field appears in the input. Assigning
        /// Pay or Lv through the property leaves the flags unchanged, and Serialize never reads
        /// them.
        /// </summary>
        public bool hasPay;
        public bool hasLv;

        private uint _Pay;
        
        private uint _Lv;

        public uint Pay
        {
            get
            {
                return this._Pay;
            }
            set
            {
                this._Pay = value;
            }
        }

        public uint Lv
        {
            get
            {
                return this._Lv;
            }
            set
            {
                this._Lv = value;
            }
        }

        /// <summary>
        /// Starts from a fresh instance, so a field missing from the stream keeps its default of 0
        /// and its has flag stays false.
        /// </summary>
        public static VipRecharge Deserialize(global::System.IO.Stream stream)
        {
            VipRecharge instance = new VipRecharge();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint byte count before the message body; the instance overload explains how
        /// the end offset is found.
        /// </summary>
        public static VipRecharge DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            VipRecharge instance = new VipRecharge();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The MemoryStream reads buffer in place and is disposed before returning. A null buffer
        /// makes the MemoryStream constructor throw ArgumentNullException. An empty buffer yields
        /// an instance with every field at its default and every has flag false.
        /// </summary>
        public static VipRecharge Deserialize(byte[] buffer)
        {
            VipRecharge instance = new VipRecharge();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        /// <summary>
        /// Merges into the given instance. Fields present in buffer overwrite the old values, while
        /// fields absent keep their earlier values and has flags, because nothing is reset first.
        /// </summary>
        public static VipRecharge Deserialize(byte[] buffer, VipRecharge instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        /// <summary>
        /// Reads key bytes until ReadByte returns -1, so the message is assumed to fill the rest of
        /// the stream and there is no length bound. Any bytes after this message in the same stream
        /// are read as part of it.
        /// </summary>
        public static VipRecharge Deserialize(global::System.IO.Stream stream, VipRecharge instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // Fast path for the two expected single-byte keys. The continue inside the switch
                // restarts the while loop, and any other byte falls out of the switch into the
                // generic key handling. If a field repeats, the later value wins. Example: bytes
                // 08 AC 02 give Pay 300, because the varint AC 02 is 0x2C plus 2 times 128.
                switch (keyByte)
                {
                    case 8:
                        instance.Pay = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasPay = true;
                        continue;
                    case 16:
                        instance.Lv = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasLv = true;
                        continue;
                }
                // ReadKey treats keyByte as the first byte of a varint key and can read more bytes
                // from the stream. The field number is the decoded key shifted right by three
                // bits, and the low three bits are the wire type.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                // Key bytes 0 through 7 decode to field 0, which protobuf does not allow. A stream
                // that is misaligned or corrupted therefore fails with IOException instead of
                // being misread.
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                // SkipKey steps over unknown fields according to their wire type. It also skips
                // known field numbers that arrive with an unexpected wire type, such as key 9 for
                // field 1, so Pay stays unset in that case.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Needs a stream that can report Position; on a non-seekable Stream, reading Position
        /// throws NotSupportedException.
        /// </summary>
        public static VipRecharge DeserializeLengthDelimited(global::System.IO.Stream stream, VipRecharge instance)
        {
            // The prefix is read as a uint and widened to long, so adding Position cannot
            // overflow. The limit becomes the absolute offset where this message ends. Example: a
            // prefix of 05 read at offset 0 leaves Position at 1, so the limit is 6.
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on the limit ends the message. Being past it means the last
                // value ran over the declared length, which throws InvalidOperationException.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                    {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                // Unlike the unbounded overload, reaching end of stream before the limit is an
                // error here, because the prefix promised more bytes.
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (keyByte)
                {
                    case 8:
                        instance.Pay = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasPay = true;
                        continue;
                    case 16:
                        instance.Lv = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasLv = true;
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Writes both fields in field-number order whether or not their has flags are set, so a 0
        /// is still emitted as its key plus a single 00 byte. Example: Pay 300 and Lv 1 produce 08
        /// AC 02 10 01, five bytes in all, with no length prefix.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, VipRecharge instance)
        {
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Pay);
            stream.WriteByte((byte)16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Lv);
        }

        /// <summary>
        /// ToArray copies only the bytes written so far, and it runs before the using block
        /// disposes the stream.
        /// </summary>
        public static byte[] SerializeToBytes(VipRecharge instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }
	
    /// <summary>
    /// Two unsigned varint fields, Itemid as field 1 and GiftStatus as field 2, using the same key
    /// bytes 8 and 16 as VipRecharge.
    /// </summary>
    public class RaceGift
    {
        public const int ItemidFieldID = 1;
        public const int GiftStatusFieldID = 2;

        /// <summary>
        /// A new RaceGift has both flags false and both values 0. Only decoding a matching key
        /// flips a flag, so the flags tell a value of 0 read from input apart from a field that was
        /// never sent.
        /// </summary>
        public bool hasItemid;
        public bool hasGiftStatus;
        
        private uint _Itemid;
        private uint _GiftStatus;

        public uint Itemid
        {
            get
            {
                return this._Itemid;
            }
            set
            {
                this._Itemid = value;
            }
        }

        public uint GiftStatus
        {
            get
            {
                return this._GiftStatus;
            }
            set
            {
                this._GiftStatus = value;
            }
        }

        /// <summary>
        /// The stream overload reads to end of stream. If the stream holds more data after this
        /// message, that data is consumed too: unknown keys are skipped, and a zero field number
        /// throws.
        /// </summary>
        public static RaceGift Deserialize(global::System.IO.Stream stream)
        {
            RaceGift instance = new RaceGift();
            Deserialize(stream, instance);
            return instance;
        }

        public static RaceGift DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            RaceGift instance = new RaceGift();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Convenience form for a whole buffer; the result is a new instance, independent of any
        /// earlier one.
        /// </summary>
        public static RaceGift Deserialize(byte[] buffer)
        {
            RaceGift instance = new RaceGift();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        /// <summary>
        /// Passing an already filled instance lets a second buffer update only the fields it
        /// carries. For example, a buffer holding just 10 03 sets GiftStatus to 3 and
        /// hasGiftStatus, and leaves Itemid and hasItemid as they were.
        /// </summary>
        public static RaceGift Deserialize(byte[] buffer, RaceGift instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static RaceGift Deserialize(global::System.IO.Stream stream, RaceGift instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // Example: input 08 07 10 02 sets Itemid to 7 and then GiftStatus to 2, setting
                // both has flags. Input 10 02 alone leaves Itemid at 0 with hasItemid false.
                switch (keyByte)
                {
                    case 8:
                        instance.Itemid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemid = true;
                        continue;
                    case 16:
                        instance.GiftStatus = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasGiftStatus = true;
                        continue;
                }
                // Field numbers of 16 or more shifted left three bits exceed 127, so their keys
                // take more than one varint byte. ReadKey reads those extra bytes before SkipKey
                // runs.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// An empty message is the single prefix byte 00. The limit then equals the Position right
        /// after the prefix, so the loop exits on its first check and sets nothing.
        /// </summary>
        public static RaceGift DeserializeLengthDelimited(global::System.IO.Stream stream, RaceGift instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                    {
                        break;
                    }
                    // This throw is only reached after a value read has carried Position past the
                    // limit, since the check runs before every key.
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (keyByte)
                {
                    case 8:
                        instance.Itemid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemid = true;
                        continue;
                    case 16:
                        instance.GiftStatus = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasGiftStatus = true;
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Example: Itemid 7 with GiftStatus 0 writes 08 07 10 00. The zero is not skipped, so
        /// reading it back sets hasGiftStatus to true.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, RaceGift instance)
        {
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Itemid);
            stream.WriteByte((byte)16);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.GiftStatus);
        }

        public static byte[] SerializeToBytes(RaceGift instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// Four fields: Cid and Gender are uint varints on fields 1 and 4, while Favicon and Nickname
    /// are strings on fields 2 and 3.
    /// </summary>
    public class UpdatePlayerInfo
    {
        /// <summary>
        /// Key bytes combine the field number and the wire type. Strings use wire type 2, so
        /// Favicon is 2*8+2 = 18 and Nickname is 3*8+2 = 26. Gender, a varint, is 4*8 = 32.
        /// </summary>
        public const int CidFieldID = 1;
        public const int FaviconFieldID = 2;
        public const int NicknameFieldID = 3;
        public const int GenderFieldID = 4;

        /// <summary>
        /// Each flag is set by decoding alone. For the strings, the flag and a non-null value
        /// usually go together after a read, but setting the property by hand changes only the
        /// value.
        /// </summary>
        public bool hasCid;
        public bool hasFavicon;
        public bool hasNickname;
        public bool hasGender;

        private uint _Cid;
        
        /// <summary>
        /// Stays null until it is set or decoded. Serialize leaves a null string out entirely, so
        /// null round-trips as an absent field.
        /// </summary>
        private string _Favicon;
        
        private string _Nickname;
        
        private uint _Gender;

        public uint Cid
        {
            get
            {
                return this._Cid;
            }
            set
            {
                this._Cid = value;
            }
        }

        public string Favicon
        {
            get
            {
                return this._Favicon;
            }
            set
            {
                this._Favicon = value;
            }
        }

        public string Nickname
        {
            get
            {
                return this._Nickname;
            }
            set
            {
                this._Nickname = value;
            }
        }

        public uint Gender
        {
            get
            {
                return this._Gender;
            }
            set
            {
                this._Gender = value;
            }
        }

        public static UpdatePlayerInfo Deserialize(global::System.IO.Stream stream)
        {
            UpdatePlayerInfo instance = new UpdatePlayerInfo();
            Deserialize(stream, instance);
            return instance;
        }

        public static UpdatePlayerInfo DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            UpdatePlayerInfo instance = new UpdatePlayerInfo();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// An empty buffer yields Cid 0, Gender 0, both strings null and every flag false.
        /// </summary>
        public static UpdatePlayerInfo Deserialize(byte[] buffer)
        {
            UpdatePlayerInfo instance = new UpdatePlayerInfo();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static UpdatePlayerInfo Deserialize(byte[] buffer, UpdatePlayerInfo instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static UpdatePlayerInfo Deserialize(global::System.IO.Stream stream, UpdatePlayerInfo instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // ReadString reads a varint byte count and then that many bytes as the string.
                // Example: 1A 02 61 62 sets Nickname to "ab". The two numeric cases read plain
                // varints.
                switch (keyByte)
                {
                    case 8:
                        instance.Cid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasCid = true;
                        continue;
                    case 18:
                        instance.Favicon = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        instance.hasFavicon = true;
                        continue;
                    case 26:
                        instance.Nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        instance.hasNickname = true;
                        continue;
                    case 32:
                        instance.Gender = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasGender = true;
                        continue;
                }
                // Any key outside the four handled bytes reaches here, including a string sent on
                // field 1 or 4, which SkipKey steps over by its length.
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Example: prefix 06 followed by 08 05 1A 02 61 62. After the prefix, Position is 1 and
        /// the limit is 7. After the six body bytes, Position equals 7, so the loop ends with Cid 5
        /// and Nickname "ab".
        /// </summary>
        public static UpdatePlayerInfo DeserializeLengthDelimited(global::System.IO.Stream stream, UpdatePlayerInfo instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                    {
                        break;
                    }
                    // A string whose byte count runs beyond the limit leaves Position past the
                    // limit after ReadString, and the check at the top of the loop then throws.
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                switch (keyByte)
                {
                    case 8:
                        instance.Cid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasCid = true;
                        continue;
                    case 18:
                        instance.Favicon = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        instance.hasFavicon = true;
                        continue;
                    case 26:
                        instance.Nickname = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        instance.hasNickname = true;
                        continue;
                    case 32:
                        instance.Gender = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasGender = true;
                        continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Fields go out in ascending field number. Cid and Gender are always written, even when 0,
        /// and the strings only when non-null.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, UpdatePlayerInfo instance)
        {
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);
            // An empty string is not null, so it is written as 12 00 and reads back as an empty
            // Favicon with hasFavicon true. A null Favicon is left out and reads back as null with
            // hasFavicon false.
            if (instance.Favicon != null)
            {
                stream.WriteByte((byte)18);
                // The string is first converted to UTF-8 bytes. WriteBytes writes their count as a
                // varint and then the bytes, so the prefix counts bytes, not characters.
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Favicon));
            }
            if (instance.Nickname != null)
            {
                stream.WriteByte((byte)26);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Nickname));
            }
            stream.WriteByte((byte)32);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Gender);
        }

        public static byte[] SerializeToBytes(UpdatePlayerInfo instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }
	
    /// <summary>
    /// A single string field, Favicon, on field 1 with key byte 10, which is 1*8 plus wire type 2.
    /// </summary>
    public class UpdateFavicon
    {
        public const int FaviconFieldID = 1;

        /// <summary>
        /// Set only when key 10 is decoded; a null Favicon with this flag false means the field was
        /// absent.
        /// </summary>
        public bool hasFavicon;

        private string _Favicon;

        public string Favicon
        {
            get
            {
                return this._Favicon;
            }
            set
            {
                this._Favicon = value;
            }
        }

        public static UpdateFavicon Deserialize(global::System.IO.Stream stream)
        {
            UpdateFavicon instance = new UpdateFavicon();
            Deserialize(stream, instance);
            return instance;
        }

        public static UpdateFavicon DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            UpdateFavicon instance = new UpdateFavicon();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static UpdateFavicon Deserialize(byte[] buffer)
        {
            UpdateFavicon instance = new UpdateFavicon();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static UpdateFavicon Deserialize(byte[] buffer, UpdateFavicon instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        /// <summary>
        /// With only one known key, an if takes the place of the switch. Every other key falls
        /// through to ReadKey and SkipKey, including 8 for a varint on field 1, and Favicon stays
        /// unset.
        /// </summary>
        public static UpdateFavicon Deserialize(global::System.IO.Stream stream, UpdateFavicon instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                if (keyByte == 10)
                {
                    instance.Favicon = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    instance.hasFavicon = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Example: prefix 03 then 0A 01 78. The limit is 1 plus 3 = 4, and ReadString consumes the
        /// count byte and one content byte, ending at exactly 4.
        /// </summary>
        public static UpdateFavicon DeserializeLengthDelimited(global::System.IO.Stream stream, UpdateFavicon instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                    {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                if (keyByte == 10)
                {
                    instance.Favicon = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                    instance.hasFavicon = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// A null Favicon writes nothing, so SerializeToBytes returns an empty array. That array
        /// deserializes to an instance with Favicon null and hasFavicon false.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, UpdateFavicon instance)
        {
            if (instance.Favicon != null)
            {
                stream.WriteByte((byte)10);
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.Favicon));
            }
        }

        public static byte[] SerializeToBytes(UpdateFavicon instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }
	
    /// <summary>
    /// One bool field, Open, sent as a varint on field 1 with key byte 8.
    /// </summary>
    public class BuyWait
    {
        public const int OpenFieldID = 1;

        /// <summary>
        /// Distinguishes an Open of false that was read from input from one that was never sent;
        /// both leave Open at false.
        /// </summary>
        public bool hasOpen;
        
        private bool _Open;

        public bool Open
        {
            get
            {
                return this._Open;
            }
            set
            {
                this._Open = value;
            }
        }

        public static BuyWait Deserialize(global::System.IO.Stream stream)
        {
            BuyWait instance = new BuyWait();
            Deserialize(stream, instance);
            return instance;
        }

        public static BuyWait DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            BuyWait instance = new BuyWait();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static BuyWait Deserialize(byte[] buffer)
        {
            BuyWait instance = new BuyWait();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static BuyWait Deserialize(byte[] buffer, BuyWait instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static BuyWait Deserialize(global::System.IO.Stream stream, BuyWait instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // ReadBool reads a varint as a bool. Bytes 08 01 set Open to true and 08 00 set it
                // to false, and both set hasOpen.
                if (keyByte == 8)
                {
                    instance.Open = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                    instance.hasOpen = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Same bounded loop as the other types. A bool body is two bytes, so a typical prefixed
        /// message is 02 08 01.
        /// </summary>
        public static BuyWait DeserializeLengthDelimited(global::System.IO.Stream stream, BuyWait instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                    {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                if (keyByte == 8)
                {
                    instance.Open = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                    instance.hasOpen = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Open is always written, so a default instance serializes to 08 00 rather than to an
        /// empty array. Reading that back sets hasOpen to true even though Open is false.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, BuyWait instance)
        {
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Open);
        }

        public static byte[] SerializeToBytes(BuyWait instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }
	
    /// <summary>
    /// One uint field, Value, on field 1 with key byte 8.
    /// </summary>
    public class GuideState
    {
        public const int ValueFieldID = 1;

        public bool hasValue;
        
        private uint _Value;

        public uint Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
            }
        }

        public static GuideState Deserialize(global::System.IO.Stream stream)
        {
            GuideState instance = new GuideState();
            Deserialize(stream, instance);
            return instance;
        }

        public static GuideState DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            GuideState instance = new GuideState();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// Any key other than 8 in the buffer is skipped, so a buffer made for another single-field
        /// type with a different key leaves Value at 0 and hasValue false.
        /// </summary>
        public static GuideState Deserialize(byte[] buffer)
        {
            GuideState instance = new GuideState();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static GuideState Deserialize(byte[] buffer, GuideState instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static GuideState Deserialize(global::System.IO.Stream stream, GuideState instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // Example: 08 96 01 gives Value 150, because 0x16 plus 1 times 128 is 150. Only
                // the final occurrence of key 8 survives.
                if (keyByte == 8)
                {
                    instance.Value = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    instance.hasValue = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        public static GuideState DeserializeLengthDelimited(global::System.IO.Stream stream, GuideState instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                    {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                if (keyByte == 8)
                {
                    instance.Value = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    instance.hasValue = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// A Value of 0 still writes two bytes, 08 00. The largest uint takes five varint bytes, so
        /// the output is at most six bytes.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, GuideState instance)
        {
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Value);
        }

        public static byte[] SerializeToBytes(GuideState instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }
	
    /// <summary>
    /// One uint field, Carid, on field 1 with key byte 8.
    /// </summary>
    public class ClearUpCD
    {
        public const int CaridFieldID = 1;

        public bool hasCarid;
        
        private uint _Carid;

        public uint Carid
        {
            get
            {
                return this._Carid;
            }
            set
            {
                this._Carid = value;
            }
        }

        public static ClearUpCD Deserialize(global::System.IO.Stream stream)
        {
            ClearUpCD instance = new ClearUpCD();
            Deserialize(stream, instance);
            return instance;
        }

        public static ClearUpCD DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            ClearUpCD instance = new ClearUpCD();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        public static ClearUpCD Deserialize(byte[] buffer)
        {
            ClearUpCD instance = new ClearUpCD();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static ClearUpCD Deserialize(byte[] buffer, ClearUpCD instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        /// <summary>
        /// Unbounded read. Two messages placed back to back without prefixes merge into one, and
        /// the second Carid replaces the first.
        /// </summary>
        public static ClearUpCD Deserialize(global::System.IO.Stream stream, ClearUpCD instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                if (keyByte == 8)
                {
                    instance.Carid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    instance.hasCarid = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Each call reads its own prefix and stops at its own limit, so consecutive calls can walk
        /// a series of messages. Example: on 02 08 01 02 08 02, the first call has limit 3 and
        /// yields Carid 1. The second reads the prefix at offset 3, gets limit 6 and yields Carid
        /// 2.
        /// </summary>
        public static ClearUpCD DeserializeLengthDelimited(global::System.IO.Stream stream, ClearUpCD instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                    {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                if (keyByte == 8)
                {
                    instance.Carid = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    instance.hasCarid = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// No prefix is written here, so bytes meant for DeserializeLengthDelimited need their
        /// length, as a varint, placed in front of this output.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, ClearUpCD instance)
        {
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Carid);
        }

        public static byte[] SerializeToBytes(ClearUpCD instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }
	
    /// <summary>
    /// One uint field, Id, on field 1 with key byte 8.
    /// </summary>
    public class ActReward
    {
        public const int IdFieldID = 1;

        public bool hasId;
        
        private uint _Id;

        public uint Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        public static ActReward Deserialize(global::System.IO.Stream stream)
        {
            ActReward instance = new ActReward();
            Deserialize(stream, instance);
            return instance;
        }

        public static ActReward DeserializeLengthDelimited(global::System.IO.Stream stream)
        {
            ActReward instance = new ActReward();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        /// <summary>
        /// The instance is created before the stream, so even an empty buffer returns a non-null
        /// object with Id 0.
        /// </summary>
        public static ActReward Deserialize(byte[] buffer)
        {
            ActReward instance = new ActReward();
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static ActReward Deserialize(byte[] buffer, ActReward instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream(buffer))
            {
                Deserialize((global::System.IO.Stream)ms, instance);
            }
            return instance;
        }

        public static ActReward Deserialize(global::System.IO.Stream stream, ActReward instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    break;
                }
                // Key 8 is handled directly. A later 08 in the same input replaces Id, so 08 01 08
                // 02 ends with Id 2 and hasId true.
                if (keyByte == 8)
                {
                    instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    instance.hasId = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// A prefix that claims more bytes than the stream holds ends in EndOfStreamException once
        /// ReadByte returns -1 before the limit is reached.
        /// </summary>
        public static ActReward DeserializeLengthDelimited(global::System.IO.Stream stream, ActReward instance)
        {
            long limit = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                    {
                        break;
                    }
                    throw new global::System.InvalidOperationException("Read past max limit");
                }
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                {
                    throw new global::System.IO.EndOfStreamException();
                }
                if (keyByte == 8)
                {
                    instance.Id = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                    instance.hasId = true;
                    continue;
                }
                global::SilentOrbit.ProtocolBuffers.Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                if (key.Field == 0)
                {
                    throw new global::System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                }
                global::SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
            }
            return instance;
        }

        /// <summary>
        /// Id is written even when hasId is false. Example: Id 5 produces 08 05.
        /// </summary>
        public static void Serialize(global::System.IO.Stream stream, ActReward instance)
        {
            stream.WriteByte((byte)8);
            global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Id);
        }

        /// <summary>
        /// The returned array is a fresh copy, so changing it does not affect any later
        /// serialization.
        /// </summary>
        public static byte[] SerializeToBytes(ActReward instance)
        {
            using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
    }
}
