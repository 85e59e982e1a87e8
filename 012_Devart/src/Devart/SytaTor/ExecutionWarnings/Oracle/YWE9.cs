using System;
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.ExecutionWarnings.Oracle
{
	/// <summary>
	/// A detector of the execution warnings' rules: the parser hands it every token (vWN0), then
	/// the call for the token's kind, and DWNz once after the last token. Each detector overrides
	/// the calls it reacts to and raises its events.
	/// </summary>
	internal abstract class YWE9
	{
		/// <summary>Every token, before its kind-specific call.</summary>
		public virtual void vWN0(IToken token)
		{
		}

		/// <summary>A statement delimiter: ';' or a '/' line.</summary>
		public virtual void SWNp(IToken token)
		{
		}

		/// <summary>TRUNCATE.</summary>
		public virtual void tWNn(IToken token)
		{
		}

		/// <summary>CREATE.</summary>
		public virtual void PWNl(IToken token)
		{
		}

		/// <summary>SET.</summary>
		public virtual void QWNh(IToken token)
		{
		}

		/// <summary>WHERE.</summary>
		public virtual void MWNK(IToken token)
		{
		}

		/// <summary>TRIGGER.</summary>
		public virtual void LWNJ(IToken token)
		{
		}

		/// <summary>UPDATE.</summary>
		public virtual void gWNH(IToken token)
		{
		}

		/// <summary>PROCEDURE.</summary>
		public virtual void uWNx(IToken token)
		{
		}

		/// <summary>DELETE.</summary>
		public virtual void PWNb(IToken token)
		{
		}

		/// <summary>The end of the text, with the last token.</summary>
		public virtual void DWNz(IToken token)
		{
		}

		/// <summary>PACKAGE.</summary>
		public virtual void YWND(IToken token)
		{
		}

		/// <summary>FUNCTION.</summary>
		public virtual void CWN8(IToken token)
		{
		}

		/// <summary>BEGIN.</summary>
		public virtual void zWNR(IToken token)
		{
		}

		/// <summary>AS.</summary>
		public virtual void EWNU(IToken token)
		{
		}

		/// <summary>WITH.</summary>
		public virtual void lWrZ(IToken token)
		{
		}

		/// <summary>LOOP.</summary>
		public virtual void uWr3(IToken token)
		{
		}

		/// <summary>An identifier.</summary>
		public virtual void zWrI(IToken token)
		{
		}

		internal static bool IsWord(IToken token, string word)
		{
			return string.Equals(token.Text, word, StringComparison.OrdinalIgnoreCase);
		}
	}
}
