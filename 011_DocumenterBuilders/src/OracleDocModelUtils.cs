/*
 * Adapts the shared documenter model utilities for Oracle: it takes the database-loading text from
 * OracleDocumenterSR and turns on UseSchemaNamePrefix for model SQL scripts.
 */
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Oracle;
using Devart.Shell;

namespace DocumenterBuilders
{
	#region Services
	internal class OracleDocModelUtils : DocModelUtils
	{
		public OracleDocModelUtils(IIocContainer c)
			: base(c)
		{
		}

		public override string DatabaseLoading
		{
			get
			{
				return OracleDocumenterSR.DatabaseLoading;
			}
		}

		public override void TuneDocModelSqlScriptOption(ISchemaComparisonOptions options)
		{
			base.TuneDocModelSqlScriptOption(options);
			// Set after the base call, so the base tuning cannot overwrite it.
			options.SetValue("UseSchemaNamePrefix", true);
		}
	}

	#endregion
}
