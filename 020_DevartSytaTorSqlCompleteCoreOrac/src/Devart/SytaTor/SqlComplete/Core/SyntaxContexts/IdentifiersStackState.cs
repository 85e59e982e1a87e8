using System;
using System.Collections.Generic;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.SqlComplete.Core.ContextDetection;

namespace Devart.SytaTor.SqlComplete.Core.SyntaxContexts
{
	/// <summary>
	/// Reads the qualified names of a statement one after another: a token that cannot continue
	/// the current name closes it and may start the next.
	/// </summary>
	public class IdentifiersStackState : IContextDetectorState
	{
		private readonly SqlSyntaxSchema syntaxSchema;
		private readonly Func<ComplexIdentifierState> createIdentifier;
		private readonly List<ComplexIdentifierState> identifiers = new List<ComplexIdentifierState>();
		private ComplexIdentifierState current;
		private IToken lastToken;

		public IdentifiersStackState(SqlSyntaxSchema syntaxSchema, Func<ComplexIdentifierState> createIdentifier)
		{
			this.syntaxSchema = syntaxSchema;
			this.createIdentifier = createIdentifier;
		}

		public SqlSyntaxSchema SyntaxSchema
		{
			get { return syntaxSchema; }
		}

		/// <summary>
		/// The names closed so far, in order.
		/// </summary>
		public IList<ComplexIdentifierState> Identifiers
		{
			get { return identifiers; }
		}

		/// <summary>
		/// The name the last token read belongs to; null when the last token is no part of a name.
		/// </summary>
		public ComplexIdentifierState Current
		{
			get { return current != null && current.Tokens.Count > 0 && current.Tokens[current.Tokens.Count - 1] == lastToken ? current : null; }
		}

		public void Reset()
		{
			identifiers.Clear();
			current = null;
			lastToken = null;
		}

		public void AddToken(IToken token, RelativePosition position)
		{
			lastToken = token;
			if (current != null && current.TryAddToken(token, position))
			{
				return;
			}
			if (current != null && current.Tokens.Count > 0)
			{
				identifiers.Add(current);
			}
			current = createIdentifier();
			current.TryAddToken(token, position);
		}
	}
}
