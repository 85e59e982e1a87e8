using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Devart.SytaTor
{
	/// <summary>
	/// A statement of a script: its text and the lines it stands on (from 1).
	/// </summary>
	public class SqlStatement
	{
		public SqlStatement(string text, int line)
		{
			Text = text;
			Line = line;
			EndLine = line + text.Count(c => c == '\n');
		}

		public string Text { get; }

		public int Line { get; }

		public int EndLine { get; }
	}

	/// <summary>
	/// Splits an Oracle script the way its tools do: ';' ends a SQL statement and is left out; a
	/// PL/SQL block (BEGIN, DECLARE, CREATE [OR REPLACE] PROCEDURE, FUNCTION, PACKAGE, TRIGGER,
	/// TYPE) keeps its ';'s and ends at a line holding only '/', which also ends a statement left
	/// without ';'. Comments, string literals and quoted names are read over; comments before a
	/// statement are left out of it.
	/// </summary>
	public static class SqlScriptSplitter
	{
		private static readonly Regex BlockStart = new Regex(@"^(BEGIN|DECLARE|CREATE\s+(OR\s+REPLACE\s+)?((NON)?EDITIONABLE\s+)?(PROCEDURE|FUNCTION|PACKAGE|TRIGGER|TYPE))\b", RegexOptions.IgnoreCase);

		public static IList<SqlStatement> Split(string script)
		{
			var statements = new List<SqlStatement>();
			var text = new StringBuilder();
			int line = 1, startLine = 0;
			void End()
			{
				if (startLine > 0)
					statements.Add(new SqlStatement(text.ToString().Trim(), startLine));
				text.Clear();
				startLine = 0;
			}

			for (int i = 0; i < script.Length; )
			{
				if (i == 0 || script[i - 1] == '\n')
				{
					int eol = script.IndexOf('\n', i);
					eol = eol < 0 ? script.Length : eol;
					if (script.Substring(i, eol - i).Trim() == "/")
					{
						End();
						i = eol;
						continue;
					}
				}
				char c = script[i];
				int end = i + 1;
				bool comment = false;
				if (c == '-' && At(script, i + 1, '-'))
				{
					end = script.IndexOf('\n', i);
					end = end < 0 ? script.Length : end;
					comment = true;
				}
				else if (c == '/' && At(script, i + 1, '*'))
				{
					end = script.IndexOf("*/", i + 2);
					end = end < 0 ? script.Length : end + 2;
					comment = true;
				}
				else if (c == '\'' || c == '"')
				{
					while (end < script.Length && (script[end] != c || At(script, end + 1, c)))
						end += script[end] == c ? 2 : 1;
					end = end < script.Length ? end + 1 : end;
				}
				else if (c == ';' && !BlockStart.IsMatch(text.ToString()))
				{
					End();
					i++;
					continue;
				}
				if (startLine == 0 && !comment && !char.IsWhiteSpace(c))
					startLine = line;
				if (startLine > 0)
					text.Append(script, i, end - i);
				for (; i < end; i++)
					line += script[i] == '\n' ? 1 : 0;
			}
			End();
			return statements;
		}

		private static bool At(string script, int index, char c)
		{
			return index < script.Length && script[index] == c;
		}
	}
}
