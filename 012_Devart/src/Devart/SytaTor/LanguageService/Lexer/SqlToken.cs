/*
 * An immutable token: its type number, text, start point and whether it is the end-of-input token.
 */
using System.Drawing;

namespace Devart.SytaTor.LanguageService.Lexer
{
	internal class SqlToken : IToken
	{
		/// <summary>
		/// As the Oracle lexer builds it, start.X is the zero-based column and start.Y the
		/// zero-based line.
		/// </summary>
		public SqlToken(int type, string text, Point start, bool isEof = false)
		{
			Type = type;
			Text = text;
			Start = start;
			IsEof = isEof;
		}

		public int Type { get; }

		public string Text { get; }

		public Point Start { get; }

		public bool IsEof { get; }
	}
}
