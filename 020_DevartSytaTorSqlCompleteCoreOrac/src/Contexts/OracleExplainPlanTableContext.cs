/*
 * Sets which declarations completion offers where EXPLAIN PLAN INTO names its plan table.
 */
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// The plan table of EXPLAIN PLAN INTO.
	/// </summary>
	public class OracleExplainPlanTableContext : CodeContext
	{
		/// <summary>
		/// Tables, synonyms and databases are listed, and Database is the only owner type, so a
		/// name here may be qualified only through a database.
		/// </summary>
		public OracleExplainPlanTableContext(CodeContexts name)
			: base(name, DeclarationType.Table | DeclarationType.Synonym | DeclarationType.Database, DeclarationType.Database)
		{
		}
	}
}
