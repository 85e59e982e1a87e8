using Devart.Shell;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// What a generation run works with: the provider's container, the connection and the schema
	/// (database) its queries run in.
	/// </summary>
	public class DgSettings
	{
		public DgSettings(IIocContainer container, IDataConnectionSupport connectionSupport, string databaseName)
		{
			Container = container;
			ConnectionSupport = connectionSupport;
			DatabaseName = databaseName;
		}

		public IIocContainer Container { get; }

		public IDataConnectionSupport ConnectionSupport { get; set; }

		public string DatabaseName { get; set; }
	}
}
