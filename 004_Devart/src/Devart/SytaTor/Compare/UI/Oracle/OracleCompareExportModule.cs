/*
 * Lists the types the host should load for Oracle comparison: its registration and the option
 * groups for data editing and for schema and data comparison and synchronization.
 */
using System;
using System.Collections.Generic;
using Devart.Shell.Integration.Interfaces;
using Devart.SytaTor.Compare.Oracle;
using Devart.SytaTor.Compare.Oracle.Data.Comparison;
using Devart.SytaTor.Compare.Oracle.Data.Synchronization;
using Devart.SytaTor.Oracle;

namespace Devart.SytaTor.Compare.UI.Oracle
{
	/// <summary>
	/// The comparison's engine and option groups the host loads besides ExportModule's screens.
	/// </summary>
	internal class OracleCompareExportModule : IExportModule
	{
		public IEnumerable<Type> GetExports()
		{
			// Types are yielded lazily, one at a time, and the host receives them in this order.
			yield return typeof(OracleCompareRegistration);
			yield return typeof(DataEditorOptionGroup);
			yield return typeof(OracleSchemaComparisonOptionGroup);
			yield return typeof(OracleSchemaSynchronizationOptionGroup);
			yield return typeof(OracleDataComparisonOptionGroup);
			yield return typeof(OracleDataSynchronizationOptionGroup);
		}
	}
}
