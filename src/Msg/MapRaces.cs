/*
 * Converts a MapRaces record, a list of race ids plus one number, to and from the protocol buffers
 * wire format. Both deserialize paths first make sure Raceids exists, then read key by key. Key 8
 * appends one id, key 16 sets RandomNum, and any other field is skipped. The length-delimited path
 * also stops at the prefixed length. Serialize writes the ids in list order, each under its own
 * key, before RandomNum.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using SilentOrbit.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace Msg {

  public class MapRaces {
    public const int RaceidsFieldID = 1;
    public const int RandomNumFieldID = 2;

    public bool hasRaceids;
    public bool hasRandomNum;

    public MapRaces() {
    }

    public static MapRaces Deserialize(System.IO.Stream stream) {
      MapRaces instance = new MapRaces();
      Deserialize(stream, instance);
      return instance;
    }

    public static MapRaces DeserializeLengthDelimited(System.IO.Stream stream) {
      MapRaces instance = new MapRaces();
      DeserializeLengthDelimited(stream, instance);
      return instance;
    }

    public static MapRaces Deserialize(byte[] buffer) {
      MapRaces instance = new MapRaces();
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer)) {
        Deserialize(ms, instance);
      }
      return instance;
    }

    public static MapRaces Deserialize(byte[] buffer, MapRaces instance) {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer)) {
        Deserialize(ms, instance);
      }
      return instance;
    }

    /// <summary>
    /// Parsing into an instance whose Raceids already holds values appends to them rather than
    /// replacing them. After any parse Raceids is non-null, even for an empty stream.
    /// </summary>
    public static MapRaces Deserialize(System.IO.Stream stream, MapRaces instance) {
      if (instance.Raceids == null) {
        instance.Raceids = new scg::List<uint>();
      }
      while (true) {
        int keyByte = stream.ReadByte();
        if (keyByte == -1) {
          break;
        }
        switch (keyByte) {
          case 8:
            // Each id arrives under its own key 8, so the bytes 8, 5, 8, 7 yield the list [5, 7].
            // Only this form is added; any other key for field 1 goes to SkipKey.
            instance.Raceids.Add(ProtocolParser.ReadUInt32(stream));
            instance.hasRaceids = true;
            continue;
          case 16:
            instance.RandomNum = ProtocolParser.ReadUInt32(stream);
            instance.hasRandomNum = true;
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

    public static MapRaces DeserializeLengthDelimited(System.IO.Stream stream, MapRaces instance) {
      if (instance.Raceids == null) {
        instance.Raceids = new scg::List<uint>();
      }
      // Limit is the absolute end offset: the varint length prefix plus the position just after
      // that prefix.
      long limit = ProtocolParser.ReadUInt32(stream);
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
        switch (keyByte) {
          case 8:
            instance.Raceids.Add(ProtocolParser.ReadUInt32(stream));
            instance.hasRaceids = true;
            continue;
          case 16:
            instance.RandomNum = ProtocolParser.ReadUInt32(stream);
            instance.hasRandomNum = true;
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
    /// A null list and an empty list both write nothing for field 1, and both read back as an empty
    /// list. RandomNum is written even when it is 0.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, MapRaces instance) {
      if (instance.Raceids != null) {
        foreach (uint raceid in instance.Raceids) {
          stream.WriteByte((byte)8);
          ProtocolParser.WriteUInt32(stream, raceid);
        }
      }
      stream.WriteByte((byte)16);
      ProtocolParser.WriteUInt32(stream, instance.RandomNum);
    }

    public static byte[] SerializeToBytes(MapRaces instance) {
      using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
        Serialize(ms, instance);
        return ms.ToArray();
      }
    }

    #region Properties
    public scg::List<uint> Raceids { get; set; }
    public uint RandomNum { get; set; }
    #endregion
  }
}

#endregion Designer generated code
