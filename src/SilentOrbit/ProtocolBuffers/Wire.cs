namespace SilentOrbit.ProtocolBuffers
{
    public enum Wire
    {
        /// <summary>
        /// Values must match the protobuf wire types held in a field key's low three bits.
        /// </summary>
        Varint = 0,
        Fixed64 = 1,
        LengthDelimited = 2, /* embedded messages, packed repeated fields, strings */
        Fixed32 = 5
    }
}
