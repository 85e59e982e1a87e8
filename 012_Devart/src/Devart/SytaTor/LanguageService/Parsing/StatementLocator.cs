using System;
using System.Collections.Generic;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.LanguageService.Oracle;

namespace Devart.SytaTor.LanguageService.Parsing
{
	/// <summary>
	/// Finds the statement a token index lies in. A '/' alone on its line always ends a statement;
	/// ';' ends it too, except in a PL/SQL unit (DECLARE, BEGIN, CREATE PROCEDURE/FUNCTION/PACKAGE/
	/// TRIGGER/TYPE), where it ends the inner statements, as the block words do.
	/// </summary>
	public static class StatementLocator
	{
		private static readonly HashSet<string> UnitKinds = new HashSet<string>(
			new[] { "PACKAGE", "PROCEDURE", "FUNCTION", "TRIGGER", "TYPE" }, StringComparer.OrdinalIgnoreCase);

		private static readonly HashSet<string> BlockWords = new HashSet<string>(
			new[] { "BEGIN", "DECLARE", "THEN", "ELSE", "LOOP", "EXCEPTION" }, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The statement around the token at index (tokens.Count for the end of the text): its
		/// first token and the index after its last one. isBlock: the statement is a PL/SQL unit.
		/// </summary>
		public static void FindStatement(IList<IToken> tokens, int index, out int first, out int end, out bool isBlock)
		{
			first = 0;
			isBlock = false;
			int i = 0;
			while (i < tokens.Count)
			{
				bool block = IsBlockStart(tokens, i);
				int next = i;
				while (next < tokens.Count && !IsEnd(tokens[next], block))
				{
					next++;
				}
				if (index <= next)
				{
					first = i;
					end = next;
					isBlock = block;
					return;
				}
				i = next + 1;
			}
			first = tokens.Count;
			end = tokens.Count;
		}

		/// <summary>
		/// Inside a PL/SQL unit (first to end): the inner statement around index, which starts after
		/// a ';', a block word, or the unit's header (up to its first IS or AS).
		/// </summary>
		public static void FindInnerStatement(IList<IToken> tokens, int first, int end, int index, out int innerFirst, out int innerEnd)
		{
			innerFirst = first;
			bool headerClosed = !IsWord(tokens[first], "CREATE");
			for (int i = first; i < index && i < end; i++)
			{
				IToken token = tokens[i];
				if (!headerClosed && (IsWord(token, "IS") || IsWord(token, "AS")))
				{
					headerClosed = true;
					innerFirst = i + 1;
				}
				else if (headerClosed && (token.Text == ";" || BlockWords.Contains(token.Text)))
				{
					innerFirst = i + 1;
				}
			}
			innerEnd = index;
			while (innerEnd < end && tokens[innerEnd].Text != ";" && !BlockWords.Contains(tokens[innerEnd].Text))
			{
				innerEnd++;
			}
		}

		private static bool IsBlockStart(IList<IToken> tokens, int i)
		{
			if (IsWord(tokens[i], "DECLARE") || IsWord(tokens[i], "BEGIN"))
			{
				return true;
			}
			if (!IsWord(tokens[i], "CREATE"))
			{
				return false;
			}
			for (int j = i + 1; j < tokens.Count && j < i + 6; j++)
			{
				if (UnitKinds.Contains(tokens[j].Text))
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsEnd(IToken token, bool block)
		{
			return token.Type == OracleTokens.Slash || (!block && token.Type == OracleTokens.Semicolon);
		}

		private static bool IsWord(IToken token, string word)
		{
			return string.Equals(token.Text, word, StringComparison.OrdinalIgnoreCase);
		}
	}
}
