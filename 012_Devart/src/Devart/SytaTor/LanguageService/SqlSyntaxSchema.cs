using System.Collections.Generic;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// A syntax schema over a token table (token number → name and category): what SQL completion
	/// asks of the lexer's tokens.
	/// </summary>
	public abstract class SqlSyntaxSchema : ISyntaxSchema
	{
		/// <summary>The quote mark that opens a delimited name.</summary>
		public const int QuotemarkSignifier = 26;

		/// <summary>The dot between the parts of a qualified name.</summary>
		public const int NameSeparatorSignifier = 27;

		/// <summary>The token table: entry n describes token number n.</summary>
		protected abstract TokenInfo[] Tokens { get; }

		public abstract int GetTokenNumber(string name);

		public abstract int GetTokenNumber(string name, int defaultNumber);

		/// <summary>
		/// True for the tokens that separate others: delimiters, operators and single unknown marks.
		/// </summary>
		public bool IsDelimiter(int tokenType)
		{
			TokenCategory category = GetCategory(tokenType);
			return (category & (TokenCategory.Delimiter | TokenCategory.Operator)) != TokenCategory.None || (category == TokenCategory.None && tokenType > 0);
		}

		public bool IsKeyword(int tokenType)
		{
			return (GetCategory(tokenType) & TokenCategory.Keyword) != TokenCategory.None;
		}

		public bool IsIdentifier(int tokenType)
		{
			return (GetCategory(tokenType) & TokenCategory.Identifier) != TokenCategory.None;
		}

		/// <summary>
		/// Whether a token's text carries the signifier: QuotemarkSignifier for a text that opens
		/// with a quote mark, NameSeparatorSignifier for the dot.
		/// </summary>
		public bool GetIsSignifier(string text, int signifier)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
			switch (signifier)
			{
				case QuotemarkSignifier:
					return text[0] == '"';
				case NameSeparatorSignifier:
					return text == ".";
				default:
					return false;
			}
		}

		/// <summary>
		/// The numbers of all keywords of the table.
		/// </summary>
		public IEnumerable<int> GetKeywords()
		{
			TokenInfo[] tokens = Tokens;
			for (int i = 0; i < tokens.Length; i++)
			{
				if (tokens[i] != null && tokens[i].Category == TokenCategory.Keyword)
				{
					yield return i;
				}
			}
		}

		/// <summary>
		/// The name of a token number; null if the table has none.
		/// </summary>
		public string GetTokenText(int tokenType)
		{
			TokenInfo[] tokens = Tokens;
			return tokenType >= 0 && tokenType < tokens.Length && tokens[tokenType] != null ? tokens[tokenType].Name : null;
		}

		private TokenCategory GetCategory(int tokenType)
		{
			TokenInfo[] tokens = Tokens;
			return tokenType >= 0 && tokenType < tokens.Length && tokens[tokenType] != null ? tokens[tokenType].Category : TokenCategory.None;
		}
	}
}
