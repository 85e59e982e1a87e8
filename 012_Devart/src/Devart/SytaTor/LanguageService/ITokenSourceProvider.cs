using Devart.SytaTor.LanguageService.Lexer;
using Devart.Shell.Core.Collections;

namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// The provider's lexer. skipComments: comments are left out of the tokens; otherwise they
	/// come as comment tokens.
	/// </summary>
	public interface ITokenSourceProvider
	{
		ISqlTokenSource GetTokens(string text, bool skipComments);

		ISqlTokenSource GetTokens(StringListEx lines, bool skipComments);
	}
}
