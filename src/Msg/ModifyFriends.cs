/*
 * Reads and writes a message whose only field, number 1, is repeated and carries length-delimited
 * MsgFriend records kept in the Friend list. Both readers create the list if it is null and append
 * one element per key 10. Each element is handed to MsgFriend.DeserializeLengthDelimited, which
 * consumes that element's own length prefix and stops at its end. Serialize reverses this: it
 * buffers each element to learn its size, then writes key, length and bytes.
 */
using System;
namespace Msg
{
	public class ModifyFriends
	{
		public const int FriendFieldID = 1;

		public ModifyFriends ()
		{
		}
		public System.Collections.Generic.List<MsgFriend> Friend { get; set; }

		/// <summary>
		/// Becomes true once at least one element has been read. Parsing a message with no elements
		/// leaves it false and the list empty.
		/// </summary>
		public bool hasFriend;
		public static ModifyFriends Deserialize(System.IO.Stream stream)
		{
			var instance = new ModifyFriends();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static ModifyFriends DeserializeLengthDelimited(System.IO.Stream stream)
		{
			ModifyFriends instance = new ModifyFriends();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static ModifyFriends Deserialize(byte[] buffer)
		{
			var instance = new ModifyFriends();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Elements are appended to any list the instance already holds, so reusing an instance
		/// accumulates friends rather than replacing them.
		/// </summary>
		public static ModifyFriends Deserialize(byte[] buffer, ModifyFriends instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		public static ModifyFriends Deserialize(System.IO.Stream stream, ModifyFriends instance)
		{
			if(instance.Friend == null)
				instance.Friend = new System.Collections.Generic.List<MsgFriend>();
			while(true)
			{
				int field = stream.ReadByte();
				if(field == -1)
					break;
				switch(field)
				{
					case 0:
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream"); 
					default:
					// 10 is field 1 with wire type 2 (length-delimited). The element's length
					// prefix is read inside MsgFriend, not here.
					if(field == 10){
						instance.Friend.Add(MsgFriend.DeserializeLengthDelimited(stream));
						instance.hasFriend = true;
						continue;
					}
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static ModifyFriends DeserializeLengthDelimited(System.IO.Stream stream, ModifyFriends instance)
		{
			if(instance.Friend == null)
				instance.Friend = new System.Collections.Generic.List<MsgFriend>();
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			// This is the outer message's end offset. Each nested element stops at its own smaller
			// limit, and the check below then compares the position against this one.
			limit += stream.Position;
			
			while(true)
			{
				if(stream.Position >= limit)
				{
					if(stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int field = stream.ReadByte();
				switch(field)
				{
					// End of stream before the outer length is used up means the message was
					// truncated.
					case -1: 
						throw new System.IO.EndOfStreamException(); 
					case 0:
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream"); 
					default:
					if(field == 10){
						instance.Friend.Add(MsgFriend.DeserializeLengthDelimited(stream));
						instance.hasFriend = true;
						continue;
					}
					var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)field, stream);
					if(key.Field == 0)
						throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
					
					SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}

		public static void Serialize(System.IO.Stream stream, ModifyFriends instance)
		{
			// A null list and an empty list both write zero bytes, and either reads back as an
			// empty list.
			if(instance.Friend != null)
			{
				foreach(var elem in instance.Friend)
				{
					// Each element repeats key 0x0a, which is how a repeated field appears on the
					// wire.
					stream.WriteByte(0x0a);
					using (var ms = new System.IO.MemoryStream())
					{
						MsgFriend.Serialize(ms, elem);
						// The element is written to a temporary stream first because its varint
						// length must come before its bytes. An element that serializes to 20
						// bytes is emitted as 0a 14 followed by those 20 bytes.
						uint length = (uint)ms.Length;
						SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
						// GetBuffer exposes the internal array, which can be longer than the data,
						// so exactly length bytes are copied.
						stream.Write(ms.GetBuffer(), 0, (int)length);
					}
				}
			}
		}

		public static byte[] SerializeToBytes(ModifyFriends instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
	}
}
