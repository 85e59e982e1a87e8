using System;
using System.Collections.Generic;
using Devart.SytaTor.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// The schemas a connection lists: the users' ones, the system ones, or both; Owned, only the
	/// user's own (the catalog read through USER_ views); DataBase, the whole database. No value
	/// (default) is no schema type. UserObjects, AllObjects and AllUserAccessObjects are the names
	/// the export pages give Normal, System and Both.
	/// </summary>
	[Flags]
	public enum SchemaType
	{
		Normal = 1,
		System = 2,
		Both = Normal | System,
		Owned = 4,
		DataBase = 8,
		UserObjects = Normal,
		AllObjects = System,
		AllUserAccessObjects = Both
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

		/// <summary>
		/// A parameter the connection is made with: a key of its connection string ("Password", …);
		/// false when the connection string has none.
		/// </summary>
		public bool TryGetParameter<T>(string name, out T value)
		{
			var builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = ConnectionString };
			if (builder.TryGetValue(name, out object parameter))
			{
				value = (T)Convert.ChangeType(parameter, typeof(T));
				return true;
			}
			value = default(T);
			return false;
		}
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
	/// StateChanged is raised when the connection opens. GetProperty gives the connection's named
	/// values ("ClientVersionNumber", "Tablespaces", "GetConnectedUserName"), read again when
	/// refresh is set; IsFatalError tells an error that ended the connection.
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
		SchemaType SchemaType { get; set; }
		IAuthenticationProvider AuthenticationProvider { get; }
		event EventHandler StateChanged;
		void Open();
		object GetProperty(string name, bool refresh = false);
		bool IsFatalError(Exception exception);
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

		/// <summary>
		/// As CreateConnection(model, temporary); silent: the connection logs on with what its model
		/// holds, asking the user nothing (over owner). The program's connections never ask: their
		/// connection strings hold what they log on with.
		/// </summary>
		IDataConnection CreateConnection(DataConnectionModel model, bool temporary, System.Windows.Forms.IWin32Window owner, bool silent);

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
