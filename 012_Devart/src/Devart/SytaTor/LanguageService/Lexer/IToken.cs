using System.Drawing;

namespace Devart.SytaTor.LanguageService.Lexer
{
	public interface IToken
	{
		/// <summary>
		/// The token number of the syntax schema (ISyntaxSchema.GetTokenNumber).
		/// </summary>
		int Type { get; }

		/// <summary>
		/// The token as written, quotes included.
		/// </summary>
		string Text { get; }

		/// <summary>
		/// Where the token starts: X is the column, Y the line, both zero-based.
		/// </summary>
		Point Start { get; }

		bool IsEof { get; }
	}
}
