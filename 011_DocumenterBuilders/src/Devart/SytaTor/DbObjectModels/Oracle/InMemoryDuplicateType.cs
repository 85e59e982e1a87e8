namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// Whether an object's in-memory data is duplicated over a RAC's nodes (the catalog's
	/// INMEMORY_DUPLICATE).
	/// </summary>
	public enum InMemoryDuplicateType
	{
		Unspecified,

		NoDuplicate,

		Duplicate,

		DuplicateAll
	}
}
