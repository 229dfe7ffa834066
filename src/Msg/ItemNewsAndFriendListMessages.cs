#pragma warning disable 1591, 0612, 3021

namespace Msg
{
    #region Messages
    /// <summary>
    /// Message whose only field is a repeated MsgItem, stored as field 1. Each item is embedded as
    /// its own length-prefixed submessage.
    /// </summary>
    public class ModifyItem
    {
        /// <summary>
        /// The wire key is (field number &lt;&lt; 3) | wire type. Field 1 with wire type 2
        /// (length-delimited) gives 1*8+2 = 10, the literal byte that Serialize writes and the
        /// deserializers match.
        /// </summary>
        public const int ItemsFieldID = 1;
        
        private System.Collections.Generic.List<MsgItem> _Items;
        /// <summary>
        /// Null and empty lists serialize to the same thing, which is zero bytes. After
        /// deserialization this property is never null, because both readers create the list before
        /// parsing.
        /// </summary>
        public System.Collections.Generic.List<MsgItem> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }
        /// <summary>
        /// Only the deserializers set this, and only once at least one element has been read.
        /// Serialize ignores it and looks only at Items.
        /// </summary>
        public bool hasItems;
        
        public ModifyItem()
        {
        }

        /// <summary>
        /// Reads fields until the stream reports end of data, so the message must be the last thing
        /// in the stream. To read a message followed by other data, use DeserializeLengthDelimited.
        /// </summary>
        public static ModifyItem Deserialize(System.IO.Stream stream)
        {
            var instance = new ModifyItem();
            Deserialize(stream, instance);
            return instance;
        }

        /// <summary>
        /// Expects a varint length prefix before the message body, which is the form Serialize
        /// produces for each embedded element.
        /// </summary>
        public static ModifyItem DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new ModifyItem();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        /// <summary>
        /// Wraps the whole array in a MemoryStream, so every byte of the buffer is parsed as one
        /// message.
        /// </summary>
        public static ModifyItem Deserialize(byte[] buffer)
        {
            var instance = new ModifyItem();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the caller's instance instead of a new one. Items already in its list stay, and
        /// newly read items are appended after them.
        /// </summary>
        public static ModifyItem Deserialize(byte[] buffer, ModifyItem instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Core unbounded reader: it loops key by key and leaves the loop only when ReadByte
        /// returns -1 at a key boundary.
        /// </summary>
        public static ModifyItem Deserialize(System.IO.Stream stream, ModifyItem instance)
        {
            // The list is created only when it is missing. An existing list is reused as-is, so
            // calling this twice on one instance accumulates items from both streams.
            if (instance.Items == null)
                instance.Items = new System.Collections.Generic.List<MsgItem>();
            while (true)
            {
                // Keys for field numbers 1 to 15 fit in one varint byte, which is why the known
                // fields can be matched on the raw byte before any full key decoding.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    // Each occurrence of key 10 adds one element. Repeated entries are appended in
                    // stream order, so the list order matches the wire order.
                    case 10:
                        instance.Items.Add(MsgItem.DeserializeLengthDelimited(stream));
                        instance.hasItems = true;
                        continue;
                    default:
                        // Any other byte is taken as the first byte of a possibly multi-byte
                        // varint key. ReadKey finishes decoding it and splits it into field number
                        // and wire type.
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        // Field number 0 is not valid in the protocol. Reaching it usually means
                        // the reader is out of step with the data, so parsing stops with an
                        // IOException instead of skipping.
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        // Unknown fields are stepped over according to their wire type, so data
                        // written with newer field numbers still parses and the extra fields are
                        // dropped.
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        
        public static ModifyItem DeserializeLengthDelimited(System.IO.Stream stream, ModifyItem instance)
        {
            if (instance.Items == null)
                instance.Items = new System.Collections.Generic.List<MsgItem>();
            // The prefix is the body length in bytes. It is widened to long so that adding the
            // stream position cannot overflow.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            // Turns the relative length into an absolute end offset. For example, a prefix byte
            // 0x04 read with Position ending at 6 gives limit 10. This requires a stream whose
            // Position can be read.
            limit += stream.Position;
            // Stops when the body is used up instead of at end of stream, so any bytes after this
            // message are left for the caller.
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                // Running out of data before reaching the announced limit means the body was
                // truncated, unlike the unbounded reader, where end of stream is the normal exit.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 10:
                        instance.Items.Add(MsgItem.DeserializeLengthDelimited(stream));
                        instance.hasItems = true;
                        continue;
                }
            }
            // A field whose value ran across the boundary leaves Position past limit. That is
            // rejected rather than silently consuming bytes that belong to whatever follows.
            if (stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, ModifyItem instance)
        {
            // A null list writes nothing at all, the same as an empty one, so a reader sees no
            // field 1 and leaves hasItems false.
            if (instance.Items != null)
            {
                foreach (var element in instance.Items)
                {
                    // Key 10 again: field 1, length-delimited. It precedes every element.
                    stream.WriteByte(10);
                    // Each element is first written to a scratch stream because its byte length
                    // must be written before its body.
                    using (var ms = new System.IO.MemoryStream())
                    {
                        MsgItem.Serialize(ms, element);
                        // GetBuffer returns the scratch stream's whole internal array, which may
                        // be longer than the data written. Only ms_length bytes are copied, so the
                        // trailing unused capacity never reaches the output.
                        uint ms_length = (uint)ms.Length;
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ms_length);
                        stream.Write(ms.GetBuffer(), 0, (int)ms_length);
                    }
                }
            }
        }

        /// <summary>
        /// ToArray copies just the written bytes, so the result holds exactly what Serialize
        /// produced and nothing more.
        /// </summary>
        public static byte[] SerializeToBytes(ModifyItem instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
    }
    
    /// <summary>
    /// Message of eleven optional fields: field numbers 1 to 8 and 10 to 12, with no field 9. Six
    /// are unsigned varints, Timestamp is also an unsigned varint, Parastr is a string and three
    /// are booleans.
    /// </summary>
    public class ActionNews
    {
        /// <summary>
        /// Each constant times 8 plus the wire type gives the key byte used in the switch. For
        /// example, Actiontype 4*8+0 = 32, Parastr 7*8+2 = 58 and Dirty 12*8+0 = 96.
        /// </summary>
        public const int IdFieldID = 1;
        public const int CidFieldID = 2;
        public const int OtheridFieldID = 3;
        public const int ActiontypeFieldID = 4;
        public const int Para1FieldID = 5;
        public const int Para2FieldID = 6;
        public const int ParastrFieldID = 7;
        public const int TimestampFieldID = 8;
        public const int ExistFieldID = 10;
        public const int IsNewFieldID = 11;
        public const int DirtyFieldID = 12;
        
        private uint _Id;
        public uint Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        /// <summary>
        /// Each has-flag records only whether the deserializer met that field. Serialize writes the
        /// value whatever the flag says, and setting a property does not set its flag.
        /// </summary>
        public bool hasId;
        
        private uint _Cid;
        public uint Cid
        {
            get { return _Cid; }
            set { _Cid = value; }
        }
        public bool hasCid;
        
        private uint _Otherid;
        public uint Otherid
        {
            get { return _Otherid; }
            set { _Otherid = value; }
        }
        public bool hasOtherid;
        
        private uint _Actiontype;
        public uint Actiontype
        {
            get { return _Actiontype; }
            set { _Actiontype = value; }
        }
        public bool hasActiontype;
        
        private uint _Para1;
        public uint Para1
        {
            get { return _Para1; }
            set { _Para1 = value; }
        }
        public bool hasPara1;
        
        private uint _Para2;
        public uint Para2
        {
            get { return _Para2; }
            set { _Para2 = value; }
        }
        public bool hasPara2;
        
        private string _Parastr;
        /// <summary>
        /// This is the only reference-typed field. It is the only one Serialize can leave out (when
        /// null), so after a round trip hasParastr is the only flag that can be false.
        /// </summary>
        public string Parastr
        {
            get { return _Parastr; }
            set { _Parastr = value; }
        }
        public bool hasParastr;
        
        private uint _Timestamp;
        public uint Timestamp
        {
            get { return _Timestamp; }
            set { _Timestamp = value; }
        }
        public bool hasTimestamp;
        
        private bool _Exist;
        public bool Exist
        {
            get { return _Exist; }
            set { _Exist = value; }
        }
        public bool hasExist;
        
        private bool _IsNew;
        public bool IsNew
        {
            get { return _IsNew; }
            set { _IsNew = value; }
        }
        public bool hasIsNew;
        
        private bool _Dirty;
        public bool Dirty
        {
            get { return _Dirty; }
            set { _Dirty = value; }
        }
        public bool hasDirty;
        
        public ActionNews()
        {
        }

        public static ActionNews Deserialize(System.IO.Stream stream)
        {
            var instance = new ActionNews();
            Deserialize(stream, instance);
            return instance;
        }

        public static ActionNews DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new ActionNews();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static ActionNews Deserialize(byte[] buffer)
        {
            var instance = new ActionNews();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static ActionNews Deserialize(byte[] buffer, ActionNews instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// An absent field leaves both its property and its has-flag as they were on the given
        /// instance. If a key appears twice, the later value overwrites the earlier one.
        /// </summary>
        public static ActionNews Deserialize(System.IO.Stream stream, ActionNews instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    // Key 8 is field 1 as a varint.
                    case 8:
                        instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasId = true;
                        continue;
                    case 16:
                        instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasCid = true;
                        continue;
                    case 24:
                        instance.Otherid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasOtherid = true;
                        continue;
                    case 32:
                        instance.Actiontype = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasActiontype = true;
                        continue;
                    case 40:
                        instance.Para1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasPara1 = true;
                        continue;
                    case 48:
                        instance.Para2 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasPara2 = true;
                        continue;
                    // Key 58 is field 7, length-delimited. ReadString consumes the length prefix
                    // and then that many bytes as text.
                    case 58:
                        instance.Parastr = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        instance.hasParastr = true;
                        continue;
                    case 64:
                        instance.Timestamp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasTimestamp = true;
                        continue;
                    // Keys 80, 88 and 96 are fields 10, 11 and 12 as varints, decoded as booleans.
                    case 80:
                        instance.Exist = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        instance.hasExist = true;
                        continue;
                    case 88:
                        instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        instance.hasIsNew = true;
                        continue;
                    case 96:
                        instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        instance.hasDirty = true;
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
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
        /// Same field table as the unbounded reader, but bounded by the length prefix, which is how
        /// ActionNewsList reads each embedded news entry.
        /// </summary>
        public static ActionNews DeserializeLengthDelimited(System.IO.Stream stream, ActionNews instance)
        {
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                
                    // Putting the default case first changes nothing, because C# switch matches by
                    // value and not by position. Known keys still go to their cases.
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 8:
                        instance.Id = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasId = true;
                        continue;
                    case 16:
                        instance.Cid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasCid = true;
                        continue;
                    case 24:
                        instance.Otherid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasOtherid = true;
                        continue;
                    case 32:
                        instance.Actiontype = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasActiontype = true;
                        continue;
                    case 40:
                        instance.Para1 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasPara1 = true;
                        continue;
                    case 48:
                        instance.Para2 = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasPara2 = true;
                        continue;
                    case 58:
                        instance.Parastr = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadString(stream);
                        instance.hasParastr = true;
                        continue;
                    case 64:
                        instance.Timestamp = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasTimestamp = true;
                        continue;
                    case 80:
                        instance.Exist = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        instance.hasExist = true;
                        continue;
                    case 88:
                        instance.IsNew = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        instance.hasIsNew = true;
                        continue;
                    case 96:
                        instance.Dirty = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
                        instance.hasDirty = true;
                        continue;
                }
            }
            if (stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        /// <summary>
        /// Writes every scalar field in field-number order, including zero and false values, so the
        /// output length depends on the values and not on the has-flags. For example, Id = 300
        /// becomes byte 8 followed by the varint bytes 0xAC 0x02 (300 = 2*128 + 44, low group 44
        /// with the continuation bit set is 0xAC).
        /// </summary>
        public static void Serialize(System.IO.Stream stream, ActionNews instance)
        {
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Id);
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Cid);
            stream.WriteByte(24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Otherid);
            stream.WriteByte(32);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Actiontype);
            stream.WriteByte(40);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Para1);
            stream.WriteByte(48);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Para2);
            // Only a null Parastr is omitted. An empty string is still written, as key 58 followed
            // by length 0.
            if (instance.Parastr != null)
            {
                stream.WriteByte(58);
                // The string is encoded to UTF-8 first. WriteBytes then writes the byte count
                // before the bytes, so the prefix counts bytes, not characters.
                SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBytes(stream, System.Text.Encoding.UTF8.GetBytes(instance.Parastr));
            }
            stream.WriteByte(64);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Timestamp);
            // The booleans go last, under keys 80, 88 and 96.
            stream.WriteByte(80);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Exist);
            stream.WriteByte(88);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.IsNew);
            stream.WriteByte(96);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.Dirty);
        }
        
        public static byte[] SerializeToBytes(ActionNews instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
    }
    
    /// <summary>
    /// Wrapper holding a repeated ActionNews as field 1. Each entry is embedded with a length
    /// prefix so that entries with different byte lengths can follow one another.
    /// </summary>
    public class ActionNewsList
    {
        public const int NewsFieldID = 1;
        
        private System.Collections.Generic.List<ActionNews> _News;
        /// <summary>
        /// Never null after either deserializer has run. On input, null or empty both produce no
        /// output.
        /// </summary>
        public System.Collections.Generic.List<ActionNews> News
        {
            get { return _News; }
            set { _News = value; }
        }
        public bool hasNews;
        
        public ActionNewsList()
        {
        }

        public static ActionNewsList Deserialize(System.IO.Stream stream)
        {
            var instance = new ActionNewsList();
            Deserialize(stream, instance);
            return instance;
        }

        public static ActionNewsList DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new ActionNewsList();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static ActionNewsList Deserialize(byte[] buffer)
        {
            var instance = new ActionNewsList();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static ActionNewsList Deserialize(byte[] buffer, ActionNewsList instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Reads news entries until end of stream. They are appended to any list the instance
        /// already holds.
        /// </summary>
        public static ActionNewsList Deserialize(System.IO.Stream stream, ActionNewsList instance)
        {
            if (instance.News == null)
                instance.News = new System.Collections.Generic.List<ActionNews>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    case 10:
                        // The nested call reads this entry's length prefix and stops exactly at
                        // its end, leaving the stream on the next key byte of this list.
                        instance.News.Add(ActionNews.DeserializeLengthDelimited(stream));
                        instance.hasNews = true;
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        
        public static ActionNewsList DeserializeLengthDelimited(System.IO.Stream stream, ActionNewsList instance)
        {
            if (instance.News == null)
                instance.News = new System.Collections.Generic.List<ActionNews>();
            // The outer limit covers the whole list body. Each inner entry must end at or before
            // it, or the final Position check throws.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 10:
                        instance.News.Add(ActionNews.DeserializeLengthDelimited(stream));
                        instance.hasNews = true;
                        continue;
                }
            }
            // Position past the limit means the last entry's declared length reached beyond the
            // list's own declared length.
            if (stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        /// <summary>
        /// Writes one key-10 record per entry. An entry with a null Parastr takes fewer bytes,
        /// which is why each length is measured instead of assumed.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, ActionNewsList instance)
        {
            if (instance.News != null)
            {
                foreach (var element in instance.News)
                {
                    stream.WriteByte(10);
                    using (var ms = new System.IO.MemoryStream())
                    {
                        ActionNews.Serialize(ms, element);
                        // The length is measured from the scratch stream after
                        // ActionNews.Serialize has filled it. For example, an entry of 23 bytes
                        // gets the single prefix byte 23 because it is below 128.
                        uint ms_length = (uint)ms.Length;
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ms_length);
                        stream.Write(ms.GetBuffer(), 0, (int)ms_length);
                    }
                }
            }
        }

        /// <summary>
        /// Output of this method can be read back with Deserialize(byte[]), which treats the whole
        /// array as the list body without a prefix.
        /// </summary>
        public static byte[] SerializeToBytes(ActionNewsList instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
    }
    
    /// <summary>
    /// Wrapper holding a repeated MsgFriend as field 1. Reading and writing each element is left to
    /// MsgFriend's own length-delimited methods.
    /// </summary>
    public class MsgFriendList
    {
        public const int FriendListFieldID = 1;
        
        private System.Collections.Generic.List<MsgFriend> _FriendList;
        /// <summary>
        /// Null until a deserializer runs or a caller assigns it. Serialize skips a null list
        /// without error.
        /// </summary>
        public System.Collections.Generic.List<MsgFriend> FriendList
        {
            get { return _FriendList; }
            set { _FriendList = value; }
        }
        /// <summary>
        /// True only when at least one friend entry was read. An empty list on the wire and no
        /// field at all both leave it false.
        /// </summary>
        public bool hasFriendList;
        
        public MsgFriendList()
        {
        }

        public static MsgFriendList Deserialize(System.IO.Stream stream)
        {
            var instance = new MsgFriendList();
            Deserialize(stream, instance);
            return instance;
        }

        public static MsgFriendList DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new MsgFriendList();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static MsgFriendList Deserialize(byte[] buffer)
        {
            var instance = new MsgFriendList();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static MsgFriendList Deserialize(byte[] buffer, MsgFriendList instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// The unbounded form: only end of stream ends it, and unknown fields are skipped by wire
        /// type.
        /// </summary>
        public static MsgFriendList Deserialize(System.IO.Stream stream, MsgFriendList instance)
        {
            if (instance.FriendList == null)
                instance.FriendList = new System.Collections.Generic.List<MsgFriend>();
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    case 10:
                        // Each key 10 adds exactly one friend, in wire order.
                        instance.FriendList.Add(MsgFriend.DeserializeLengthDelimited(stream));
                        instance.hasFriendList = true;
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                }
            }
            return instance;
        }
        
        public static MsgFriendList DeserializeLengthDelimited(System.IO.Stream stream, MsgFriendList instance)
        {
            if (instance.FriendList == null)
                instance.FriendList = new System.Collections.Generic.List<MsgFriend>();
            // Reads the body length and fixes the end offset before looping, so nested friend
            // entries can be checked against it.
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 10:
                        instance.FriendList.Add(MsgFriend.DeserializeLengthDelimited(stream));
                        instance.hasFriendList = true;
                        continue;
                }
            }
            // Rejects any parse that consumed bytes past the declared body.
            if (stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        public static void Serialize(System.IO.Stream stream, MsgFriendList instance)
        {
            if (instance.FriendList != null)
            {
                foreach (var element in instance.FriendList)
                {
                    // One key byte, a length varint and the body for each friend. An empty list
                    // writes nothing.
                    stream.WriteByte(10);
                    using (var ms = new System.IO.MemoryStream())
                    {
                        MsgFriend.Serialize(ms, element);
                        uint ms_length = (uint)ms.Length;
                        SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ms_length);
                        // Copies only the measured length from the scratch buffer's internal
                        // array.
                        stream.Write(ms.GetBuffer(), 0, (int)ms_length);
                    }
                }
            }
        }

        public static byte[] SerializeToBytes(MsgFriendList instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
    }
    
    /// <summary>
    /// Two-field message with unsigned varints: Itemid as field 1 (key 8) and Itemnum as field 2
    /// (key 16).
    /// </summary>
    public class BuyItem
    {
        public const int ItemidFieldID = 1;
        public const int ItemnumFieldID = 2;
        
        private uint _Itemid;
        public uint Itemid
        {
            get { return _Itemid; }
            set { _Itemid = value; }
        }
        /// <summary>
        /// Set only when key 8 is read. Serialize still writes Itemid when this is false.
        /// </summary>
        public bool hasItemid;
        
        private uint _Itemnum;
        public uint Itemnum
        {
            get { return _Itemnum; }
            set { _Itemnum = value; }
        }
        public bool hasItemnum;
        
        public BuyItem()
        {
        }

        public static BuyItem Deserialize(System.IO.Stream stream)
        {
            var instance = new BuyItem();
            Deserialize(stream, instance);
            return instance;
        }

        public static BuyItem DeserializeLengthDelimited(System.IO.Stream stream)
        {
            var instance = new BuyItem();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }
        
        public static BuyItem Deserialize(byte[] buffer)
        {
            var instance = new BuyItem();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        public static BuyItem Deserialize(byte[] buffer, BuyItem instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }
        
        /// <summary>
        /// Same key dispatch as ActionNews but with just two known keys. Anything else is skipped,
        /// except field number 0, which throws.
        /// </summary>
        public static BuyItem Deserialize(System.IO.Stream stream, BuyItem instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;
                
                switch (keyByte)
                {
                
                    case 8:
                        // A negative value cannot arrive here, since the field is read as an
                        // unsigned 32-bit varint.
                        instance.Itemid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemid = true;
                        continue;
                    case 16:
                        instance.Itemnum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemnum = true;
                        continue;
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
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
        /// Used when a BuyItem is embedded with a length prefix. Reading stops at the
        /// prefix-derived limit.
        /// </summary>
        public static BuyItem DeserializeLengthDelimited(System.IO.Stream stream, BuyItem instance)
        {
            long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (stream.Position < limit)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();
                
                switch (keyByte)
                {
                
                    default:
                        var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                        uint field = key.Field;
                        if (field == 0)
                            throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
                        SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                        continue;
                    case 8:
                        instance.Itemid = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemid = true;
                        continue;
                    case 16:
                        instance.Itemnum = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
                        instance.hasItemnum = true;
                        continue;
                }
            }
            // A value that ran over the limit fails here instead of being accepted.
            if (stream.Position != limit)
                throw new System.InvalidOperationException("Read past max limit");
            return instance;
        }
        
        /// <summary>
        /// Both fields are always written, so the smallest output is 4 bytes. For example, Itemid =
        /// 7 and Itemnum = 2 give 08 07 10 02, while values of 128 or more take two or more varint
        /// bytes each.
        /// </summary>
        public static void Serialize(System.IO.Stream stream, BuyItem instance)
        {
            stream.WriteByte(8);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Itemid);
            stream.WriteByte(16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, instance.Itemnum);
        }
        
        /// <summary>
        /// Returns a new array of exactly the serialized bytes, with no length prefix in front.
        /// </summary>
        public static byte[] SerializeToBytes(BuyItem instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }
        
    }
    #endregion
    
}

#pragma warning restore 1591, 0612, 3021
