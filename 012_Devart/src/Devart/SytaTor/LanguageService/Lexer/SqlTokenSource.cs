/*
 * Steps a cursor over a fixed token list. Before the first NextToken and after the last one,
 * CurrentToken is the supplied end token.
 */
using System.Collections;
using System.Collections.Generic;

namespace Devart.SytaTor.LanguageService.Lexer
{
	internal class SqlTokenSource : ISqlTokenSource
	{
		private readonly IList<IToken> tokens;
		private readonly IToken eof;
		private int index = -1;

		public SqlTokenSource(IList<IToken> tokens, IToken eof)
		{
			this.tokens = tokens;
			this.eof = eof;
		}

		public IToken CurrentToken
		{
			get { return index >= 0 && index < tokens.Count ? tokens[index] : eof; }
		}

		public bool NextToken()
		{
			// The index stops at Count, so later calls keep returning false.
			if (index < tokens.Count)
			{
				index++;
			}
			return index < tokens.Count;
		}

		public IEnumerator<IToken> GetEnumerator()
		{
			// Enumeration walks the whole list and ignores the cursor.
			return tokens.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
