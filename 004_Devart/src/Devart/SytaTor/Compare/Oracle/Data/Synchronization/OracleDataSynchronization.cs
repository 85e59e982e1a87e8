/*
 * Gives the data synchronization Oracle's DML generator and option group. When the
 * DisableDmlTriggers option is on, it surrounds each changed table's rows with statements that
 * turn its triggers off and back on. It also lists, once per object, the sequences that the
 * included tables' triggers depend on, looked up on the side being changed.
 */
using System.Collections.Generic;
using System.Linq;
using Devart.Shell;
using Devart.SytaTor.Compare.Data;
using Devart.SytaTor.Compare.Data.Synchronization;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.Compare.Oracle.Data.Synchronization
{
	/// <summary>
	/// Oracle's data synchronization: ALTER TABLE … DISABLE/ENABLE ALL TRIGGERS around a table's
	/// rows (DisableDmlTriggers), and the sequences the changed tables' triggers use, read from the
	/// changed side's catalog (ALL_TRIGGERS, ALL_DEPENDENCIES), for the rebuild page.
	/// </summary>
	public class OracleDataSynchronization : DataSynchronization, ISequencesSynchronizationProvider
	{
		private readonly IDmlGenerator dmlGenerator = new OracleDmlGenerator();
		private List<SequencesSynchronizationObject> sequences;

		public OracleDataSynchronization(IStorageComparison comparison, IIocContainer container)
			: base(comparison, container)
		{
			Options = new OracleDataSynchronizationOptionGroup { ComparisonOptions = comparison.Options };
		}

		protected override IDmlGenerator DmlGenerator => dmlGenerator;

		public List<SequencesSynchronizationObject> SequencesSynchronizationObjects
		{
			get
			{
				// The list is read on first access and kept for the life of this object, so later
				// changes to the included tables do not refresh it.
				if (sequences == null)
				{
					sequences = ReadSequences();
				}
				return sequences;
			}
		}

		protected override IList<string> GetTriggerStatements(DataComparisonObject table, bool enable)
		{
			var statements = new List<string>();
			// The changed table is the target when syncing source to target and the source
			// otherwise. A table missing on that side gets no statements.
			ComparedObject changed = SourceToTargetDirection ? table.Target : table.Source;
			if (changed != null && GetOption<bool>("DisableDmlTriggers"))
			{
				// For owner HR and table EMP, UseSchemaNamePrefix gives ALTER TABLE "HR"."EMP"
				// DISABLE ALL TRIGGERS. Without the prefix option, or with no owner, only "EMP" is
				// named.
				string name = (GetOption<bool>("UseSchemaNamePrefix") && changed.Owner != null ? "\"" + changed.Owner + "\"." : string.Empty) + "\"" + changed.Name + "\"";
				statements.Add("ALTER TABLE " + name + (enable ? " ENABLE" : " DISABLE") + " ALL TRIGGERS");
			}
			return statements;
		}

		private List<SequencesSynchronizationObject> ReadSequences()
		{
			var result = new List<SequencesSynchronizationObject>();
			// Only a database side has a catalog to query; any other provider yields an empty
			// list.
			var provider = DestinationProvider as DatabaseMetadataProvider;
			if (provider == null)
			{
				return result;
			}
			foreach (DataComparisonObject table in GetIncludedObjects())
			{
				ComparedObject changed = SourceToTargetDirection ? table.Target : table.Source;
				if (changed == null)
				{
					continue;
				}
				// Runs one query per included table, with owner and name bound as parameters.
				// DISTINCT removes repeats within one table, but a sequence used by triggers on
				// two tables is listed once for each.
				QueryHelper.ExecuteReader(provider.ConnectionSupport, "SELECT DISTINCT d.REFERENCED_OWNER, d.REFERENCED_NAME FROM ALL_TRIGGERS t JOIN ALL_DEPENDENCIES d"
					+ " ON d.OWNER = t.OWNER AND d.NAME = t.TRIGGER_NAME AND d.TYPE = 'TRIGGER' WHERE d.REFERENCED_TYPE = 'SEQUENCE' AND t.TABLE_OWNER = :owner AND t.TABLE_NAME = :name"
					+ " ORDER BY d.REFERENCED_OWNER, d.REFERENCED_NAME", reader =>
				{
					while (reader.Read())
					{
						// Each entry records the table it was found through, alongside the
						// sequence's owner and name.
						result.Add(new SequencesSynchronizationObject(new SequenceInfo { Owner = reader.GetString(0), Name = reader.GetString(1), TableOwner = changed.Owner, TableName = changed.Name }));
					}
				}, null, ("owner", changed.Owner), ("name", changed.Name));
			}
			return result;
		}
	}
}
