namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// What a comparison compares: the schemas' objects or the tables' rows.
	/// </summary>
	public enum ComparisonType
	{
		Schemas,
		DataComparison
	}
}
