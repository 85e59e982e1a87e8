/*
 * Token kinds as bit flags, so they can be combined.
 */
using System;

namespace Devart.SytaTor.LanguageService.Lexer
{
	[Flags]
	public enum TokenCategory
	{
		None = 0,
		Keyword = 1,
		Identifier = 2,
		Literal = 4,
		Operator = 8,
		Delimiter = 16,
		Comment = 32
	}
}
