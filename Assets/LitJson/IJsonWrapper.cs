/*
 * Declares the JSON value kinds and the contract for a value that can act as a list, dictionary or
 * ordered dictionary, report its kind, get or set primitive values and write itself as JSON either
 * to a string or into a given writer.
 */
using System.Collections;
using System.Collections.Specialized;

namespace LitJson
{
	public enum JsonType
	{
		None,

		Object,
		Array,
		String,
		Natural,
		Real,
		Boolean
	}

	public interface IJsonWrapper : IEnumerable, IList, ICollection,
									IDictionary, IOrderedDictionary
	{
		bool IsObject { get; }
		bool IsArray  { get; }
		bool IsString { get; }
		bool IsNatural { get; }
		bool IsReal    { get; }
		bool IsBoolean { get; }

		JsonType GetJsonType ();
		string GetString  ();
		long   GetNatural ();
		double GetReal    ();
		bool   GetBoolean ();

		void SetJsonType (JsonType type);
		void SetString  (string val);
		void SetNatural (long val);
		void SetReal    (double val);
		void SetBoolean (bool val);

		string ToJson ();
		void   ToJson (JsonWriter writer);
	}
}
