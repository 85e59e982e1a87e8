using System.Collections.Generic;

namespace Devart.SytaTor.LanguageService.Lexer
{
	/// <summary>
	/// The tokens of a text, read one by one or enumerated. Past the last token NextToken returns
	/// false and CurrentToken is the end-of-text token (IsEof); enumerating yields no such token.
	/// </summary>
	public interface ISqlTokenSource : IEnumerable<IToken>
	{
		bool NextToken();

		IToken CurrentToken { get; }
	}
}
