namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison of the objects of mapped schemas, by type and name, then by their DDL.
	/// </summary>
	public interface ISchemaComparison : IStorageComparison, ISchemaMappingProvider
	{
	}
}
