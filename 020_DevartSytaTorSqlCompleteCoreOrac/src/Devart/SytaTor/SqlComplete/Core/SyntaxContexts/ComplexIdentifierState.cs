using System.Collections.Generic;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.SqlComplete.Core.SyntaxContexts
{
	/// <summary>
	/// A qualified name being read token by token: name, dot, name, … (a.b.c).
	/// </summary>
	public class ComplexIdentifierState
	{
		protected readonly SqlSyntaxSchema syntaxSchema;

		public ComplexIdentifierState(SqlSyntaxSchema syntaxSchema)
		{
			this.syntaxSchema = syntaxSchema;
			Tokens = new List<IToken>();
		}

		public List<IToken> Tokens { get; }

		/// <summary>
		/// True when the last token read is a dot: the next part is still to come.
		/// </summary>
		public bool EndsWithSeparator
		{
			get { return Tokens.Count > 0 && IsSeparator(Tokens[Tokens.Count - 1]); }
		}

		/// <summary>
		/// The parts read: quoted names without their quotes, others in upper case.
		/// </summary>
		public IList<string> GetParts()
		{
			var parts = new List<string>();
			foreach (IToken token in Tokens)
			{
				if (!IsSeparator(token))
				{
					parts.Add(GetName(token.Text));
				}
			}
			return parts;
		}

		public bool TryAddToken(IToken token, RelativePosition position)
		{
			if (!CanAddToken(token, position))
			{
				return false;
			}
			Tokens.Add(token);
			return true;
		}

		/// <summary>
		/// A name may start the identifier or follow a dot; a dot may follow a name. Nothing after
		/// the caret is read.
		/// </summary>
		protected virtual bool CanAddToken(IToken token, RelativePosition position)
		{
			if (position == RelativePosition.After || token.IsEof)
			{
				return false;
			}
			bool expectName = Tokens.Count == 0 || EndsWithSeparator;
			return expectName ? IsName(token) : IsSeparator(token);
		}

		internal static string GetName(string text)
		{
			if (text.Length > 0 && text[0] == '"')
			{
				return text.Trim('"');
			}
			return text.ToUpperInvariant();
		}

		private bool IsName(IToken token)
		{
			return syntaxSchema.IsIdentifier(token.Type) || syntaxSchema.IsKeyword(token.Type);
		}

		private bool IsSeparator(IToken token)
		{
			return syntaxSchema.GetIsSignifier(token.Text, SqlSyntaxSchema.NameSeparatorSignifier);
		}
	}
}
