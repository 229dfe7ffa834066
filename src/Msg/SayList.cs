/*
 * Carries a repeated list of Say records as field 1 of a protocol buffer message. Reading appends
 * each entry found under key 10, passing the stream to Say.DeserializeLengthDelimited, which stops
 * at that entry's own length prefix. Writing serializes each Say into a scratch stream first, so
 * that its length can be written before its bytes.
 */
namespace Msg
{
	public class SayList
	{
		public System.Collections.Generic.List<Say> Saylist { get; set; }
		public const int SaylistFieldID = 1;

		public bool hasSaylist;

		public SayList()
		{

		}

		public static SayList Deserialize(System.IO.Stream stream)
		{
			var instance = new SayList();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static SayList DeserializeLengthDelimited(System.IO.Stream stream)
		{
			var instance = new SayList();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static SayList Deserialize(byte[] buffer)
		{
			var instance = new SayList();
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static SayList Deserialize(byte[] buffer, SayList instance)
		{
			using(var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static SayList Deserialize(System.IO.Stream stream, SayList instance)
		{
			// The list is created when missing, so a deserialized SayList never has a null
			// Saylist, even with no entries. An existing list is appended to, not cleared, so
			// reusing an instance accumulates entries.
			if(instance.Saylist == null)
				instance.Saylist = new System.Collections.Generic.List<Msg.Say>();
			while(true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte==-1)
					break;
				switch(keyByte)
				{
					// 10 = 1 << 3 | 2 means field 1, length-delimited. Each occurrence adds one
					// element, so the order on the wire becomes the list order.
					case 10:
						instance.Saylist.Add(Msg.Say.DeserializeLengthDelimited(stream));
						instance.hasSaylist = true;
						continue;
				}

				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static SayList DeserializeLengthDelimited(System.IO.Stream stream, SayList instance)
		{
			if(instance.Saylist == null)
				instance.Saylist = new System.Collections.Generic.List<Msg.Say>();
			// This outer prefix covers all entries together. Each entry also carries its own inner
			// prefix, which Say checks against its own limit.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			long limit = stream.Position + length;
			while(true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte==-1)
					throw new System.IO.EndOfStreamException();

				switch(keyByte)
				{
					case 10:
						instance.Saylist.Add(Msg.Say.DeserializeLengthDelimited(stream));
						instance.hasSaylist = true;
						continue;
				}

				var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
				
				SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, SayList instance)
		{
			// A null or empty list writes nothing at all, so SerializeToBytes then returns an
			// empty array.
			if(instance.Saylist != null)
			{
				foreach(var elem in instance.Saylist)
				{
					stream.WriteByte(10);
					using(var msElemen = new System.IO.MemoryStream())
					{
						Msg.Say.Serialize(msElemen, elem);
						// The entry's size must be known before its bytes are written, which is
						// why the scratch stream is used. For example, a Say of 12 bytes goes out
						// as 0A 0C followed by those 12 bytes. GetBuffer can be longer than the
						// data, so only SizeOfElemen bytes are copied.
						uint SizeOfElemen = (uint)msElemen.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, SizeOfElemen);
						stream.Write(msElemen.GetBuffer(), 0, (int)SizeOfElemen);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(SayList instance)
		{
			using(var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
	
}
