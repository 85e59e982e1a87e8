using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.SqlComplete.Core.SyntaxContexts;

namespace Devart.SytaTor.SqlComplete.Core.ContextDetection
{
	/// <summary>
	/// A state the detector feeds the tokens of a statement to, in order, each with its place
	/// relative to the caret.
	/// </summary>
	public interface IContextDetectorState
	{
		void Reset();

		void AddToken(IToken token, RelativePosition position);
	}
}
