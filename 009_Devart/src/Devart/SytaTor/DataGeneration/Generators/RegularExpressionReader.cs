/*
 * Compiles a regular expression once, in the constructor, into a tree of Action<StringBuilder>
 * closures by recursive descent. The chain is ReadAlternation, then ReadSequence, then
 * ReadQuantifier over ReadAtom, and ReadGroup recurses back into ReadAlternation. All readers
 * share the position cursor, which moves only during construction. Generate stores the caller's
 * Randomizer in a field and runs the root closure; the choice closures read that field at run
 * time, so each call draws from the Randomizer last passed in. Any syntax problem throws
 * ArgumentException carrying the pattern and position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Devart.SytaTor.DataGeneration.Randomizers;

namespace Devart.SytaTor.DataGeneration.Generators
{
	/// <summary>
	/// Reads a regular expression once and gives random texts that it matches: literals, escapes,
	/// classes ([a-z], [^...]), groups, alternatives and the quantifiers ?, *, +, {n}, {n,}, {n,m}.
	/// Besides these it reads the forms the generators' default expressions use: \D is a digit from
	/// 1 to 9, \h a hexadecimal digit, {,m} up to m times; '.' gives a point (the default number and
	/// date expressions use it for one, and it matches any character); anchors, \b and lookarounds
	/// give nothing. An unbounded quantifier repeats at most unboundedRepeat times more than its least.
	/// </summary>
	public class RegularExpressionReader
	{
		/// <summary>
		/// Extra repeats allowed for open-ended quantifiers: * gives 0..10, + gives 1..11 and {3,}
		/// gives 3..13.
		/// </summary>
		private const int unboundedRepeat = 10;
		private const string digits = "0123456789";
		private const string letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
		/// <summary>
		/// Characters 32 to 126, space through '~', 95 in all; negated classes draw from these.
		/// </summary>
		private static readonly string printable = new string(Enumerable.Range(32, 95).Select(c => (char)c).ToArray());

		private readonly string pattern;
		private readonly Action<StringBuilder> root;
		/// <summary>
		/// Read cursor shared by all Read methods; it rests just after the last consumed character.
		/// </summary>
		private int position;
		/// <summary>
		/// Set by each Generate call before the closures run, since they read the field rather than
		/// capture a value.
		/// </summary>
		private Randomizer random;

		/// <exception cref="ArgumentException">The expression is not well formed.</exception>
		public RegularExpressionReader(string pattern)
		{
			// A null pattern becomes empty, which yields a root that appends nothing, so Generate
			// returns an empty string.
			this.pattern = pattern ?? string.Empty;
			root = ReadAlternation();
			// Parsing ends early only at a ')' that no group opened; e.g. "a)b" fails at position
			// 1.
			if (position < this.pattern.Length)
			{
				throw Error();
			}
		}

		public string Generate(Randomizer random)
		{
			this.random = random;
			var text = new StringBuilder();
			root(text);
			return text.ToString();
		}

		private Action<StringBuilder> ReadAlternation()
		{
			// There is always at least one branch: "a|" has the branches "a" and empty, each
			// produced half of the time.
			var branches = new List<Action<StringBuilder>> { ReadSequence() };
			while (position < pattern.Length && pattern[position] == '|')
			{
				position++;
				branches.Add(ReadSequence());
			}
			if (branches.Count == 1)
			{
				return branches[0];
			}
			return text => branches[random.Next(0, branches.Count)](text);
		}

		private Action<StringBuilder> ReadSequence()
		{
			var items = new List<Action<StringBuilder>>();
			// Stops at '|' or ')' and leaves them for ReadAlternation or ReadGroup to consume.
			while (position < pattern.Length && pattern[position] != '|' && pattern[position] != ')')
			{
				items.Add(ReadQuantifier(ReadAtom()));
			}
			return text =>
			{
				foreach (var item in items)
				{
					item(text);
				}
			};
		}

		private Action<StringBuilder> ReadQuantifier(Action<StringBuilder> atom)
		{
			if (position >= pattern.Length)
			{
				return atom;
			}
			int min, max;
			switch (pattern[position])
			{
				case '?':
					min = 0;
					max = 1;
					position++;
					break;
				case '*':
					min = 0;
					max = unboundedRepeat;
					position++;
					break;
				case '+':
					min = 1;
					max = 1 + unboundedRepeat;
					position++;
					break;
				case '{':
					if (!TryReadBraces(out min, out max))
					{
						// An unreadable brace leaves position on '{', so the next ReadAtom takes
						// it as a literal: "a{x}" produces "a{x}".
						return atom;
					}
					break;
				default:
					return atom;
			}
			// Lazy and possessive marks change how a text is matched, not which texts match.
			if (position < pattern.Length && (pattern[position] == '?' || pattern[position] == '+'))
			{
				position++;
			}
			return text =>
			{
				// The count runs from min to max inclusive, and the atom runs again on each
				// repeat, so "[ab]{3}" can give "aba".
				int count = random.Next(min, max + 1);
				for (int i = 0; i < count; i++)
				{
					atom(text);
				}
			};
		}

		/// <summary>
		/// {n}, {n,}, {,m} or {n,m} at the position; anything else leaves the brace a literal.
		/// </summary>
		private bool TryReadBraces(out int min, out int max)
		{
			min = max = 0;
			int end = pattern.IndexOf('}', position);
			if (end < 0)
			{
				return false;
			}
			// The text between the braces is split on commas: "{2,5}" gives ["2","5"], and "{,3}"
			// gives ["","3"] with min left at 0.
			string[] bounds = pattern.Substring(position + 1, end - position - 1).Split(',');
			// Rejects more than one comma, as well as "{}" and "{,}", which have no bound at all.
			if (bounds.Length > 2 || bounds[0].Length == 0 && (bounds.Length == 1 || bounds[1].Length == 0))
			{
				return false;
			}
			// NumberStyles.None refuses signs and spaces, and TryParse fails on values beyond int,
			// so "{-1}" and "{ 2}" stay literal.
			if (bounds[0].Length > 0 && !int.TryParse(bounds[0], NumberStyles.None, CultureInfo.InvariantCulture, out min))
			{
				return false;
			}
			if (bounds.Length == 1)
			{
				max = min;
			}
			else if (bounds[1].Length == 0)
			{
				max = min + unboundedRepeat;
			}
			else if (!int.TryParse(bounds[1], NumberStyles.None, CultureInfo.InvariantCulture, out max) || max < min)
			{
				return false;
			}
			// Position moves past '}' only once the whole quantifier is valid.
			position = end + 1;
			return true;
		}

		private Action<StringBuilder> ReadAtom()
		{
			char c = pattern[position++];
			switch (c)
			{
				case '(':
					return ReadGroup();
				case '[':
					return Choose(ReadClass());
				case '^':
				case '$':
					return text => { };
				case '\\':
					return ReadEscape();
				// A quantifier with nothing before it, as in "*a" or the second star of "a**", is
				// an error.
				case '*':
				case '+':
				case '?':
					throw Error();
				// Every other character, including '.', '{', ']' and '}', stands for itself.
				default:
					return text => text.Append(c);
			}
		}

		private Action<StringBuilder> ReadGroup()
		{
			// False for lookarounds, whose content is still parsed and checked but emits nothing.
			bool produces = true;
			if (position < pattern.Length && pattern[position] == '?')
			{
				position++;
				if (position < pattern.Length && (pattern[position] == '=' || pattern[position] == '!'))
				{
					produces = false;
					position++;
				}
				else if (position + 1 < pattern.Length && pattern[position] == '<' && (pattern[position + 1] == '=' || pattern[position + 1] == '!'))
				{
					produces = false;
					position += 2;
				}
				else if (position < pattern.Length && (pattern[position] == '<' || pattern[position] == '\''))
				{
					char close = pattern[position] == '<' ? '>' : '\'';
					// Skips the group name up to its closing '>' or quote; when no close is found,
					// IndexOf's -1 plus one gives 0.
					position = pattern.IndexOf(close, position + 1) + 1;
					if (position == 0)
					{
						throw Error();
					}
				}
				else if (position < pattern.Length && pattern[position] == ':')
				{
					position++;
				}
			}
			Action<StringBuilder> inner = ReadAlternation();
			// A group that reaches the end without ')' is an error, e.g. "(ab".
			if (position >= pattern.Length || pattern[position] != ')')
			{
				throw Error();
			}
			position++;
			return produces ? inner : text => { };
		}

		/// <summary>
		/// The characters of a class, the '[' read.
		/// </summary>
		private string ReadClass()
		{
			// A leading '^' negates the class, so "[^^]" excludes only '^'.
			bool negated = position < pattern.Length && pattern[position] == '^';
			if (negated)
			{
				position++;
			}
			var chars = new StringBuilder();
			// A ']' right after '[' or '[^' is a member, not the end: "[]a]" gives ']' or 'a'.
			bool first = true;
			while (true)
			{
				if (position >= pattern.Length)
				{
					throw Error();
				}
				char c = pattern[position++];
				if (c == ']' && !first)
				{
					break;
				}
				first = false;
				string set;
				if (c == '\\')
				{
					set = ReadClassEscape();
				}
				else
				{
					set = c.ToString();
				}
				// Only a single character can start a range, and a '-' before ']' is literal:
				// "[a-]" gives 'a' or '-', and "[\d-x]" holds the digits, '-' and 'x'.
				if (set.Length == 1 && position + 1 < pattern.Length && pattern[position] == '-' && pattern[position + 1] != ']')
				{
					position++;
					char to = pattern[position++];
					if (to == '\\')
					{
						to = ReadClassEscape()[0];
					}
					// A reversed range such as "[z-a]" is an error.
					if (to < set[0])
					{
						throw Error();
					}
					for (char r = set[0]; r <= to; r++)
					{
						chars.Append(r);
					}
				}
				else
				{
					// Duplicates are kept, so they weigh the draw: "[a-ca]" holds "abca" and
					// yields 'a' half of the time.
					chars.Append(set);
				}
			}
			string members = chars.ToString();
			if (negated)
			{
				// Negation draws from the printable set minus the members, so "[^0-9]" leaves 85
				// characters.
				members = new string(printable.Where(p => members.IndexOf(p) < 0).ToArray());
			}
			// A class with nothing to draw, e.g. "[^ -~]", is an error.
			if (members.Length == 0)
			{
				throw Error();
			}
			return members;
		}

		private string ReadClassEscape()
		{
			if (position >= pattern.Length)
			{
				throw Error();
			}
			char c = pattern[position++];
			// Inside a class, \b is the backspace character rather than a boundary.
			return c == 'b' ? "\b" : EscapeSet(c) ?? EscapeChar(c).ToString();
		}

		private Action<StringBuilder> ReadEscape()
		{
			if (position >= pattern.Length)
			{
				throw Error();
			}
			char c = pattern[position++];
			// The boundaries and anchors \b, \B, \A, \z, \Z and \G emit nothing.
			if ("bBAzZG".IndexOf(c) >= 0)
			{
				return text => { };
			}
			string set = EscapeSet(c);
			if (set != null)
			{
				return Choose(set);
			}
			char literal = EscapeChar(c);
			return text => text.Append(literal);
		}

		private static string EscapeSet(char c)
		{
			switch (c)
			{
				case 'd':
					return digits;
				case 'D':
					return digits.Substring(1);
				case 'w':
					return letters + digits + "_";
				case 'W':
					// \W draws only from these eight characters: space and common punctuation.
					return " .,;:-!?";
				case 's':
					// \s yields only a space, never a tab or a newline.
					return " ";
				case 'S':
					return letters + digits;
				case 'h':
					return digits + "ABCDEF";
				default:
					return null;
			}
		}

		private char EscapeChar(char c)
		{
			switch (c)
			{
				case 't':
					return '\t';
				case 'n':
					return '\n';
				case 'r':
					return '\r';
				case 'f':
					return '\f';
				case 'v':
					return '\v';
				case 'e':
					return '\u001B';
				case '0':
					return '\0';
				case 'x':
					return ReadHex(2);
				case 'u':
					return ReadHex(4);
				// Any other escaped character stands for itself: "\." gives '.' and "\\" gives
				// '\'.
				default:
					return c;
			}
		}

		private char ReadHex(int length)
		{
			int code;
			// Needs exactly length hex digits, with no prefix or sign: "\x41" gives 'A', while
			// "\x4" at the end of the pattern is an error.
			if (position + length > pattern.Length || !int.TryParse(pattern.Substring(position, length), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
			{
				throw Error();
			}
			position += length;
			return (char)code;
		}

		private Action<StringBuilder> Choose(string set)
		{
			return text => text.Append(set[random.Next(0, set.Length)]);
		}

		private ArgumentException Error()
		{
			// Position is where reading had reached, usually just past the offending character.
			return new ArgumentException(string.Format(GeneratorsSR.RegularExpressionError, pattern, position));
		}
	}
}
