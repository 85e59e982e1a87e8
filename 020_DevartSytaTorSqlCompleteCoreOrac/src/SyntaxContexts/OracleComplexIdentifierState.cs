/*
 * Lets an Oracle complex identifier begin with a delimiter token that the syntax schema marks with
 * the quotemark signifier, in addition to the tokens the base state accepts.
 */
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.SqlComplete.Core.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.SyntaxContexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.SyntaxContexts
{
	class OracleComplexIdentifierState : ComplexIdentifierState
	{
		private const int QuotemarkSignifier = 26;

		public OracleComplexIdentifierState(LanguageService.SqlSyntaxSchema syntaxSchema)
			: base(syntaxSchema)
		{
		}

		/// <summary>
		/// The delimiter case is accepted only while no tokens have been collected yet, so it can
		/// only open an identifier.
		/// </summary>
		protected override bool CanAddToken(IToken token, RelativePosition position)
		{
			return base.CanAddToken(token, position) || 
				(Tokens.Count == 0 && syntaxSchema.IsDelimiter(token.Type) && syntaxSchema.GetIsSignifier(token.Text, QuotemarkSignifier));
		}
	}
}
