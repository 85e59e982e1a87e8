/*
 * Passes each TRUNCATE token given to OnTruncate to every added handler, with this detector as
 * sender; if no handler was added, nothing happens.
 */
using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds TRUNCATE.
	/// </summary>
	internal class TruncateDetector : DetectorBase
	{
		private EventHandler<IToken> found;

		public void AddTruncateFoundHandler(EventHandler<IToken> handler)
		{
			found += handler;
		}

		public override void OnTruncate(IToken token)
		{
			found?.Invoke(this, token);
		}
	}
}
