namespace Devart.SytaTor
{
	/// <summary>
	/// A script's state at a position, as SQL completion reads it: AnsiQuotes, whether double
	/// quotes delimit names.
	/// </summary>
	public interface ISqlScriptState
	{
		bool AnsiQuotes { get; set; }

		object Clone();
	}
}
