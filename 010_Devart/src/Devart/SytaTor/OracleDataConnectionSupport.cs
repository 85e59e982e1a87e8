using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.Data.Oracle;
using Devart.SytaTor.Data;

namespace Devart.SytaTor
{
	/// <summary>
	/// An Oracle connection's link to its server. LockConnection hands out a free server
	/// connection, or opens another while all are in use (as by a query run while another one's
	/// rows are read). Database is the current schema, the user logged on until it is changed.
	/// </summary>
	internal class OracleDataConnectionSupport : IDataConnectionSupport
	{
		private readonly Stack<OracleConnectionExtension> _free = new Stack<OracleConnectionExtension>();
		private string _database;

		public OracleDataConnectionSupport(IDataConnection dataConnection, DataConnectionModel model)
		{
			DataConnection = dataConnection;
			DataConnectionModel = model;
		}

		public IDataConnection DataConnection { get; }

		public DataConnectionModel DataConnectionModel { get; }

		public Guid Provider => Constants.OracleProviderId;

		public string ConnectionString => DataConnectionModel.ConnectionString;

		/// <summary>
		/// The server the connection is to: its Server.
		/// </summary>
		public string ServerIdentity => new OracleConnectionStringBuilder(ConnectionString).Server;

		public string Database => _database;

		public bool IsOpen => ServerInformation != null;

		public IServerInformation ServerInformation { get; private set; }

		public SchemaType SchemaType => SchemaType.Normal;

		public void Open()
		{
			OracleConnectionExtension connection = Connect();
			_database = connection.Database;
			ServerInformation = new OracleServerInformation(connection);
			UnlockConnection(connection);
		}

		public IDbCommandExtension CreateCommand(string sql) => new OracleCommandExtension { CommandText = sql };

		public IDbConnectionExtension LockConnection(LockConnectionContext context)
		{
			if (!IsOpen)
				Open();
			OracleConnectionExtension connection;
			lock (_free)
				connection = _free.Count > 0 ? _free.Pop() : null;
			connection = connection ?? Connect();
			connection.ChangeDatabase(context.Database ?? _database);
			return connection;
		}

		public void UnlockConnection(IDbConnectionExtension connection)
		{
			lock (_free)
				_free.Push((OracleConnectionExtension)connection);
		}

		private OracleConnectionExtension Connect()
		{
			var connection = new OracleConnectionExtension { ConnectionString = ConnectionString };
			connection.Open();
			return connection;
		}

		private class OracleConnectionExtension : OracleConnection, IDbConnectionExtension
		{
		}

		private class OracleCommandExtension : OracleCommand, IDbCommandExtension
		{
		}
	}

	/// <summary>
	/// The version comes from the server's banner; HasDbaPrivileges from the session's roles;
	/// InstanceCount counts the instances (more than one in a cluster); SupportsDisconnectSession (9i
	/// on), MaterializedView (8.1 on), SupportsUserAuthentication (8 on: global users, password
	/// limits), SupportsCollation and SupportsUserCollationChange (12.2 on) are set; ContainerId
	/// (12.1 on) is the current container's.
	/// </summary>
	internal class OracleServerInformation : IServerInformation
	{
		private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

		public OracleServerInformation(OracleConnection connection)
		{
			ServerVersion = connection.ServerVersion;
			Match version = Regex.Match(ServerVersion, @"(\d+)\.(\d+)(?:\.(\d+))?");
			if (version.Success)
				ServerVersionNumber = int.Parse(version.Groups[1].Value) * 10000 + int.Parse(version.Groups[2].Value) * 1000
					+ (version.Groups[3].Success ? int.Parse(version.Groups[3].Value) * 100 : 0);
			_properties["HasDbaPrivileges"] = Convert.ToInt32(Scalar(connection, "SELECT COUNT(*) FROM SESSION_ROLES WHERE ROLE = 'DBA'")) > 0;
			_properties["InstanceCount"] = Convert.ToInt32(Scalar(connection, "SELECT COUNT(*) FROM GV$INSTANCE"));
			if (ServerVersionNumber >= 90000)
				_properties["SupportsDisconnectSession"] = true;
			if (ServerVersionNumber >= 81000)
				_properties["MaterializedView"] = true;
			if (ServerVersionNumber >= 80000)
				_properties["SupportsUserAuthentication"] = true;
			if (ServerVersionNumber >= 122000)
			{
				_properties["SupportsCollation"] = true;
				_properties["SupportsUserCollationChange"] = true;
			}
			if (ServerVersionNumber >= 120000 && Scalar(connection, "SELECT MIN(CON_ID) FROM V$CONTAINERS") is object containerId && !(containerId is DBNull))
				_properties["ContainerId"] = Convert.ToInt32(containerId);
		}

		public Guid Provider => Constants.OracleProviderId;

		public string ServerVersion { get; }

		public int ServerVersionNumber { get; }

		public object GetProperty(string name) => _properties.TryGetValue(name, out object value) ? value : null;

		public bool IsPropertySupported(string name) => _properties.ContainsKey(name);

		private static object Scalar(OracleConnection connection, string sql)
		{
			using (var command = new OracleCommand(sql) { Connection = connection })
				return command.ExecuteScalar();
		}
	}

	internal class OracleSchemaObjectNameConverter : ISchemaObjectNameConverter
	{
		private static readonly Regex RegularName = new Regex(@"^[A-Z][A-Z0-9_$#]*$");

		public string Build(params string[] names) =>
			string.Join(".", Array.FindAll(names, n => !string.IsNullOrEmpty(n)).Select(n => IsQuoted(n) || RegularName.IsMatch(n) ? n : "\"" + n + "\""));

		public string DoubleStringQuote(string value) => value?.Replace("'", "''");

		public string Validate(string name, ValidateOptions options, IServerInformation serverInformation = null)
		{
			if (string.IsNullOrEmpty(name))
			{
				if ((options & ValidateOptions.SkipEmptyNameCheckOption) != 0)
				{
					return string.Empty;
				}
				if ((options & (ValidateOptions.AsTypedOption | ValidateOptions.QuoteNonRegularNamesOption)) != 0)
				{
					throw new Devart.Shell.MessageException(DbErrorsRes.EmptyObjectName);
				}
			}
			else if (((options & ValidateOptions.NoStartWithQuote) != 0 && name[0] == '"')
				|| ((options & ValidateOptions.NoEndWithQuote) != 0 && name[name.Length - 1] == '"')
				|| ((options & ValidateOptions.NoDblQuotes) != 0 && name.IndexOf('"') >= 0))
			{
				throw new Devart.Shell.MessageException(string.Format(DbErrorsRes.InvalidObjectName, name));
			}
			if ((options & ValidateOptions.Unquote) != 0)
				return ClearQuotes(name);
			bool fold = (options & ValidateOptions.Normalize) != 0 && (options & ValidateOptions.AsTypedOption) == 0;
			if ((options & ValidateOptions.QuoteNonRegularNamesOption) != 0)
			{
				string identifier = fold && !IsQuoted(name) ? name.ToUpperInvariant() : name;
				return IsQuoted(identifier) || RegularName.IsMatch(identifier) ? identifier : "\"" + identifier + "\"";
			}
			string[] parts = Split(name, true, true);
			if (fold)
				return Build(parts.Select(n => IsQuoted(n) ? n : n.ToUpperInvariant()).ToArray());
			return Build(parts);
		}

		public string Validate(string name, IServerInformation serverInformation) => Validate(name, ValidateOptions.None, serverInformation);

		public string[] Split(string name, bool trim, bool removeEmpty)
		{
			var parts = new List<string>();
			int start = 0;
			bool quoted = false;
			for (int i = 0; i <= name.Length; i++)
			{
				if (i < name.Length && name[i] == '"')
					quoted = !quoted;
				if (i == name.Length || (name[i] == '.' && !quoted))
				{
					string part = name.Substring(start, i - start);
					part = trim ? part.Trim() : part;
					if (!removeEmpty || part.Length > 0)
						parts.Add(part);
					start = i + 1;
				}
			}
			return parts.ToArray();
		}

		public bool IsQuoted(string name) => name != null && name.Length > 1 && name[0] == '"' && name[name.Length - 1] == '"';

		public string ClearQuotes(string name) => IsQuoted(name) ? name.Substring(1, name.Length - 2) : name;
	}
}
