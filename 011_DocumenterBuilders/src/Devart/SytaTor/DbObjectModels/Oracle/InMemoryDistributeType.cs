namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// How an object's data is spread over the in-memory column stores of a RAC (the catalog's
	/// INMEMORY_DISTRIBUTE).
	/// </summary>
	public enum InMemoryDistributeType
	{
		Unspecified,

		Auto,

		ByRowIdRange,

		ByPartition,

		BySubpartition
	}
}
