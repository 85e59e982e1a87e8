namespace Devart.SytaTor.SqlComplete.Core
{
	/// <summary>
	/// What a context's declaration filter may ask of the search that calls it.
	/// </summary>
	public interface ISearchStrategyParameters
	{
		ISyntaxContext SyntaxContext { get; }
	}
}
