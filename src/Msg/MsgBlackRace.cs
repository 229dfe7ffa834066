/*
 * Converts an MsgBlackRace record holding a single unsigned Id to and from the protocol buffers
 * wire format. Every deserialize overload reaches one of two loops that take key 8 as Id and skip
 * any other field. The length-delimited loop is bounded by a leading byte count. Serialize and
 * SerializeToBytes write the reverse.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using SilentOrbit.ProtocolBuffers;

namespace Msg {

  public class MsgBlackRace {
    public const int IdFieldID = 1;

    public bool hasId;

    public MsgBlackRace() {
    }

    public static MsgBlackRace Deserialize(System.IO.Stream stream) {
      MsgBlackRace instance = new MsgBlackRace();
      Deserialize(stream, instance);
      return instance;
    }

    public static MsgBlackRace DeserializeLengthDelimited(System.IO.Stream stream) {
      MsgBlackRace instance = new MsgBlackRace();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static MsgBlackRace Deserialize(byte[] buffer) {
      MsgBlackRace instance = new MsgBlackRace();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer)) {
        Deserialize(ms, instance);
      }
      return instance;
    }

    public static MsgBlackRace Deserialize(byte[] buffer, MsgBlackRace instance) {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer)) {
        Deserialize(ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// An empty stream is a valid message: the loop ends at once, leaving Id at its prior value, so
    /// a new instance keeps Id 0 and hasId false.
    /// </summary>
    public static MsgBlackRace Deserialize(System.IO.Stream stream, MsgBlackRace instance) {
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        // Key byte 8 is field 1 as a varint. If Id appears twice, the later value wins.
        if (keyByte == 8) {
          instance.Id = ProtocolParser.ReadUInt32(stream);
          instance.hasId = true;
          continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0) {
          throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    public static MsgBlackRace DeserializeLengthDelimited(System.IO.Stream stream, MsgBlackRace instance) {
      long limit = ProtocolParser.ReadUInt32(stream);
      // Turns the length prefix into an absolute end offset, so the loop below stops exactly at
      // the end of this message and throws if a field runs past it.
      limit += stream.Position;
      while (true) {
        if (stream.Position >= limit) {
          if (stream.Position == limit) {
            break;
          }
          throw new System.InvalidOperationException("Read past max limit");
        }
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          throw new System.IO.EndOfStreamException();
        }
        if (keyByte == 8) {
          instance.Id = ProtocolParser.ReadUInt32(stream);
          instance.hasId = true;
          continue;
        }
        Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
        if (key.Field == 0) {
          throw new System.IO.IOException("Invalid field id: 0, something went wrong in the stream");
        }
        ProtocolParser.SkipKey(stream, key);
      }
      return instance;
    }

    /// <summary>
    /// Id is written even when it is 0, giving the two bytes 8, 0, so the output is never empty.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, MsgBlackRace instance) {
      stream.WriteByte((byte)8);
      ProtocolParser.WriteUInt32(stream, instance.Id);
    }

    public static byte[] SerializeToBytes(MsgBlackRace instance) {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    #region Properties
    public uint Id { get; set; }
    #endregion
  }
}

#endregion Designer generated code
