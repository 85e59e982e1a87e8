using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// ASSOCIATE STATISTICS WITH FUNCTIONS (routineType Function) or INDEXTYPES (Procedure): routines and their owners.
	/// </summary>
	public class OracleStatisticsContext : CodeContext
	{
		public OracleStatisticsContext(CodeContexts name, BitSet routineType)
			: base(name, routineType | DeclarationType.Package | DeclarationType.Synonym | DeclarationType.Database,
				DeclarationType.Package | DeclarationType.Database)
		{
		}
	}
}
