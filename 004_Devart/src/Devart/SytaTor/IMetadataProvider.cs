namespace Devart.SytaTor
{
	/// <summary>
	/// Where a comparison or a synchronization reads the objects of one side from (a database, a
	/// snapshot, …).
	/// </summary>
	public interface IMetadataProvider
	{
	}
}
