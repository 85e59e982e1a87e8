/*
 * Passes each DELETE token given to OnDelete to every added handler, with this detector as sender;
 * if no handler was added, nothing happens.
 */
using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds DELETE.
	/// </summary>
	internal class DeleteDetector : DetectorBase
	{
		private EventHandler<IToken> found;

		public void AddDeleteFoundHandler(EventHandler<IToken> handler)
		{
			found += handler;
		}

		public override void OnDelete(IToken token)
		{
			found?.Invoke(this, token);
		}
	}
}
