namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// The level of in-memory compression for QUERY or CAPACITY (the third word of the catalog's
	/// INMEMORY_COMPRESSION).
	/// </summary>
	public enum InMemoryCompressionLevelType
	{
		Unspecified,

		Low,

		High
	}
}
