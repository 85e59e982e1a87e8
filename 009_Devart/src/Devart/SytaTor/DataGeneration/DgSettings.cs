using System.Data;
using Devart.Shell;
using Devart.SytaTor.Data;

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

		/// <summary>
		/// The connection and the transaction a population inserts in while it runs, where the
		/// generators' queries run too, so that they see the rows the run has inserted.
		/// </summary>
		public IDbConnectionExtension Connection { get; set; }

		public IDbTransaction Transaction { get; set; }
	}
}
