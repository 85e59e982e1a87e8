/*
 * Gives the base schema the Oracle token table and looks token numbers up by name, ignoring case,
 * with -1 or the given default for unknown names.
 */
using Devart.SytaTor.LanguageService.Lexer;

namespace Devart.SytaTor.LanguageService.Oracle
{
	public class OracleSyntaxSchema : SqlSyntaxSchema
	{
		protected override TokenInfo[] Tokens
		{
			get { return OracleTokens.Categories; }
		}

		public override int GetTokenNumber(string name)
		{
			return GetTokenNumber(name, -1);
		}

		public override int GetTokenNumber(string name, int defaultNumber)
		{
			int number;
			return OracleTokens.Numbers.TryGetValue(name, out number) ? number : defaultNumber;
		}
	}
}
