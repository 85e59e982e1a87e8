using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds DELETE.
	/// </summary>
	internal class zWNc : YWE9
	{
		private EventHandler<IToken> found;

		public void EWNq(EventHandler<IToken> handler)
		{
			found += handler;
		}

		public override void PWNb(IToken token)
		{
			found?.Invoke(this, token);
		}
	}
}
