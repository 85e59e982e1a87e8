namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// How an object (or a row) of the source stands to the target's.
	/// </summary>
	public enum ComparisonState
	{
		Equal,
		Different,
		OnlyInSource,
		OnlyInTarget
	}
}
