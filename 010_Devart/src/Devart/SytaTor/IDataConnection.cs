using System;
using System.Collections.Generic;
using Devart.SytaTor.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// The schemas a connection lists: the users' ones, the system ones, or both; Owned, only the
	/// user's own (the catalog read through USER_ views); DataBase, the whole database. No value
	/// (default) is no schema type.
	/// </summary>
	[Flags]
	public enum SchemaType
	{
		Normal = 1,
		System = 2,
		Both = Normal | System,
		Owned = 4,
		DataBase = 8
	}

	/// <summary>
	/// A connection as the user keeps it: a name and a provider's connection string.
	/// </summary>
	public class DataConnectionModel
	{
		public Guid Id { get; set; } = Guid.NewGuid();
		public string Name { get; set; }
		public Guid Provider { get; set; }
		public string ConnectionString { get; set; }
	}

	public interface IDataConnection
	{
		Guid Id { get; }
		string Name { get; }
		Guid Provider { get; }
		IDataConnectionSupport ConnectionSupport { get; }
	}

	/// <summary>
	/// A connection's link to its server. LockConnection gives the server connection for one
	/// user at a time, set to the context's database (schema); UnlockConnection gives it back.
	/// </summary>
	public interface IDataConnectionSupport
	{
		IDataConnection DataConnection { get; }
		DataConnectionModel DataConnectionModel { get; }
		Guid Provider { get; }
		string ConnectionString { get; }
		string ServerIdentity { get; }
		string Database { get; }
		bool IsOpen { get; }
		IServerInformation ServerInformation { get; }
		SchemaType SchemaType { get; }
		void Open();
		IDbCommandExtension CreateCommand(string sql);
		IDbConnectionExtension LockConnection(LockConnectionContext context);
		void UnlockConnection(IDbConnectionExtension connection);
	}

	/// <summary>
	/// The user's connections, kept across starts, and the default one.
	/// </summary>
	public interface IDataConnectionService : IEnumerable<IDataConnection>
	{
		int Count { get; }

		/// <summary>
		/// The default connection if it is the provider's, else the provider's first, or null.
		/// </summary>
		IDataConnection GetDefaultConnection(Guid provider);

		/// <summary>
		/// A temporary connection is not kept among the user's connections.
		/// </summary>
		IDataConnection CreateConnection(DataConnectionModel model, bool temporary);

		event EventHandler Changed;
	}

	/// <summary>
	/// What a connection is locked for: the database (schema) its statements run in.
	/// </summary>
	public class LockConnectionContext
	{
		private readonly ISchemaObjectNameConverter nameConverter;

		public LockConnectionContext()
		{
		}

		/// <summary>
		/// A context of the provider's container: a database name given quoted is taken unquoted.
		/// </summary>
		public LockConnectionContext(Devart.Shell.IIocContainer container)
		{
			nameConverter = container.Resolve<ISchemaObjectNameConverter>();
		}

		public string Database { get; private set; }

		public LockConnectionContext SetDatabase(string database)
		{
			Database = database != null && nameConverter != null ? nameConverter.ClearQuotes(database) : database;
			return this;
		}

		public LockConnectionContext SetDatabase(IDataConnectionSupport connectionSupport) => SetDatabase(connectionSupport.Database);

		/// <summary>
		/// The database given, else the default one.
		/// </summary>
		public LockConnectionContext SetDatabase(string database, string defaultDatabase) => SetDatabase(database ?? defaultDatabase);
	}
}
