namespace Devart.SytaTor.SqlComplete.Core.Features.Common.Options
{
	/// <summary>
	/// How an inserted column is qualified when qualification is on: by its table, or by its
	/// schema and table.
	/// </summary>
	public enum QualificationType
	{
		TableName,
		FullyQualified
	}
}
