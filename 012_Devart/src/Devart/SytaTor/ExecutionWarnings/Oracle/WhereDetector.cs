/*
 * Passes each WHERE token given to OnWhere to every added handler, with this detector as sender;
 * if no handler was added, nothing happens.
 */
using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds WHERE.
	/// </summary>
	internal class WhereDetector : DetectorBase
	{
		private EventHandler<IToken> found;

		public void AddWhereFoundHandler(EventHandler<IToken> handler)
		{
			found += handler;
		}

		public override void OnWhere(IToken token)
		{
			found?.Invoke(this, token);
		}
	}
}
