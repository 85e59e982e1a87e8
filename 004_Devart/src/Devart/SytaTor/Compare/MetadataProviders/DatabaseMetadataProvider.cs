using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.Compare.MetadataProviders
{
	/// <summary>
	/// The objects of one side read from a database through its connection: its schemas, each
	/// schema's objects with their DDL as Options script them (the provider's reading), and the
	/// rows of a table (ReadRows).
	/// </summary>
	public abstract class DatabaseMetadataProvider : IMetadataProvider
	{
		public DatabaseMetadataProvider(IDataConnectionSupport connectionSupport)
		{
			ConnectionSupport = connectionSupport;
		}

		public IDataConnectionSupport ConnectionSupport { get; }

		/// <summary>
		/// The schema chosen for the side; empty for the connection's own.
		/// </summary>
		public string SchemaName { get; set; }

		/// <summary>
		/// The options the objects' DDL is scripted with (null: the defaults).
		/// </summary>
		public IOptionGroup Options { get; set; }

		public StorageTypes Type => StorageTypes.Database;

		public IServerInformation ServerInformation
		{
			get
			{
				Open();
				return ConnectionSupport.ServerInformation;
			}
		}

		public string DisplayName => ConnectionSupport.DataConnection?.Name ?? ConnectionSupport.Database;

		public bool IsValid => ConnectionSupport != null;

		public abstract IList<string> GetSchemas();

		public abstract IList<ComparedObject> GetObjects(string schema);

		/// <summary>
		/// The rows of the table (or view) of the schema, each the values of the columns in their
		/// order.
		/// </summary>
		public abstract IList<object[]> ReadRows(string schema, string table, IList<string> columns);

		protected void Open()
		{
			if (!ConnectionSupport.IsOpen)
			{
				ConnectionSupport.Open();
			}
		}
	}
}
