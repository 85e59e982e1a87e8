using System;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.LanguageService.Oracle;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds the end of a statement: a ';' outside BEGIN … END and CASE … END, or a '/' line
	/// (AddStatementEndedHandler); or the end of the text (AddTextEndedHandler).
	/// </summary>
	internal class StatementEndDetector : DetectorBase
	{
		private readonly BlockNesting nesting = new BlockNesting();
		private EventHandler<IToken> terminated;
		private EventHandler<IToken> ended;

		public void AddTextEndedHandler(EventHandler<IToken> handler)
		{
			terminated += handler;
		}

		public void AddStatementEndedHandler(EventHandler<IToken> handler)
		{
			ended += handler;
		}

		public override void OnBegin(IToken token)
		{
			nesting.Begin();
		}

		public override void OnToken(IToken token)
		{
			nesting.Next(token);
			if (token.IsDelimiter() && (nesting.Depth == 0 || token.Type == OracleTokens.Slash))
			{
				nesting.Reset();
				ended?.Invoke(this, token);
			}
		}

		public override void OnTextEnd(IToken token)
		{
			nesting.Reset();
			terminated?.Invoke(this, token);
		}
	}
}
