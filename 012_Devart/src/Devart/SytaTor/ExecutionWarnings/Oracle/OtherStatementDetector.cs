using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds the start of a statement other than DELETE and CREATE: the first token after a
	/// delimiter, or of the text.
	/// </summary>
	internal class OtherStatementDetector : DetectorBase
	{
		private EventHandler<IToken> found;
		private bool started;

		public void AddOtherStatementStartedHandler(EventHandler<IToken> handler)
		{
			found += handler;
		}

		public override void OnToken(IToken token)
		{
			if (started || token.IsDelimiter())
			{
				return;
			}
			started = true;
			if (!token.IsDelete() && !token.IsCreate())
			{
				found?.Invoke(this, token);
			}
		}

		public override void OnDelimiter(IToken token)
		{
			started = false;
		}
	}
}
