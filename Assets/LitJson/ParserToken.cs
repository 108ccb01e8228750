using System;

namespace LitJson
{
	/// <summary>
	/// Starts at Char.MaxValue + 1, 65536, so no token value collides with a single character code.
	/// </summary>
	internal enum ParserToken
	{
		// Parser Rules
		None            = System.Char.MaxValue + 1,
		Number,
		True,
		False,
		Null,
		CharSeq,
		// Single char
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

		// End of input
		End,

		// The empty rule
		Epsilon
	}
}
