/*
 * Key pairs a field number with a protobuf wire type, the two parts a key varint packs as (field
 * << 3) | wire type. KeyValue attaches a field's raw, unparsed bytes to such a key.
 */
using SilentOrbit.ProtocolBuffers;

namespace SilentOrbit.ProtocolBuffers
{
    /// <summary>
    /// Identifies a field in a protobuf message
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Field}-{WireType}")]
    public class Key
    {
        public Key(uint field, Wire wireType)
        {
            this.Field = field;
            this.WireType = wireType;
        }

        /// <summary>
        /// The Msg readers treat field number 0 as a corrupt stream and throw.
        /// </summary>
        public uint Field { get; set; }

        public Wire WireType { get; set; }

		public override string ToString ()
		{
			return string.Format ("[Key: {0}, {1}]", Field, WireType);
		}
    }
    
    /// <summary>
    /// Raw protobuf value in unparsed form
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Key}, Size={Value.Length}")]
    public class KeyValue
    {
        public KeyValue(Key key, byte[] value)
        {
            this.Key = key;
            this.Value = value;
        }

        public Key Key { get; set; }
        public byte[] Value { get; set; }

		public override string ToString ()
		{
			// Value must be non-null here, since its Length is read.
			return string.Format ("[KeyValue: {0}, {1}, {2} bytes]", Key.Field, Key.WireType, Value.Length);
		}
    }
}
