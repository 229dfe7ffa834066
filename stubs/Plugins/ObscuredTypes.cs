// Stand-in for CodeStage ACTk's ObscuredTypes: values held XOR-masked in memory that behave as the plain values.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    static class ObscuredKey
    {
        static readonly System.Random rng = new System.Random();
        internal static int Next() { lock (rng) return rng.Next(); }
    }

    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
    {
        /// <summary>
        /// This struct only masks the value. Unlike ACTk, it keeps no fake copy and reports no
        /// changed value to a cheating detector.
        /// </summary>
        int key, hidden;
        ObscuredInt(int value) { key = ObscuredKey.Next(); hidden = value ^ key; }
        int Value { get { return hidden ^ key; } }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public static ObscuredInt operator ++(ObscuredInt v) { return new ObscuredInt(v.Value + 1); }
        public static ObscuredInt operator --(ObscuredInt v) { return new ObscuredInt(v.Value - 1); }
        public bool Equals(ObscuredInt other) { return Value == other.Value; }
        public int CompareTo(ObscuredInt other) { return Value.CompareTo(other.Value); }
        public override bool Equals(object obj) { return obj is ObscuredInt && Equals((ObscuredInt)obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
        public string ToString(string format) { return Value.ToString(format); }
    }

    [Serializable]
    public struct ObscuredUInt : IEquatable<ObscuredUInt>, IComparable<ObscuredUInt>
    {
        uint key, hidden;
        ObscuredUInt(uint value) { key = (uint)ObscuredKey.Next(); hidden = value ^ key; }
        uint Value { get { return hidden ^ key; } }
        public static implicit operator ObscuredUInt(uint value) { return new ObscuredUInt(value); }
        public static implicit operator uint(ObscuredUInt value) { return value.Value; }
        public static ObscuredUInt operator ++(ObscuredUInt v) { return new ObscuredUInt(v.Value + 1); }
        public static ObscuredUInt operator --(ObscuredUInt v) { return new ObscuredUInt(v.Value - 1); }
        public bool Equals(ObscuredUInt other) { return Value == other.Value; }
        public int CompareTo(ObscuredUInt other) { return Value.CompareTo(other.Value); }
        public override bool Equals(object obj) { return obj is ObscuredUInt && Equals((ObscuredUInt)obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
        public string ToString(string format) { return Value.ToString(format); }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IComparable<ObscuredFloat>
    {
        int key, hidden;
        ObscuredFloat(float value) { key = ObscuredKey.Next(); hidden = BitConverter.SingleToInt32Bits(value) ^ key; }
        float Value { get { return BitConverter.Int32BitsToSingle(hidden ^ key); } }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.Value; }
        public static ObscuredFloat operator ++(ObscuredFloat v) { return new ObscuredFloat(v.Value + 1); }
        public static ObscuredFloat operator --(ObscuredFloat v) { return new ObscuredFloat(v.Value - 1); }
        public bool Equals(ObscuredFloat other) { return Value.Equals(other.Value); }
        public int CompareTo(ObscuredFloat other) { return Value.CompareTo(other.Value); }
        public override bool Equals(object obj) { return obj is ObscuredFloat && Equals((ObscuredFloat)obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
        public string ToString(string format) { return Value.ToString(format); }
        public string ToString(string format, IFormatProvider provider) { return Value.ToString(format, provider); }
    }

    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        byte key, hidden;
        ObscuredBool(bool value) { key = (byte)(ObscuredKey.Next() | 1); hidden = (byte)((value ? 1 : 0) ^ key); }
        bool Value { get { return (hidden ^ key) != 0; } }
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.Value; }
        public bool Equals(ObscuredBool other) { return Value == other.Value; }
        public override bool Equals(object obj) { return obj is ObscuredBool && Equals((ObscuredBool)obj); }
        public override int GetHashCode() { return Value.GetHashCode(); }
        public override string ToString() { return Value.ToString(); }
    }
}
