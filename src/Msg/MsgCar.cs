/*
 * Holds up to five embedded messages: one CarsDB, one MsgEquipt, two ExtendVal and one MsgPark,
 * each written as a length-prefixed field with wire type 2. The readers pass each tag's payload to
 * the child type's DeserializeLengthDelimited, which consumes the prefix and stops at its limit,
 * leaving the stream on the next tag here. Serialize mirrors this by writing every non-null child
 * into a scratch MemoryStream, then emitting the tag, the length and the bytes. CarsData relies on
 * this type's length-delimited reader and on Serialize for each of its list entries.
 */
using System;
using System.IO;

using System.IO;

namespace Msg
{
	public class MsgCar
	{
		public MsgCar()
		{
		}
		//CarsDB Carsdb = 1;
		public bool hasCarsdb;
		/// <summary>
		/// Each child stays null until its tag is read or a caller assigns it; the has flag beside
		/// it is set only by the readers.
		/// </summary>
		public CarsDB Carsdb { get; set; }
		//MsgEquipt Equipt = 2;
		public bool hasEquipt;
		public MsgEquipt Equipt { get; set; }
		//ExtendVal ExtendSave = 3;
		public bool hasExtendSave;
		public ExtendVal ExtendSave { get; set; }
		//ExtendVal ExtendNew = 4;
		public bool hasExtendNew;
		public ExtendVal ExtendNew { get; set; }
		//MsgPark Park = 5;
		public bool hasPark;
		public MsgPark Park { get; set; }
		/// <summary>
		/// Each tag is the field number shifted left by three plus wire type 2, so fields 1 to 5
		/// become the tag bytes 10, 18, 26, 34 and 42.
		/// </summary>
		public const int CarsdbFieldID = 1;
		public const int EquiptFieldID = 2;
		public const int ExtendSaveFieldID = 3;
		public const int ExtendNewFieldID = 4;
		public const int ParkFieldID = 5;
		public static MsgCar Deserialize(System.IO.Stream stream)
		{
			MsgCar instance = new MsgCar();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static MsgCar DeserializeLengthDelimited(System.IO.Stream stream)
		{
			MsgCar instance = new MsgCar();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static MsgCar Deserialize(byte[] buffer)
		{
			MsgCar instance = new MsgCar();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		public static MsgCar Deserialize(byte[] buffer, MsgCar instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				return Deserialize(ms, instance);
		}
		
		/// <summary>
		/// Stops only at end of stream, so this message must be the last thing in the stream.
		/// </summary>
		public static MsgCar Deserialize(System.IO.Stream stream, MsgCar instance)
		{
			while (true)
			{
				int typebyte = stream.ReadByte();
				if (typebyte == -1)
					break;
				
				switch (typebyte)
				{
					
					case 10:
					{
						// When a child already exists, the new bytes are merged into it rather
						// than replacing it. Fields missing from this occurrence keep the values
						// from an earlier occurrence or from the caller's instance.
						if (instance.Carsdb == null)
							instance.Carsdb = Msg.CarsDB.DeserializeLengthDelimited(stream);
						else
							Msg.CarsDB.DeserializeLengthDelimited(stream, instance.Carsdb);
						instance.hasCarsdb = true;
						
						continue;
					}
					
					case 18:
					{
						if (instance.Equipt == null)
							instance.Equipt = Msg.MsgEquipt.DeserializeLengthDelimited(stream);
						else
							Msg.MsgEquipt.DeserializeLengthDelimited(stream, instance.Equipt);
						instance.hasEquipt = true;
						
						continue;
					}
					
					// ExtendSave and ExtendNew share the ExtendVal type and are told apart only by
					// their tags, 26 and 34.
					case 26:
					{
						if (instance.ExtendSave == null)
							instance.ExtendSave = Msg.ExtendVal.DeserializeLengthDelimited(stream);
						else
							Msg.ExtendVal.DeserializeLengthDelimited(stream, instance.ExtendSave);
						instance.hasExtendSave = true;
						
						continue;
					}
					
					case 34:
					{
						if (instance.ExtendNew == null)
							instance.ExtendNew = Msg.ExtendVal.DeserializeLengthDelimited(stream);
						else
							Msg.ExtendVal.DeserializeLengthDelimited(stream, instance.ExtendNew);
						instance.hasExtendNew = true;
						
						continue;
					}
					
					case 42:
					{
						if (instance.Park == null)
							instance.Park = Msg.MsgPark.DeserializeLengthDelimited(stream);
						else
							Msg.MsgPark.DeserializeLengthDelimited(stream, instance.Park);
						instance.hasPark = true;
						
						continue;
					}
					
					
					// An unknown key is decoded in full by ReadKey and skipped by its wire type; a
					// key with field 0 aborts the read.
					default:
					{
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)typebyte, stream);
						if (key.Field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						
						continue;
					}
						
				}
			}
			
			
			
			return instance;
		}
		
		public static MsgCar DeserializeLengthDelimited(System.IO.Stream stream, MsgCar instance)
		{
			// Each child read below consumes its own prefix and should finish inside this limit. A
			// child that runs past it is caught at the next check, which throws
			// InvalidOperationException.
			long limit = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					else
						throw new System.InvalidOperationException("Read past max limit");
				}
				int typebyte = stream.ReadByte();
				if (typebyte == -1)
					throw new System.IO.EndOfStreamException();
				
				switch (typebyte)
				{
					
					case 10:
					{
						if (instance.Carsdb == null)
							instance.Carsdb = Msg.CarsDB.DeserializeLengthDelimited(stream);
						else
							Msg.CarsDB.DeserializeLengthDelimited(stream, instance.Carsdb);
						instance.hasCarsdb = true;
						
						continue;
					}
					
					case 18:
					{
						if (instance.Equipt == null)
							instance.Equipt = Msg.MsgEquipt.DeserializeLengthDelimited(stream);
						else
							Msg.MsgEquipt.DeserializeLengthDelimited(stream, instance.Equipt);
						instance.hasEquipt = true;
						
						continue;
					}
					
					case 26:
					{
						if (instance.ExtendSave == null)
							instance.ExtendSave = Msg.ExtendVal.DeserializeLengthDelimited(stream);
						else
							Msg.ExtendVal.DeserializeLengthDelimited(stream, instance.ExtendSave);
						instance.hasExtendSave = true;
						
						continue;
					}
					
					case 34:
					{
						if (instance.ExtendNew == null)
							instance.ExtendNew = Msg.ExtendVal.DeserializeLengthDelimited(stream);
						else
							Msg.ExtendVal.DeserializeLengthDelimited(stream, instance.ExtendNew);
						instance.hasExtendNew = true;
						
						continue;
					}
					
					case 42:
					{
						if (instance.Park == null)
							instance.Park = Msg.MsgPark.DeserializeLengthDelimited(stream);
						else
							Msg.MsgPark.DeserializeLengthDelimited(stream, instance.Park);
						instance.hasPark = true;
						
						continue;
					}
					
					
					default:
					{
						
						SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)typebyte, stream);
						if (key.Field == 0)
							throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						
						continue;
					}
						
				}
			}
			
			
			
			return instance;
		}
		
		
		/// <summary>
		/// Only non-null children are written, in field order. A child with all defaults still
		/// costs a tag, a length and its body: a default CarsDB gives tag 10, length 26 and 26
		/// bytes, 28 bytes in all.
		/// </summary>
		public static void Serialize(System.IO.Stream stream, MsgCar instance)
		{
			if (instance.Carsdb != null)
			{
				
				stream.WriteByte(10);
				
				// The body is serialized into a scratch stream first because the length prefix
				// must come before it. WriteUInt32 writes that length as a varint, and WriteTo
				// then copies the buffered bytes after it.
				using (var ms = new System.IO.MemoryStream())
				{
					Msg.CarsDB.Serialize(ms, instance.Carsdb);
					uint length = (uint)ms.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					ms.WriteTo(stream);
				}
			}
			
			if (instance.Equipt != null)
			{
				
				stream.WriteByte(18);
				
				using (var ms = new System.IO.MemoryStream())
				{
					Msg.MsgEquipt.Serialize(ms, instance.Equipt);
					uint length = (uint)ms.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					ms.WriteTo(stream);
				}
			}
			
			if (instance.ExtendSave != null)
			{
				
				stream.WriteByte(26);
				
				using (var ms = new System.IO.MemoryStream())
				{
					Msg.ExtendVal.Serialize(ms, instance.ExtendSave);
					uint length = (uint)ms.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					ms.WriteTo(stream);
				}
			}
			
			if (instance.ExtendNew != null)
			{
				
				stream.WriteByte(34);
				
				using (var ms = new System.IO.MemoryStream())
				{
					Msg.ExtendVal.Serialize(ms, instance.ExtendNew);
					uint length = (uint)ms.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					ms.WriteTo(stream);
				}
			}
			
			if (instance.Park != null)
			{
				
				stream.WriteByte(42);
				
				using (var ms = new System.IO.MemoryStream())
				{
					Msg.MsgPark.Serialize(ms, instance.Park);
					uint length = (uint)ms.Length;
				SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					ms.WriteTo(stream);
				}
			}
			
		}
		
		/// <summary>
		/// Produces an unprefixed message; the length-prefixed form used inside a parent is built
		/// only by the parent's Serialize.
		/// </summary>
		public static byte[] SerializeToBytes(MsgCar instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}
		
	}
	
}
