using System;
using System.Data;
using System.Data.Common;
using Devart.Shell;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.Utils
{
	public delegate void ReaderReadDelegate(IDataReader reader);

	/// <summary>
	/// Runs a statement on a connection: the connection is locked for it, set to database (the
	/// connection's own when null), and given back afterwards. Parameters bind to :name.
	/// </summary>
	public static class QueryHelper
	{
		public static void ExecuteReader(IDataConnectionSupport connectionSupport, string sql, ReaderReadDelegate read, string database, params (string Name, object Value)[] parameters)
		{
			Execute(connectionSupport, sql, database, parameters, command =>
			{
				using (IDataReader reader = command.ExecuteReader())
					read(reader);
				return 0;
			});
		}

		/// <summary>
		/// The reader of the sql run on the command (its Connection set); null without a command.
		/// </summary>
		public static IDataReader ExecuteReader(DbCommand command, string sql)
		{
			if (command == null)
				return null;
			command.CommandText = sql;
			return command.ExecuteReader();
		}

		public static int ExecuteNonQuery(IDataConnectionSupport connectionSupport, string sql, string database, params (string Name, object Value)[] parameters)
			=> Execute(connectionSupport, sql, database, parameters, command => command.ExecuteNonQuery());

		public static object ExecuteScalar(IDataConnectionSupport connectionSupport, string sql, string database, params (string Name, object Value)[] parameters)
			=> Execute(connectionSupport, sql, database, parameters, command => command.ExecuteScalar());

		/// <summary>
		/// The columns of the statement's result, from a command whose Connection is set.
		/// </summary>
		public static DataTable GetSchemaTable(IDbCommandExtension command, string sql)
		{
			command.CommandText = sql;
			using (IDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
				return reader.GetSchemaTable();
		}

		private static T Execute<T>(IDataConnectionSupport connectionSupport, string sql, string database, (string Name, object Value)[] parameters, Func<IDbCommand, T> run)
		{
			var context = ServiceManager.GetContainer(connectionSupport.Provider).Resolve<LockConnectionContext>();
			IDbConnectionExtension connection = connectionSupport.LockConnection(database == null ? context.SetDatabase(connectionSupport) : context.SetDatabase(database));
			try
			{
				using (IDbCommandExtension command = connectionSupport.CreateCommand(sql))
				{
					command.Connection = connection;
					foreach (var (name, value) in parameters)
					{
						IDbDataParameter parameter = command.CreateParameter();
						parameter.ParameterName = name;
						parameter.Value = value ?? DBNull.Value;
						command.Parameters.Add(parameter);
					}
					return run(command);
				}
			}
			finally
			{
				connectionSupport.UnlockConnection(connection);
			}
		}
	}
}
