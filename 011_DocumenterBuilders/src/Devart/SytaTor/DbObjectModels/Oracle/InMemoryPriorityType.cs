namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// The priority of populating the in-memory column store (the catalog's INMEMORY_PRIORITY).
	/// </summary>
	public enum InMemoryPriorityType
	{
		Unspecified,

		None,

		Low,

		Medium,

		High,

		Critical
	}
}
