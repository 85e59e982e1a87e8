using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// Finds what a CREATE defines: a stored unit, PROCEDURE, FUNCTION, PACKAGE or TYPE (AddDefinitionFoundHandler); a
	/// TRIGGER, whose body is a block (AddBlockDefinitionFoundHandler); anything else (AddOtherDefinitionFoundHandler). OR REPLACE and the edition
	/// words before it are passed over.
	/// </summary>
	internal class DefinitionDetector : DetectorBase
	{
		private static readonly string[] Modifiers = { "OR", "REPLACE", "EDITIONABLE", "NONEDITIONABLE", "EDITIONING" };

		private EventHandler<IToken> definitionFound;
		private EventHandler<IToken> blockDefinitionFound;
		private EventHandler<IToken> otherDefinitionFound;
		private bool created;

		public void AddDefinitionFoundHandler(EventHandler<IToken> handler)
		{
			definitionFound += handler;
		}

		public void AddBlockDefinitionFoundHandler(EventHandler<IToken> handler)
		{
			blockDefinitionFound += handler;
		}

		public void AddOtherDefinitionFoundHandler(EventHandler<IToken> handler)
		{
			otherDefinitionFound += handler;
		}

		public override void OnCreate(IToken token)
		{
			created = true;
		}

		public override void OnToken(IToken token)
		{
			if (!created || Array.Exists(Modifiers, word => IsWord(token, word)))
			{
				return;
			}
			created = false;
			if (token.IsDelimiter())
			{
				return;
			}
			if (token.IsProcedure() || token.IsFunction() || token.IsPackage() || IsWord(token, "TYPE"))
			{
				definitionFound?.Invoke(this, token);
			}
			else if (token.IsTrigger())
			{
				blockDefinitionFound?.Invoke(this, token);
			}
			else
			{
				otherDefinitionFound?.Invoke(this, token);
			}
		}
	}
}
