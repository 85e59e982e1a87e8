namespace Devart.SytaTor.LanguageService
{
	/// <summary>
	/// Where parsing of a text starts: a list of statements, one statement, or an expression.
	/// </summary>
	public enum StartParseRule
	{
		StatementList,
		Statement,
		Expression
	}
}
