/*
 * Holds a script's AnsiQuotes setting; Clone copies it into a separate state, so a change to one
 * does not affect the other.
 */
namespace Devart.SytaTor
{
	internal class SqlScriptState : ISqlScriptState
	{
		public bool AnsiQuotes { get; set; }

		public object Clone() => new SqlScriptState { AnsiQuotes = AnsiQuotes };
	}
}
