namespace Devart.SytaTor.LanguageService
{
	public interface ISyntaxSchema
	{
		/// <summary>
		/// The number of the token with this name (a keyword or an operator, in any case); -1 if
		/// there is none.
		/// </summary>
		int GetTokenNumber(string name);

		/// <summary>
		/// As above, with defaultNumber for a name that has no token.
		/// </summary>
		int GetTokenNumber(string name, int defaultNumber);
	}
}
