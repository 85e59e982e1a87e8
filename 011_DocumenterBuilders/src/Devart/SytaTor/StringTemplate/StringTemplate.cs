/*
 * Removes conditional blocks from a template in one pass. A regex built from the two marks finds
 * every if(name) and endif directive. A stack of keep flags decides whether the text before each
 * directive is copied, and the directives themselves are never copied. An unbalanced endif or if
 * throws FormatException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Devart.SytaTor.StringTemplate
{
	/// <summary>
	/// "#if(oracle11)#, i.VISIBILITY#endif#" keeps ", i.VISIBILITY" when oracle11 is true; blocks
	/// nest. An argument that is missing or not a true bool is false.
	/// </summary>
	internal class StringTemplate : IStringTemplate
	{
		public string Format(string text, IEnumerable<KeyValuePair<string, object>> args, char startMark, char endMark)
		{
			var values = new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> arg in args)
				values[arg.Key] = arg.Value;
			string start = Regex.Escape(startMark.ToString()), end = Regex.Escape(endMark.ToString());
			var directive = new Regex(start + @"(?:if\((\w+)\)|(endif))" + end);
			var result = new StringBuilder();
			var kept = new Stack<bool>();
			// The bottom true stands for text outside any block, and the endif check keeps it from
			// being popped.
			kept.Push(true);
			int position = 0;
			foreach (Match match in directive.Matches(text))
			{
				if (kept.Peek())
					result.Append(text, position, match.Index - position);
				position = match.Index + match.Length;
				if (match.Groups[2].Success)
				{
					if (kept.Count == 1)
						throw new FormatException("An endif without its if.");
					kept.Pop();
				}
				else
				{
					// A block is kept only if its parent is kept; with a = true and b = "yes",
					// #if(a)#x#if(b)#y#endif#z#endif# gives "xz".
					kept.Push(kept.Peek() && values.TryGetValue(match.Groups[1].Value, out object value) && value is bool flag && flag);
				}
			}
			if (kept.Count != 1)
				throw new FormatException("An if without its endif.");
			return result.Append(text, position, text.Length - position).ToString();
		}
	}
}
