namespace Devart.SytaTor.SqlComplete.Core.SyntaxContexts
{
	/// <summary>
	/// The text that marks a name part as a call (a part followed by an argument list).
	/// </summary>
	public static class FunctionCallOperatorToken
	{
		public const string OperatorText = "()";
	}
}
