using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds TRUNCATE.
	/// </summary>
	internal class JWN5 : DetectorBase
	{
		private EventHandler<IToken> found;

		public void CWNf(EventHandler<IToken> handler)
		{
			found += handler;
		}

		public override void OnTruncate(IToken token)
		{
			found?.Invoke(this, token);
		}
	}
}
