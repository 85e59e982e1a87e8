namespace Devart.SytaTor
{
	/// <summary>
	/// A statement of a script, as the server runs it.
	/// </summary>
	public interface ISqlStatement
	{
		string Text { get; }
	}
}
