/*
 * Shared LitJson declarations: token and value-type enums, delegate shapes for custom exporters,
 * importers and wrapper factories, the IJsonWrapper node contract, and the parser's internal
 * grammar symbols.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace LitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

	internal delegate void ExporterFunc(object obj, JsonWriter writer);
	public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

	internal delegate object ImporterFunc(object input);
	public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

	public delegate IJsonWrapper WrapperFactory();

	/// <summary>
	/// One wrapper can act as a JSON array through IList and as an object through
	/// IOrderedDictionary, which also allows access by position; the Is* flags and Get/Set pairs
	/// expose a scalar held in the same node.
	/// </summary>
	public interface IJsonWrapper : IList, IOrderedDictionary
	{
		bool IsArray   { get; }
		bool IsBoolean { get; }
		bool IsDouble  { get; }
		bool IsInt     { get; }
		bool IsLong    { get; }
		bool IsObject  { get; }
		bool IsString  { get; }

		bool     GetBoolean ();
		double   GetDouble ();
		int      GetInt ();
		JsonType GetJsonType ();
		long     GetLong ();
		string   GetString ();

		void SetBoolean  (bool val);
		void SetDouble   (double val);
		void SetInt      (int val);
		void SetJsonType (JsonType type);
		void SetLong     (long val);
		void SetString   (string val);

		string ToJson ();
		void   ToJson (JsonWriter writer);
	}

	public enum JsonToken
	{
		None,
		ObjectStart,
		PropertyName,
		ObjectEnd,
		ArrayStart,
		ArrayEnd,
		Int,
		Long,
		Double,
		String,
		Boolean,
		Null
	}

	public enum JsonType
	{
		None,
		Object,
		Array,
		String,
		Int,
		Long,
		Double,
		Boolean
	}

	internal enum ParserToken
	{
		/// <summary>
		/// Starting at 65536 keeps every grammar symbol above the char range 0 to 65535, so no
		/// symbol value equals a character code.
		/// </summary>
		None = 65536,
		Number,
		True,
		False,
		Null,
		CharSeq,
		Char,
		Text,
		Object,
		ObjectPrime,
		Pair,
		PairRest,
		Array,
		ArrayPrime,
		Value,
		ValueRest,
		String,
		End,
		Epsilon
	}

	internal struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
}
