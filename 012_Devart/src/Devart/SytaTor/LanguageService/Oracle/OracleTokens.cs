/*
 * Builds, once, a token table indexed by token number and a name-to-number map derived from it.
 * Categories gets fixed slots for the special tokens, consecutive slots from 30 for the operators,
 * each numbered keyword at its own slot, and the reserved words from 1400 on. Every slot left
 * empty gets a nameless None entry, so indexing never returns null. Numbers is built from the
 * named entries. It relies on Categories, Operators, NumberedKeywords and ReservedWords being
 * initialized first, which their earlier declaration ensures because static fields initialize in
 * textual order.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.LanguageService.Oracle
{
	/// <summary>
	/// The Oracle token table: Categories[n] describes token number n. The keywords that the code
	/// compares against keep the numbers it uses; the other reserved words are numbered from 1400.
	/// </summary>
	public static class OracleTokens
	{
		public const int Eof = 0;
		public const int Comment = 1;
		public const int Number = 2;
		public const int String = 3;
		public const int Unknown = 4;
		public const int Identifier = 16;
		public const int Semicolon = 26;
		/// <summary>A '/' alone on its line: the end of a script block.</summary>
		public const int Slash = 27;
		public const int QuotedIdentifier = 75;
		/// <summary>A script's substitution variable, &amp;name or &amp;&amp;name.</summary>
		public const int SubstitutionVariable = 514;

		/// <summary>
		/// The 24 operators take slots 30 to 53, clear of the special tokens at 26, 27 and 75.
		/// </summary>
		private const int FirstOperator = 30;
		private const int FirstReservedWord = 1400;

		/// <summary>
		/// The position in this array sets the number: "(" is 30, "/" is 37 and "&lt;=" is 44.
		/// </summary>
		private static readonly string[] Operators =
		{
			"(", ")", ",", ".", "+", "-", "*", "/", "=", "<", ">", "<>", "!=", "^=", "<=", ">=", "||", ":=", "=>", "..", "**", "@", ":", "%"
		};

		/// <summary>
		/// These numbers must stay below 1400 and off the slots already used, or a later write
		/// would overwrite an entry.
		/// </summary>
		private static readonly Dictionary<string, int> NumberedKeywords = new Dictionary<string, int>
		{
			{ "AS", 128 }, { "BEGIN", 160 }, { "CREATE", 282 }, { "DELETE", 335 }, { "FUNCTION", 487 }, { "LOOP", 669 },
			{ "OF", 817 }, { "PACKAGE", 978 }, { "PROCEDURE", 1035 }, { "SET", 1177 }, { "TRIGGER", 1232 },
			{ "TRUNCATE", 1240 }, { "UPDATE", 1271 }, { "WHERE", 1304 }, { "WITH", 1313 }
		};

		// Oracle's SQL reserved words not numbered above, the PL/SQL block words, and FOLLOWS.
		private static readonly string[] ReservedWords = (
			"ACCESS ADD ALL ALTER AND ANY ASC AUDIT BETWEEN BY CHAR CHECK CLUSTER COLUMN COMMENT COMPRESS CONNECT " +
			"CURRENT DATE DECIMAL DEFAULT DESC DISTINCT DROP ELSE EXCLUSIVE EXISTS FILE FLOAT FOR FROM GRANT GROUP " +
			"HAVING IDENTIFIED IMMEDIATE IN INCREMENT INDEX INITIAL INSERT INTEGER INTERSECT INTO IS LEVEL LIKE LOCK " +
			"LONG MAXEXTENTS MINUS MLSLABEL MODE MODIFY NOAUDIT NOCOMPRESS NOT NOWAIT NULL NUMBER OFFLINE ON ONLINE " +
			"OPTION OR ORDER PCTFREE PRIOR PUBLIC RAW RENAME RESOURCE REVOKE ROW ROWID ROWNUM ROWS SELECT SESSION " +
			"SHARE SIZE SMALLINT START SUCCESSFUL SYNONYM SYSDATE TABLE THEN TO UID UNION UNIQUE USER VALIDATE " +
			"VALUES VARCHAR VARCHAR2 VIEW WHENEVER " +
			"CASE DECLARE END IF FOLLOWS WHEN ELSIF ARRAY").Split(' ');

		public static readonly TokenInfo[] Categories = CreateCategories();

		/// <summary>
		/// Token numbers by name (keywords and operators, in any case).
		/// </summary>
		internal static readonly Dictionary<string, int> Numbers = CreateNumbers();

		private static TokenInfo[] CreateCategories()
		{
			// The table ends just after the last reserved word; the highest numbered keyword,
			// 1313, fits below 1400.
			var table = new TokenInfo[FirstReservedWord + ReservedWords.Length];
			table[Eof] = new TokenInfo("<eof>", TokenCategory.None);
			table[Comment] = new TokenInfo("<comment>", TokenCategory.Comment);
			table[Number] = new TokenInfo("<number>", TokenCategory.Literal);
			table[String] = new TokenInfo("<string>", TokenCategory.Literal);
			table[Unknown] = new TokenInfo("<unknown>", TokenCategory.None);
			table[Identifier] = new TokenInfo("<identifier>", TokenCategory.Identifier);
			table[Semicolon] = new TokenInfo(";", TokenCategory.Delimiter);
			table[Slash] = new TokenInfo("<slash>", TokenCategory.Delimiter);
			table[QuotedIdentifier] = new TokenInfo("<quoted identifier>", TokenCategory.Identifier);
			table[SubstitutionVariable] = new TokenInfo("<substitution variable>", TokenCategory.Identifier);
			for (int i = 0; i < Operators.Length; i++)
			{
				table[FirstOperator + i] = new TokenInfo(Operators[i], TokenCategory.Operator);
			}
			foreach (KeyValuePair<string, int> keyword in NumberedKeywords)
			{
				table[keyword.Value] = new TokenInfo(keyword.Key, TokenCategory.Keyword);
			}
			for (int i = 0; i < ReservedWords.Length; i++)
			{
				table[FirstReservedWord + i] = new TokenInfo(ReservedWords[i], TokenCategory.Keyword);
			}
			for (int i = 0; i < table.Length; i++)
			{
				// Gaps get a nameless entry, which CreateNumbers skips.
				table[i] = table[i] ?? new TokenInfo(null, TokenCategory.None);
			}
			return table;
		}

		private static Dictionary<string, int> CreateNumbers()
		{
			// Names ignore case; a name that appears twice maps to its higher number because later
			// slots overwrite earlier ones.
			var numbers = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < Categories.Length; i++)
			{
				if (Categories[i].Name != null)
				{
					numbers[Categories[i].Name] = i;
				}
			}
			return numbers;
		}
	}
}
