/*
 * Tokens a JSON reader can report, from structure markers to primitive values.
 */
using System;

namespace LitJson
{
	public enum JsonToken
	{
		None,

		Null,
		ObjectStart,
		PropertyName,
		ObjectEnd,
		ArrayStart,
		ArrayEnd,
		Real,
		Natural,
		String,
		Boolean
	}
}
