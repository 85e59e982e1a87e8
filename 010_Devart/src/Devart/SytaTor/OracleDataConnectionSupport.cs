using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Devart.Data.Oracle;
using Devart.SytaTor.Data;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor
{
	/// <summary>
	/// An Oracle connection's link to its server. LockConnection hands out a free server
	/// connection, or opens another while all are in use (as by a query run while another one's
	/// rows are read). Database is the current schema, the user logged on until it is changed.
	/// </summary>
	internal class OracleDataConnectionSupport : IDataConnectionSupport
	{
		/// <summary>
		/// The server's errors that end the session: not logged on or killed (ORA-01012,
		/// ORA-00028), end of file or lost contact (ORA-03113, ORA-03114, ORA-03135), idle time
		/// exceeded (ORA-02396), shutdown in progress (ORA-01089, ORA-01092).
		/// </summary>
		private static readonly int[] FatalErrors = { 28, 1012, 1089, 1092, 2396, 3113, 3114, 3135 };

		private readonly Stack<OracleConnectionExtension> _free = new Stack<OracleConnectionExtension>();
		private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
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

		public SchemaType SchemaType { get; set; } = SchemaType.Normal;

		public IAuthenticationProvider AuthenticationProvider { get; } = new OracleAuthenticationProvider();

		public event EventHandler StateChanged;

		public void Open()
		{
			OracleConnectionExtension connection = Connect();
			_database = connection.Database;
			ServerInformation = new OracleServerInformation(connection);
			UnlockConnection(connection);
			StateChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// ClientVersionNumber: the Oracle client's version (of the connection's Oracle home),
		/// encoded as ServerVersionNumber is; Tablespaces: the database's tablespaces
		/// (OracleTablespace) from DBA_TABLESPACES; GetConnectedUserName: the user the session is
		/// logged on as. A value once read is kept until refresh.
		/// </summary>
		public object GetProperty(string name, bool refresh = false)
		{
			lock (_properties)
			{
				if (!refresh && _properties.TryGetValue(name, out object known))
					return known;
			}
			object value;
			switch (name)
			{
				case "ClientVersionNumber":
					using (var connection = new OracleConnection(ConnectionString))
						value = OracleServerInformation.GetVersionNumber(connection.ClientVersion);
					break;
				case "Tablespaces":
					IDbObjectManager manager = Devart.Shell.ServiceManager.Container.Resolve<IDbObjectCache>().GetManager(this);
					var tablespaces = new System.Collections.ArrayList();
					QueryHelper.ExecuteReader(this, "SELECT TABLESPACE_NAME FROM DBA_TABLESPACES ORDER BY TABLESPACE_NAME", reader =>
					{
						while (reader.Read())
							tablespaces.Add(reader.GetString(0));
					}, null);
					for (int i = 0; i < tablespaces.Count; i++)
						tablespaces[i] = manager.CreateObjectByType((string)tablespaces[i], true, false, true, "Tablespace");
					value = tablespaces;
					break;
				case "GetConnectedUserName":
					value = QueryHelper.ExecuteScalar(this, "SELECT USER FROM DUAL", null);
					break;
				default:
					return null;
			}
			lock (_properties)
				_properties[name] = value;
			return value;
		}

		public bool IsFatalError(Exception exception) => exception is OracleException error && Array.IndexOf(FatalErrors, error.Code) >= 0;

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

		/// <summary>
		/// The provider's server information as the container makes it: of no server (version 0),
		/// it encodes versions (GetServerVersionNumber).
		/// </summary>
		public OracleServerInformation()
		{
		}

		public OracleServerInformation(OracleConnection connection)
		{
			ServerVersion = connection.ServerVersion;
			ServerVersionNumber = GetVersionNumber(ServerVersion);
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

		public int GetServerVersionNumber(string version) => GetVersionNumber(version);

		/// <summary>
		/// The number of the first version in the text ("19.0.0.0", a banner's "Release 19.0.0.0.0"),
		/// 0 when it has none.
		/// </summary>
		internal static int GetVersionNumber(string text)
		{
			Match version = Regex.Match(text ?? string.Empty, @"(\d+)\.(\d+)(?:\.(\d+))?");
			if (!version.Success)
				return 0;
			return int.Parse(version.Groups[1].Value) * 10000 + int.Parse(version.Groups[2].Value) * 1000
				+ (version.Groups[3].Success ? int.Parse(version.Groups[3].Value) * 100 : 0);
		}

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

		/// <summary>
		/// The words Oracle's SQL reserves: as a name they are quoted.
		/// </summary>
		private static readonly HashSet<string> ReservedWords = new HashSet<string>(("ACCESS ADD ALL ALTER AND ANY AS ASC AUDIT BETWEEN BY CHAR CHECK CLUSTER COLUMN "
			+ "COMMENT COMPRESS CONNECT CREATE CURRENT DATE DECIMAL DEFAULT DELETE DESC DISTINCT DROP ELSE EXCLUSIVE EXISTS FILE FLOAT FOR FROM "
			+ "GRANT GROUP HAVING IDENTIFIED IMMEDIATE IN INCREMENT INDEX INITIAL INSERT INTEGER INTERSECT INTO IS LEVEL LIKE LOCK LONG MAXEXTENTS "
			+ "MINUS MLSLABEL MODE MODIFY NOAUDIT NOCOMPRESS NOT NOWAIT NULL NUMBER OF OFFLINE ON ONLINE OPTION OR ORDER PCTFREE PRIOR PUBLIC RAW "
			+ "RENAME RESOURCE REVOKE ROW ROWID ROWNUM ROWS SELECT SESSION SET SHARE SIZE SMALLINT START SUCCESSFUL SYNONYM SYSDATE TABLE THEN TO "
			+ "TRIGGER UID UNION UNIQUE UPDATE USER VALIDATE VALUES VARCHAR VARCHAR2 VIEW WHENEVER WHERE WITH").Split(' '));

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
			if ((options & (ValidateOptions.RegularIdentifiers | ValidateOptions.IrregularIdentifiers | ValidateOptions.KeywordIdentifiers)) != 0)
				return ValidateIdentifier(name, options);
			if ((options & (ValidateOptions.ToSingleQuote | ValidateOptions.TrimBeginningAndEnding | ValidateOptions.ToUpperUnquoted
				| ValidateOptions.DoubleQuota | ValidateOptions.SpecialChars | ValidateOptions.MixCase)) != 0)
				return ValidateSingleName(name, options);
			bool fold = (options & ValidateOptions.Normalize) != 0 && (options & ValidateOptions.AsTypedOption) == 0;
			bool keywords = (options & ValidateOptions.IdentifierQuoting) != 0;
			if ((options & (ValidateOptions.QuoteNonRegularNamesOption | ValidateOptions.UseLocalName)) != 0)
			{
				string identifier = fold && !IsQuoted(name) ? name.ToUpperInvariant() : name;
				return IsQuoted(identifier) || (RegularName.IsMatch(identifier) && !(keywords && ReservedWords.Contains(identifier))) ? identifier : "\"" + identifier + "\"";
			}
			string[] parts = Split(name, true, true);
			if (fold)
				parts = parts.Select(n => IsQuoted(n) ? n : n.ToUpperInvariant()).ToArray();
			if (keywords)
				return string.Join(".", parts.Select(n => IsQuoted(n) || (RegularName.IsMatch(n) && !ReservedWords.Contains(n)) ? n : "\"" + n + "\""));
			return Build(parts);
		}

		public string NormalizeObjectName(string name) => IsQuoted(name) ? ClearQuotes(name) : name?.ToUpperInvariant();

		/// <summary>
		/// A name of one of the kinds the options take (regular, irregular, keyword), as a statement
		/// takes it: a regular one in upper case, the others quoted.
		/// </summary>
		private string ValidateIdentifier(string name, ValidateOptions options)
		{
			if (string.IsNullOrEmpty(name))
				throw new Devart.Shell.MessageException(DbErrorsRes.EmptyObjectName);
			bool quoted = IsQuoted(name);
			string identifier = quoted ? ClearQuotes(name) : name;
			string upper = identifier.ToUpperInvariant();
			ValidateOptions kind = quoted || !RegularName.IsMatch(upper) ? ValidateOptions.IrregularIdentifiers
				: ReservedWords.Contains(upper) ? ValidateOptions.KeywordIdentifiers : ValidateOptions.RegularIdentifiers;
			if ((options & kind) == 0)
				throw new Devart.Shell.MessageException(string.Format(DbErrorsRes.InvalidObjectName, name));
			return kind == ValidateOptions.RegularIdentifiers ? upper : "\"" + identifier + "\"";
		}

		/// <summary>
		/// The name as one identifier: trimmed, folded, its double quotes doubled as the options
		/// ask, and quoted when they find it needs it (a quoted name is left as it is).
		/// </summary>
		private static string ValidateSingleName(string name, ValidateOptions options)
		{
			string identifier = (options & ValidateOptions.TrimBeginningAndEnding) != 0 ? name?.Trim() : name;
			if (string.IsNullOrEmpty(identifier) || (identifier.Length > 1 && identifier[0] == '"' && identifier[identifier.Length - 1] == '"'))
				return identifier;
			if ((options & ValidateOptions.ToUpperUnquoted) != 0)
				identifier = identifier.ToUpperInvariant();
			bool quote = false;
			if ((options & ValidateOptions.DoubleQuota) != 0 && identifier.IndexOf('"') >= 0)
			{
				identifier = identifier.Replace("\"", "\"\"");
				quote = true;
			}
			if ((options & ValidateOptions.MixCase) != 0 && identifier != identifier.ToUpperInvariant())
				quote = true;
			if ((options & ValidateOptions.SpecialChars) != 0 && !RegularName.IsMatch(identifier.ToUpperInvariant()))
				quote = true;
			if ((options & ValidateOptions.ToSingleQuote) != 0 && !RegularName.IsMatch(identifier))
				quote = true;
			return quote ? "\"" + identifier + "\"" : identifier;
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
