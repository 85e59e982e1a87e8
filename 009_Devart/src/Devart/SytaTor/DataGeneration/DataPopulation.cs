using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Devart.Data.Oracle;
using Devart.SytaTor.Data;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Fills the checked tables with their RowsToGenerate rows: each checked column's value from
	/// its generator (the one the column names, else the one that fits it best) with its options,
	/// made the provider's value of the column's type. Populate inserts the rows with bind
	/// variables in one transaction, or one a table (ExecuteAsSingleTransaction), rolled back on a
	/// cancel and on an error (RollbackOnError; else what was inserted is committed); WriteScript
	/// writes the same INSERTs with the values as literals, and a COMMIT (a COMMIT a table), with
	/// comments (ExcludeComments), PROMPT lines (IncludePrintComments) and WHENEVER SQLERROR EXIT
	/// ROLLBACK (RollbackOnError). Both disable the tables' enabled foreign keys
	/// (DisableForeignKeys) and their triggers (DisableDmlTriggers) around the inserts and enable
	/// them again. A row that repeats the values of a unique index (the cache repository's groups)
	/// is made again; the generators are disposed after each table. Progress tells the percentage
	/// of the rows made, with the table being filled.
	/// </summary>
	public class DataPopulation
	{
		/// <summary>
		/// How often a row is made again before a unique index is taken as exhausted.
		/// </summary>
		private const int MaxRowAttempts = 100;

		private readonly DgSettings settings;

		public DataPopulation(DgSettings settings)
		{
			this.settings = settings;
		}

		public event EventHandler<ProgressChangedEventArgs> Progress;

		/// <summary>
		/// The population's options (the provider's, by their names); without them the rows go in
		/// one transaction rolled back on an error, the tables named with their schemas, with no
		/// comments, and no foreign keys or triggers disabled.
		/// </summary>
		public DgDataSynchronizationOptions Options { get; set; }

		public void Populate(IEnumerable<DgTable> tables, CancellationToken cancellationToken)
		{
			bool singleTransaction = GetOption("ExecuteAsSingleTransaction", true);
			bool rollbackOnError = GetOption("RollbackOnError", true);
			List<DgTable> filled = tables.Where(t => t.Checked && t.RowsToGenerate > 0).ToList();
			List<(DgTable Table, string Name)> foreignKeys = ReadForeignKeys(filled);
			IDataConnectionSupport connectionSupport = settings.ConnectionSupport;
			var context = settings.Container.Resolve<LockConnectionContext>();
			IDbConnectionExtension connection = connectionSupport.LockConnection(settings.DatabaseName == null ? context.SetDatabase(connectionSupport) : context.SetDatabase(settings.DatabaseName));
			settings.Connection = connection;
			try
			{
				Execute(connection, GetAlters(filled, foreignKeys, false, true).SelectMany(a => a.Statements));
				IDbTransaction transaction = null;
				IDbCommandExtension command = null;
				try
				{
					Generate(filled, cancellationToken, (table, columns) =>
					{
						command?.Dispose();
						if (transaction == null || !singleTransaction)
						{
							transaction?.Commit();
							transaction?.Dispose();
							// Read committed is Oracle's own isolation level.
							transaction = settings.Transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
						}
						command = connectionSupport.CreateCommand(GetInsert(table, columns, true) + string.Join(", ", columns.Select((c, i) => ":p" + i)) + ")");
						command.Connection = connection;
						command.Transaction = transaction;
						for (int i = 0; i < columns.Count; i++)
						{
							IDbDataParameter parameter = command.CreateParameter();
							parameter.ParameterName = "p" + i;
							command.Parameters.Add(parameter);
						}
					}, values =>
					{
						for (int i = 0; i < values.Length; i++)
						{
							((IDbDataParameter)command.Parameters[i]).Value = values[i] ?? DBNull.Value;
						}
						command.ExecuteNonQuery();
					});
					transaction?.Commit();
				}
				catch (Exception e)
				{
					if (transaction != null)
					{
						if (rollbackOnError || e is OperationCanceledException)
						{
							transaction.Rollback();
						}
						else
						{
							transaction.Commit();
						}
					}
					throw;
				}
				finally
				{
					command?.Dispose();
					transaction?.Dispose();
					Execute(connection, GetAlters(filled, foreignKeys, true, true).SelectMany(a => a.Statements));
				}
			}
			finally
			{
				settings.Connection = null;
				settings.Transaction = null;
				connectionSupport.UnlockConnection(connection);
			}
		}

		public void WriteScript(IEnumerable<DgTable> tables, TextWriter writer)
		{
			bool singleTransaction = GetOption("ExecuteAsSingleTransaction", true);
			bool comments = !GetOption("ExcludeComments", true);
			bool prompts = GetOption("IncludePrintComments", false);
			bool schemaPrefix = GetOption("UseSchemaNamePrefix", true);
			List<DgTable> filled = tables.Where(t => t.Checked && t.RowsToGenerate > 0).ToList();
			List<(DgTable Table, string Name)> foreignKeys = ReadForeignKeys(filled);
			if (GetOption("RollbackOnError", false))
			{
				writer.WriteLine("WHENEVER SQLERROR EXIT ROLLBACK");
			}
			WriteAlters(writer, GetAlters(filled, foreignKeys, false, schemaPrefix), comments);
			string insert = null;
			Generate(filled, CancellationToken.None, (table, columns) =>
			{
				if (insert != null && !singleTransaction)
				{
					writer.WriteLine("COMMIT;");
				}
				insert = GetInsert(table, columns, schemaPrefix);
				string text = string.Format(OracleDataGeneratorSR.PopulationScriptInsertRows, table.RowsToGenerate, GetName(table, schemaPrefix));
				if (comments)
				{
					writer.WriteLine("-- " + text);
				}
				if (prompts)
				{
					writer.WriteLine("PROMPT " + text);
				}
			}, values => writer.WriteLine(insert + string.Join(", ", values.Select(FormatValue)) + ");"));
			writer.WriteLine("COMMIT;");
			WriteAlters(writer, GetAlters(filled, foreignKeys, true, schemaPrefix), comments);
		}

		/// <summary>
		/// The option's value, or none when there are no options or they have no such option.
		/// </summary>
		private bool GetOption(string name, bool none)
		{
			return Options != null && Options.IsOptionSupported(name) ? (bool)Options.GetValue(name) : none;
		}

		/// <summary>
		/// The enabled foreign keys of the tables, when the options disable them (ALL_CONSTRAINTS).
		/// </summary>
		private List<(DgTable Table, string Name)> ReadForeignKeys(List<DgTable> tables)
		{
			var foreignKeys = new List<(DgTable Table, string Name)>();
			if (!GetOption("DisableForeignKeys", false))
			{
				return foreignKeys;
			}
			foreach (DgTable table in tables)
			{
				QueryHelper.ExecuteReader(settings.ConnectionSupport, "SELECT CONSTRAINT_NAME FROM ALL_CONSTRAINTS WHERE OWNER = :owner AND TABLE_NAME = :name"
					+ " AND CONSTRAINT_TYPE = 'R' AND STATUS = 'ENABLED' ORDER BY CONSTRAINT_NAME", reader =>
				{
					while (reader.Read())
					{
						foreignKeys.Add((table, reader.GetString(0)));
					}
				}, null, ("owner", table.Schema), ("name", table.Name));
			}
			return foreignKeys;
		}

		/// <summary>
		/// The ALTER TABLE statements that disable (enable: enable again) the foreign keys given and,
		/// when the options ask, the tables' triggers, each group with its comment; the triggers are
		/// enabled before the keys, as they were disabled after them.
		/// </summary>
		private List<(string Comment, List<string> Statements)> GetAlters(List<DgTable> tables, List<(DgTable Table, string Name)> foreignKeys, bool enable, bool schemaPrefix)
		{
			string state = enable ? " ENABLE" : " DISABLE";
			var alters = new List<(string Comment, List<string> Statements)>
			{
				(enable ? OracleDataGeneratorSR.PopulationScriptEnableForeignKeys : OracleDataGeneratorSR.PopulationScriptDisableForeignKeys,
					foreignKeys.Select(k => "ALTER TABLE " + GetName(k.Table, schemaPrefix) + state + " CONSTRAINT " + DgTable.QuoteName(k.Name)).ToList()),
				(enable ? OracleDataGeneratorSR.PopulationScriptEnableDmlTriggers : OracleDataGeneratorSR.PopulationScriptDisableDmlTriggers,
					GetOption("DisableDmlTriggers", false) ? tables.Select(t => "ALTER TABLE " + GetName(t, schemaPrefix) + state + " ALL TRIGGERS").ToList() : new List<string>())
			};
			if (enable)
			{
				alters.Reverse();
			}
			return alters.Where(a => a.Statements.Count > 0).ToList();
		}

		private static void WriteAlters(TextWriter writer, List<(string Comment, List<string> Statements)> alters, bool comments)
		{
			foreach (var (comment, statements) in alters)
			{
				if (comments)
				{
					writer.WriteLine("-- " + comment);
				}
				statements.ForEach(s => writer.WriteLine(s + ";"));
			}
		}

		private void Execute(IDbConnectionExtension connection, IEnumerable<string> statements)
		{
			foreach (string sql in statements)
			{
				using (IDbCommandExtension command = settings.ConnectionSupport.CreateCommand(sql))
				{
					command.Connection = connection;
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Makes the rows of the tables (checked, with rows to make): begin is told each table's
		/// columns to fill (none: the table is left out), write each row's values.
		/// </summary>
		private void Generate(List<DgTable> tables, CancellationToken cancellationToken, Action<DgTable, List<DgColumn>> begin, Action<object[]> write)
		{
			var registrator = settings.Container.Resolve<DgRegistrator>();
			var converter = settings.Container.Resolve<IDgDatabaseValueConverter>();
			DatabaseCacheRepository cache = settings.Container.IsRegistered<DatabaseCacheRepository>()
				? settings.Container.Resolve<DatabaseCacheRepository>(settings, tables)
				: new DatabaseCacheRepository(settings, tables);
			long total = tables.Sum(t => (long)t.RowsToGenerate);
			long done = 0;
			foreach (DgTable table in tables)
			{
				var columns = new List<DgColumn>();
				var generators = new List<IDataGenerator>();
				try
				{
					foreach (DgColumn column in table.Columns.Where(c => c.Checked))
					{
						GeneratorInfo info = column.GeneratorGuid != Guid.Empty ? registrator.GetGeneratorInfo(column.GeneratorGuid) : registrator.GetGeneratorInfo(column);
						if (info != null)
						{
							columns.Add(column);
							generators.Add(info.CreateGenerator(column.Options ?? info.CreateOptions(settings.Container, column, settings)));
						}
					}
					if (columns.Count == 0)
					{
						continue;
					}
					begin(table, columns);
					var context = new DgContext(settings);
					for (int row = 0; row < table.RowsToGenerate; row++)
					{
						object[] values = new object[columns.Count];
						for (int attempt = 0; ; attempt++)
						{
							cancellationToken.ThrowIfCancellationRequested();
							context.RowIndex = row;
							context.Row.Clear();
							for (int i = 0; i < columns.Count; i++)
							{
								context.Column = columns[i];
								object value = generators[i].GenerateNext(context);
								context.Row[columns[i].Name] = value;
								if (!converter.ConvertToProdiderType(columns[i].DataType, value, out values[i]))
								{
									throw new InvalidOperationException(string.Format(OracleDataGeneratorSR.PopulationValueNotConverted, value, columns[i].Name, table.FullName));
								}
							}
							if (cache.TryAddRow(table, columns.Select((c, i) => (c.Name, values[i])).ToDictionary(v => v.Name, v => v.Item2)))
							{
								break;
							}
							if (attempt == MaxRowAttempts)
							{
								throw new InvalidOperationException(string.Format(OracleDataGeneratorSR.PopulationUniqueValuesExhausted, table.FullName));
							}
						}
						write(values);
						done++;
						Progress?.Invoke(this, new ProgressChangedEventArgs((int)(done * 100 / total), table));
					}
				}
				finally
				{
					// A generator may hold a process (Python's) for its table's rows.
					foreach (IDisposable generator in generators.OfType<IDisposable>())
					{
						generator.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// INSERT INTO "HR"."T" ("C1", "C2") VALUES (, which the values and ")" end.
		/// </summary>
		private static string GetInsert(DgTable table, List<DgColumn> columns, bool schemaPrefix)
		{
			return "INSERT INTO " + GetName(table, schemaPrefix) + " (" + string.Join(", ", columns.Select(c => c.FullName)) + ") VALUES (";
		}

		/// <summary>
		/// A value as a script writes it: NULL, a number as it is, a text quoted, a date as TO_DATE,
		/// a timestamp as TO_TIMESTAMP[_TZ], an interval as TO_DSINTERVAL or TO_YMINTERVAL, bytes as
		/// HEXTORAW.
		/// </summary>
		private static string FormatValue(object value)
		{
			switch (value)
			{
				case null:
				case DBNull _:
					return "NULL";
				case string text:
					return Quote(text);
				case OracleDate date:
					return "TO_DATE(" + Quote(date.ToString()) + ", 'YYYY-MM-DD HH24:MI:SS')";
				case DateTime date:
					return "TO_DATE(" + Quote(date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)) + ", 'YYYY-MM-DD HH24:MI:SS')";
				case OracleTimeStamp stamp:
					string time = stamp.Value.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
					return stamp.TimeStampType == OracleDbType.TimeStampTZ
						? "TO_TIMESTAMP_TZ(" + Quote(time + (stamp.Offset < TimeSpan.Zero ? " -" : " +") + stamp.Offset.ToString(@"hh\:mm", CultureInfo.InvariantCulture)) + ", 'YYYY-MM-DD HH24:MI:SS.FF TZH:TZM')"
						: "TO_TIMESTAMP(" + Quote(time) + ", 'YYYY-MM-DD HH24:MI:SS.FF')";
				case OracleIntervalDS interval:
					return "TO_DSINTERVAL(" + Quote(interval.ToString()) + ")";
				case OracleIntervalYM interval:
					return "TO_YMINTERVAL(" + Quote(interval.ToString()) + ")";
				case byte[] bytes:
					return "HEXTORAW('" + string.Concat(bytes.Select(b => b.ToString("X2", CultureInfo.InvariantCulture))) + "')";
				case OracleNumber number:
					return number.ToString();
				case IFormattable number:
					return number.ToString(null, CultureInfo.InvariantCulture);
				default:
					return Quote(value.ToString());
			}
		}

		/// <summary>
		/// The table's quoted name, with its schema or without.
		/// </summary>
		private static string GetName(DgTable table, bool schemaPrefix)
		{
			return schemaPrefix ? table.FullName : DgTable.QuoteName(table.Name);
		}

		private static string Quote(string text)
		{
			return "'" + text.Replace("'", "''") + "'";
		}
	}
}
