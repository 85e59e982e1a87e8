namespace Devart.SytaTor.LanguageService.Lexer
{
	/// <summary>
	/// One entry of a token table: the name the token is looked up by and its category.
	/// </summary>
	public class TokenInfo
	{
		public TokenInfo(string name, TokenCategory category)
		{
			Name = name;
			Category = category;
		}

		public string Name { get; }

		public TokenCategory Category { get; }
	}
}
