/*
 * Splits text into tokens in one left-to-right pass. GetTokens skips whitespace and asks Scan for
 * the next token's type while Scan moves the position past it. GetTokens then records the token's
 * text, column and line. Lines are counted afterwards over the span just consumed, so block
 * comments and strings that hold newlines still keep the count right. Scan tries the token forms
 * in a fixed order, and that order settles starts that could fit more than one form.
 */
using System.Collections.Generic;
using System.Drawing;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.Shell.Core.Collections;

namespace Devart.SytaTor.LanguageService.Oracle
{
	/// <summary>
	/// The Oracle lexer: keywords, identifiers (plain, "quoted", &amp;substitution), numbers,
	/// strings ('…', N'…', q'[…]'), comments (-- and /* */), operators, and the statement
	/// delimiters ';' and a '/' alone on its line.
	/// </summary>
	public class OracleTokenSourceProvider : ITokenSourceProvider
	{
		public ISqlTokenSource GetTokens(StringListEx lines, bool skipComments)
		{
			return GetTokens(lines.Text, skipComments);
		}

		public ISqlTokenSource GetTokens(string text, bool skipComments)
		{
			// Null text is treated as empty, which gives a source holding only the end token.
			text = text ?? string.Empty;
			var tokens = new List<IToken>();
			int position = 0, line = 0, lineStart = 0;
			while (position < text.Length)
			{
				int start = position;
				if (char.IsWhiteSpace(text[position]))
				{
					position++;
				}
				else
				{
					int type = Scan(text, ref position, lineStart);
					// Skipped comments are still scanned, so the position moves past them.
					if (type != OracleTokens.Comment || !skipComments)
					{
						tokens.Add(new SqlToken(type, text.Substring(start, position - start), new Point(start - lineStart, line)));
					}
				}
				for (int i = start; i < position; i++)
				{
					if (text[i] == '\n')
					{
						line++;
						lineStart = i + 1;
					}
				}
			}
			// The end token sits just after the last character, on the last line.
			return new SqlTokenSource(tokens, new SqlToken(OracleTokens.Eof, string.Empty, new Point(position - lineStart, line), true));
		}

		private static int Scan(string text, ref int position, int lineStart)
		{
			char c = text[position];
			char next = At(text, position + 1);
			// A line comment stops before its line break, which is then handled as whitespace and
			// counted.
			if (c == '-' && next == '-')
			{
				while (position < text.Length && text[position] != '\r' && text[position] != '\n')
				{
					position++;
				}
				return OracleTokens.Comment;
			}
			if (c == '/' && next == '*')
			{
				int end = text.IndexOf("*/", position + 2);
				position = end < 0 ? text.Length : end + 2;
				return OracleTokens.Comment;
			}
			if (c == '"')
			{
				int end = text.IndexOf('"', position + 1);
				// A quoted identifier without a closing quote runs to the end of the text.
				position = end < 0 ? text.Length : end + 1;
				return OracleTokens.QuotedIdentifier;
			}
			// N'…', Q'…', NQ'…' before the plain words they begin like.
			int prefix = char.ToUpperInvariant(c) == 'N' ? 1 : 0;
			// For nq'[x]', prefix is 1, the q is at position + 1 and the quote at position + 2, so
			// the mark is read at position + 3.
			if (char.ToUpperInvariant(At(text, position + prefix)) == 'Q' && At(text, position + prefix + 1) == '\'')
			{
				ScanQuotedString(text, ref position, position + prefix + 2);
				return OracleTokens.String;
			}
			if (c == '\'' || (prefix == 1 && next == '\''))
			{
				position += prefix + 1;
				// A doubled quote is an escaped quote and is stepped over as a pair; the loop
				// stops on a single quote, so 'it''s' is one token.
				while (position < text.Length && !(text[position] == '\'' && At(text, position + 1) != '\''))
				{
					position += text[position] == '\'' ? 2 : 1;
				}
				// Min keeps an unclosed string at the end of the text.
				position = System.Math.Min(position + 1, text.Length);
				return OracleTokens.String;
			}
			// ".5" is read as a number, while a dot not followed by a digit is left to the
			// operator lookup.
			if (char.IsDigit(c) || (c == '.' && char.IsDigit(next)))
			{
				ScanNumber(text, ref position);
				return OracleTokens.Number;
			}
			if (char.IsLetter(c))
			{
				int start = position;
				SkipName(text, ref position);
				int keyword;
				// The lookup ignores case, so select and SELECT get the same keyword number; words
				// not in the table become identifiers.
				return OracleTokens.Numbers.TryGetValue(text.Substring(start, position - start), out keyword) ? keyword : OracleTokens.Identifier;
			}
			// The & must be followed by a letter, or by a second & and then a letter; otherwise it
			// falls through to the operator lookup.
			if (c == '&' && (char.IsLetter(next) || (next == '&' && char.IsLetter(At(text, position + 2)))))
			{
				position += next == '&' ? 2 : 1;
				SkipName(text, ref position);
				return OracleTokens.SubstitutionVariable;
			}
			if (c == ';')
			{
				position++;
				return OracleTokens.Semicolon;
			}
			// The slash counts as a script delimiter only when everything from the line start to
			// it, and from it to the newline, is whitespace; otherwise it is the division
			// operator.
			if (c == '/' && IsBlank(text, lineStart, position) && IsBlank(text, position + 1, LineEnd(text, position)))
			{
				position++;
				return OracleTokens.Slash;
			}
			int number;
			// Two-character operators are tried first, so "<=" is one token and not "<" followed
			// by "=".
			if (position + 1 < text.Length && OracleTokens.Numbers.TryGetValue(text.Substring(position, 2), out number))
			{
				position += 2;
				return number;
			}
			position++;
			// A character that names no token becomes Unknown.
			return OracleTokens.Numbers.TryGetValue(c.ToString(), out number) ? number : OracleTokens.Unknown;
		}

		/// <summary>
		/// q'X…X': the text ends at the closing mark followed by a quote; [, {, &lt; and ( close with
		/// their pair.
		/// </summary>
		private static void ScanQuotedString(string text, ref int position, int open)
		{
			// The mark is the character right after q'.
			char mark = At(text, open);
			int pair = "[{<(".IndexOf(mark);
			char close = pair < 0 ? mark : "]}>)"[pair];
			int end = open + 1;
			while (end < text.Length && !(text[end] == close && At(text, end + 1) == '\''))
			{
				end++;
			}
			// Adding 2 steps over the closing mark and the quote; Min keeps an unclosed string at
			// the end of the text.
			position = System.Math.Min(end + 2, text.Length);
		}

		private static void ScanNumber(string text, ref int position)
		{
			SkipDigits(text, ref position);
			// A dot followed by another dot is not taken, so in "1..5" the ".." is left for the
			// range operator.
			if (At(text, position) == '.' && At(text, position + 1) != '.')
			{
				position++;
				SkipDigits(text, ref position);
			}
			char c = char.ToUpperInvariant(At(text, position));
			// An exponent is taken only when digits follow E, optionally after a sign; in "1e"
			// only the "1" is read here.
			if (c == 'E' && (char.IsDigit(At(text, position + 1)) || ("+-".IndexOf(At(text, position + 1)) >= 0 && char.IsDigit(At(text, position + 2)))))
			{
				position += 2;
				SkipDigits(text, ref position);
				c = char.ToUpperInvariant(At(text, position));
			}
			// One trailing F or D is taken as part of the number.
			if (c == 'F' || c == 'D')
			{
				position++;
			}
		}

		private static void SkipDigits(string text, ref int position)
		{
			while (char.IsDigit(At(text, position)))
			{
				position++;
			}
		}

		private static void SkipName(string text, ref int position)
		{
			// Names continue through letters, digits, _, $ and #.
			while (char.IsLetterOrDigit(At(text, position)) || "_$#".IndexOf(At(text, position)) >= 0)
			{
				position++;
			}
		}

		private static int LineEnd(string text, int position)
		{
			// The line end is the newline's index; a \r before it is whitespace, so "/\r\n" still
			// counts as a lone slash.
			int end = text.IndexOf('\n', position);
			return end < 0 ? text.Length : end;
		}

		private static bool IsBlank(string text, int start, int end)
		{
			// An empty range counts as blank.
			for (int i = start; i < end; i++)
			{
				if (!char.IsWhiteSpace(text[i]))
				{
					return false;
				}
			}
			return true;
		}

		private static char At(string text, int position)
		{
			// Past the end this returns '\0', which is none of the letters, digits or marks
			// tested, so the lookaheads need no bounds checks.
			return position < text.Length ? text[position] : '\0';
		}
	}
}
