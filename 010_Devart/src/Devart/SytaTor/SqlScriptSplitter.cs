using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.LanguageService.Oracle;

namespace Devart.SytaTor
{
	/// <summary>
	/// A statement of a script: its text and the lines it stands on (from 1).
	/// </summary>
	public class SqlStatement : ISqlStatement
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
	/// without ';'. The Oracle lexer reads over comments, string literals and quoted names;
	/// comments before a statement are left out of it.
	/// </summary>
	public static class SqlScriptSplitter
	{
		private static readonly Regex BlockStart = new Regex(@"^(BEGIN|DECLARE|CREATE\s+(OR\s+REPLACE\s+)?((NON)?EDITIONABLE\s+)?(PROCEDURE|FUNCTION|PACKAGE|TRIGGER|TYPE))\b", RegexOptions.IgnoreCase);

		public static IList<SqlStatement> Split(string script)
		{
			var statements = new List<SqlStatement>();
			var lineStarts = new List<int> { 0 };
			for (int i = script.IndexOf('\n'); i >= 0; i = script.IndexOf('\n', i + 1))
				lineStarts.Add(i + 1);
			int Offset(IToken token) => lineStarts[token.Start.Y] + token.Start.X;
			var head = new List<string>();
			IToken first = null, last = null;
			void End()
			{
				if (first != null)
					statements.Add(new SqlStatement(script.Substring(Offset(first), Offset(last) + last.Text.Length - Offset(first)), first.Start.Y + 1));
				first = null;
				head.Clear();
			}

			foreach (IToken token in new OracleTokenSourceProvider().GetTokens(script, true))
			{
				if (token.Type == OracleTokens.Slash || (token.Type == OracleTokens.Semicolon && !BlockStart.IsMatch(string.Join(" ", head))))
				{
					End();
					continue;
				}
				first = first ?? token;
				last = token;
				if (head.Count < 5)
					head.Add(token.Text);
			}
			End();
			return statements;
		}
	}
}
