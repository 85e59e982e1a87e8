using System;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.LanguageService.Oracle;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds the end of a block: the delimiter, or the end of the text, after the END that closes
	/// the outermost BEGIN.
	/// </summary>
	internal class BlockEndDetector : DetectorBase
	{
		private readonly BlockNesting nesting = new BlockNesting();
		private EventHandler<IToken> found;
		private bool closed;

		public void AddBlockEndedHandler(EventHandler<IToken> handler)
		{
			found += handler;
		}

		public override void OnBegin(IToken token)
		{
			nesting.Begin();
		}

		public override void OnToken(IToken token)
		{
			closed |= nesting.Next(token) && nesting.Depth == 0;
			if (token.IsDelimiter() && (closed || token.Type == OracleTokens.Slash))
			{
				Raise(token);
			}
		}

		public override void OnTextEnd(IToken token)
		{
			closed |= nesting.End();
			Raise(token);
		}

		private void Raise(IToken token)
		{
			bool raise = closed;
			closed = false;
			nesting.Reset();
			if (raise)
			{
				found?.Invoke(this, token);
			}
		}
	}
}
