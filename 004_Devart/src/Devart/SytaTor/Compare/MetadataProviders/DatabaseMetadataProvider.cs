namespace Devart.SytaTor.Compare.MetadataProviders
{
	/// <summary>
	/// The objects of one side read from a database through its connection.
	/// </summary>
	public class DatabaseMetadataProvider : IMetadataProvider
	{
		public DatabaseMetadataProvider(IDataConnectionSupport connectionSupport)
		{
			ConnectionSupport = connectionSupport;
		}

		public IDataConnectionSupport ConnectionSupport { get; }
	}
}
