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

namespace Devart.SytaTor.DataGeneration
{
	/// <summary>
	/// Fills the checked tables with their RowsToGenerate rows: each checked column's value from
	/// its generator (the one the column names, else the one that fits it best) with its options,
	/// made the provider's value of the column's type. Populate inserts the rows with bind
	/// variables in one transaction (rolled back on an error or a cancel); WriteScript writes the
	/// same INSERTs with the values as literals, and a COMMIT. A row that repeats the values of a
	/// unique index (the cache repository's groups) is made again. Progress tells the percentage of
	/// the rows made, with the table being filled.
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

		public void Populate(IEnumerable<DgTable> tables, CancellationToken cancellationToken)
		{
			IDataConnectionSupport connectionSupport = settings.ConnectionSupport;
			var context = settings.Container.Resolve<LockConnectionContext>();
			IDbConnectionExtension connection = connectionSupport.LockConnection(settings.DatabaseName == null ? context.SetDatabase(connectionSupport) : context.SetDatabase(settings.DatabaseName));
			try
			{
				// Read committed is Oracle's own isolation level.
				using (IDbTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					IDbCommandExtension command = null;
					try
					{
						Generate(tables, cancellationToken, (table, columns) =>
						{
							command?.Dispose();
							command = connectionSupport.CreateCommand(GetInsert(table, columns) + string.Join(", ", columns.Select((c, i) => ":p" + i)) + ")");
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
					}
					finally
					{
						command?.Dispose();
					}
					transaction.Commit();
				}
			}
			finally
			{
				connectionSupport.UnlockConnection(connection);
			}
		}

		public void WriteScript(IEnumerable<DgTable> tables, TextWriter writer)
		{
			string insert = null;
			Generate(tables, CancellationToken.None, (table, columns) => insert = GetInsert(table, columns),
				values => writer.WriteLine(insert + string.Join(", ", values.Select(FormatValue)) + ");"));
			writer.WriteLine("COMMIT;");
		}

		/// <summary>
		/// Makes the rows: begin is told each table's columns to fill (none: the table is left out),
		/// write each row's values.
		/// </summary>
		private void Generate(IEnumerable<DgTable> tables, CancellationToken cancellationToken, Action<DgTable, List<DgColumn>> begin, Action<object[]> write)
		{
			var registrator = settings.Container.Resolve<DgRegistrator>();
			var converter = settings.Container.Resolve<IDgDatabaseValueConverter>();
			List<DgTable> filled = tables.Where(t => t.Checked && t.RowsToGenerate > 0).ToList();
			DatabaseCacheRepository cache = settings.Container.IsRegistered<DatabaseCacheRepository>()
				? settings.Container.Resolve<DatabaseCacheRepository>(settings, filled)
				: new DatabaseCacheRepository(settings, filled);
			long total = filled.Sum(t => (long)t.RowsToGenerate);
			long done = 0;
			foreach (DgTable table in filled)
			{
				var columns = new List<DgColumn>();
				var generators = new List<IDataGenerator>();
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
		}

		/// <summary>
		/// INSERT INTO "HR"."T" ("C1", "C2") VALUES (, which the values and ")" end.
		/// </summary>
		private static string GetInsert(DgTable table, List<DgColumn> columns)
		{
			return "INSERT INTO " + table.FullName + " (" + string.Join(", ", columns.Select(c => c.FullName)) + ") VALUES (";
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

		private static string Quote(string text)
		{
			return "'" + text.Replace("'", "''") + "'";
		}
	}
}
