namespace Devart.SytaTor.LanguageService.Oracle
{
	public class OracleSyntaxSchema : ISyntaxSchema
	{
		public int GetTokenNumber(string name)
		{
			return GetTokenNumber(name, -1);
		}

		public int GetTokenNumber(string name, int defaultNumber)
		{
			int number;
			return OracleTokens.Numbers.TryGetValue(name, out number) ? number : defaultNumber;
		}
	}
}
