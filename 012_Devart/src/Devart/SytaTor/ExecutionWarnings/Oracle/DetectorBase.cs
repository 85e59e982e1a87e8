using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// A detector of the execution warnings' rules: the parser hands it every token (OnToken), then
	/// the call for the token's kind, and OnTextEnd once after the last token. Each detector overrides
	/// the calls it reacts to and raises its events.
	/// </summary>
	internal abstract class DetectorBase
	{
		/// <summary>Every token, before its kind-specific call.</summary>
		public virtual void OnToken(IToken token)
		{
		}

		/// <summary>A statement delimiter: ';' or a '/' line.</summary>
		public virtual void OnDelimiter(IToken token)
		{
		}

		/// <summary>TRUNCATE.</summary>
		public virtual void OnTruncate(IToken token)
		{
		}

		/// <summary>CREATE.</summary>
		public virtual void OnCreate(IToken token)
		{
		}

		/// <summary>SET.</summary>
		public virtual void OnSet(IToken token)
		{
		}

		/// <summary>WHERE.</summary>
		public virtual void OnWhere(IToken token)
		{
		}

		/// <summary>TRIGGER.</summary>
		public virtual void OnTrigger(IToken token)
		{
		}

		/// <summary>UPDATE.</summary>
		public virtual void OnUpdate(IToken token)
		{
		}

		/// <summary>PROCEDURE.</summary>
		public virtual void OnProcedure(IToken token)
		{
		}

		/// <summary>DELETE.</summary>
		public virtual void OnDelete(IToken token)
		{
		}

		/// <summary>The end of the text, with the last token.</summary>
		public virtual void OnTextEnd(IToken token)
		{
		}

		/// <summary>PACKAGE.</summary>
		public virtual void OnPackage(IToken token)
		{
		}

		/// <summary>FUNCTION.</summary>
		public virtual void OnFunction(IToken token)
		{
		}

		/// <summary>BEGIN.</summary>
		public virtual void OnBegin(IToken token)
		{
		}

		/// <summary>AS.</summary>
		public virtual void OnAs(IToken token)
		{
		}

		/// <summary>WITH.</summary>
		public virtual void OnWith(IToken token)
		{
		}

		/// <summary>LOOP.</summary>
		public virtual void OnLoop(IToken token)
		{
		}

		/// <summary>An identifier.</summary>
		public virtual void OnIdentifier(IToken token)
		{
		}

		internal static bool IsWord(IToken token, string word)
		{
			return string.Equals(token.Text, word, StringComparison.OrdinalIgnoreCase);
		}
	}
}
