namespace Devart.SytaTor.CompileManager
{
	/// <summary>
	/// The link a compile manager works on and the objects its updater stores.
	/// </summary>
	internal class CompileManagerDataStore
	{
		public CompileManagerDataStore(CompileManagerLink link)
		{
			Link = link;
		}

		public CompileManagerLink Link { get; }

		public CompileManagerResults Storage { get; } = new CompileManagerResults();

		public IDataConnectionSupport GetConnection()
		{
			return Link.DataConnection;
		}
	}
}
