namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// What the in-memory column store compresses for (the second word of the catalog's
	/// INMEMORY_COMPRESSION: FOR DML, FOR QUERY LOW, NO MEMCOMPRESS, …). None stands for no
	/// compression clause (or a text not known), Default for a column's DEFAULT or UNSPECIFIED.
	/// </summary>
	public enum InMemoryCompressionTargetType
	{
		None,

		Default,

		NoMemCompress,

		Dml,

		Query,

		Capacity,

		Auto,

		Basic
	}
}
