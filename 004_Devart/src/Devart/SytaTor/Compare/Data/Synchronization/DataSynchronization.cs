using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Devart.Shell;
using Devart.SytaTor.Compare.Data;
using Devart.SytaTor.Data;

namespace Devart.SytaTor.Compare.Data.Synchronization
{
	/// <summary>
	/// The DML that makes the changed side's rows like the other side's, table by table (the
	/// included tables whose rows differ): the rows only on the changed side deleted, those that
	/// differ updated, those only on the other side inserted, the table's triggers disabled around
	/// them (DisableDmlTriggers). The script writes the values as literals and ends with COMMIT;
	/// Execute runs the statements with bind variables in one transaction, committed at the end,
	/// and on an error rolled back (RollbackOnError) or committed as far as it went.
	/// </summary>
	public abstract class DataSynchronization : DatabaseSynchronization<DataComparisonObject>, IDataSynchronization
	{
		protected DataSynchronization(IStorageComparison comparison, IIocContainer container)
			: base(comparison, container)
		{
		}

		protected abstract IDmlGenerator DmlGenerator { get; }

		public override IList<DataComparisonObject> GetIncludedObjects()
		{
			return base.GetIncludedObjects().Where(o => o.IncludeInScript).ToList();
		}

		protected override void WriteScript(StringBuilder script)
		{
			bool comments = !GetOption<bool>("ExcludeComments");
			bool prompts = GetOption<bool>("IncludePrintComments");
			if (comments)
			{
				script.AppendLine("-- " + string.Format(CompareSR.SynchronizationScriptHeader, SourceToTargetDirection ? SourceProvider?.DisplayName : TargetProvider?.DisplayName, DestinationProvider?.DisplayName));
			}
			foreach (DataComparisonObject table in GetIncludedObjects())
			{
				string text = string.Format(CompareSR.DataSynchronizationScriptTable, GetTableName(table));
				if (comments)
				{
					script.AppendLine("-- " + text);
				}
				if (prompts)
				{
					script.AppendLine("PROMPT " + text);
				}
				foreach (string statement in GetTriggerStatements(table, false).Concat(GetRows(table).Select(r => DmlGenerator.Generate(table, r, SourceToTargetDirection, GetOption<bool>("UseSchemaNamePrefix"), null)))
					.Concat(GetTriggerStatements(table, true)).Where(s => s != null))
				{
					script.AppendLine(statement + ";");
				}
			}
			script.AppendLine("COMMIT;");
		}

		protected override void ExecuteCommands(IDataConnectionSupport connectionSupport, IDbConnectionExtension connection)
		{
			IList<DataComparisonObject> tables = GetIncludedObjects();
			foreach (string statement in tables.SelectMany(t => GetTriggerStatements(t, false)))
			{
				ExecuteCommand(connectionSupport, connection, null, statement, null);
			}
			IDbTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);
			try
			{
				foreach (DataComparisonObject table in tables)
				{
					foreach (RowDifference row in GetRows(table))
					{
						var parameters = new List<object>();
						string sql = DmlGenerator.Generate(table, row, SourceToTargetDirection, GetOption<bool>("UseSchemaNamePrefix"), parameters);
						if (sql != null)
						{
							ExecuteCommand(connectionSupport, connection, transaction, sql, parameters);
						}
					}
				}
				transaction.Commit();
			}
			catch (Exception)
			{
				if (GetOption<bool>("RollbackOnError"))
				{
					transaction.Rollback();
				}
				else
				{
					transaction.Commit();
				}
				throw;
			}
			finally
			{
				transaction.Dispose();
				foreach (string statement in tables.SelectMany(t => GetTriggerStatements(t, true)))
				{
					ExecuteCommand(connectionSupport, connection, null, statement, null);
				}
			}
		}

		/// <summary>
		/// The rows that change, the deleted first, then the updated, then the inserted.
		/// </summary>
		protected IEnumerable<RowDifference> GetRows(DataComparisonObject table)
		{
			ComparisonState deleted = SourceToTargetDirection ? ComparisonState.OnlyInTarget : ComparisonState.OnlyInSource;
			ComparisonState inserted = SourceToTargetDirection ? ComparisonState.OnlyInSource : ComparisonState.OnlyInTarget;
			return table.Rows.Where(r => r.State == deleted).Concat(table.Rows.Where(r => r.State == ComparisonState.Different)).Concat(table.Rows.Where(r => r.State == inserted));
		}

		/// <summary>
		/// The statements that disable (enable: enable again) the changed table's triggers, when the
		/// options ask.
		/// </summary>
		protected abstract IList<string> GetTriggerStatements(DataComparisonObject table, bool enable);

		/// <summary>
		/// The changed side's table as the script names it.
		/// </summary>
		protected string GetTableName(DataComparisonObject table)
		{
			ComparedObject changed = SourceToTargetDirection ? table.Target : table.Source;
			return changed == null ? table.Name : changed.FullName;
		}
	}
}
