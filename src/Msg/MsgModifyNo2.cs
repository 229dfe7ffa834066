/*
 * Serializes and parses a two-field message, unsigned Cmd and Value, in the protocol buffers wire
 * format with SilentOrbit's ProtocolParser. Byte-array and fresh-instance overloads route into one
 * of two stream readers: one runs to the end of the stream, the other is bounded by a length
 * prefix.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace Msg
{
	public class MsgModifyNo2
	{
		public MsgModifyNo2()
		{
		}

		public static MsgModifyNo2 Deserialize(System.IO.Stream stream)
		{
			MsgModifyNo2 instance = new MsgModifyNo2();
			Deserialize(stream, instance);
			return instance;
		}
		public static MsgModifyNo2 DeserializeLengthDelimited(System.IO.Stream stream)
		{
			MsgModifyNo2 instance = new MsgModifyNo2();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		public static MsgModifyNo2 Deserialize(byte[] buffer)
		{
			MsgModifyNo2 instance = new MsgModifyNo2();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Merges into the given instance: fields that are present overwrite, and absent ones keep
		/// their prior values and flags.
		/// </summary>
		public static MsgModifyNo2 Deserialize(byte[] buffer, MsgModifyNo2 instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}

		public static MsgModifyNo2 Deserialize(System.IO.Stream stream, MsgModifyNo2 instance)
		{
			// End of stream is the only normal exit, so the message must fill the rest of the
			// stream.
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					default:
						// Unmatched keys are read whole, checked for field number 0, then skipped
						// along with their payload.
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.Cmd = ProtocolParser.ReadUInt32(stream);
						instance.hasCmd = true;
						continue;
					case 16:
						instance.Value = ProtocolParser.ReadUInt32(stream);
						instance.hasValue = true;
						continue;
				}
			}

			return instance;
		}
		
		public static MsgModifyNo2 DeserializeLengthDelimited(System.IO.Stream stream, MsgModifyNo2 instance)
		{
			// Sets the end offset from the varint length prefix: length 4 with Position 1 after
			// the prefix gives limit 5.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				// Running out of bytes before limit throws, unlike the unbounded reader, which
				// treats -1 as completion.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte)
				{
					default:
						Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field = key.Field;
						if (field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						ProtocolParser.SkipKey(stream, key);
						continue;
					case 8:
						instance.Cmd = ProtocolParser.ReadUInt32(stream);
						instance.hasCmd = true;
						continue;
					case 16:
						instance.Value = ProtocolParser.ReadUInt32(stream);
						instance.hasValue = true;
						continue;
				}
			}
			// After the loop, Position can only be greater than limit here, which means a value
			// overran the declared length.
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
			
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, MsgModifyNo2 instance)
		{
			// Cmd goes first as key 8 and Value as key 16. Both are written even when zero,
			// regardless of the has flags.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt32(stream, instance.Cmd);
			stream.WriteByte(16);
			ProtocolParser.WriteUInt32(stream, instance.Value);
		}

		public static byte[] SerializeToBytes(MsgModifyNo2 instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public const int CmdFieldID = 1;

		uint _Cmd;
		public uint Cmd
		{
			get { return this._Cmd; }
			set { this._Cmd = value; }
		}
		public bool hasCmd;
		
		public const int ValueFieldID = 2;
		
		uint _Value;
		public uint Value
		{
			get { return this._Value; }
			set { this._Value = value; }
		}
		public bool hasValue;
	}
}
