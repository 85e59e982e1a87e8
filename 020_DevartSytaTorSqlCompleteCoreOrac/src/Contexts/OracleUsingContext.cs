using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// The source of MERGE ... USING, and the names of a column alias list: table sources and their schemas.
	/// </summary>
	public class OracleUsingContext : CodeContext
	{
		public OracleUsingContext(CodeContexts name)
			: base(name, DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView | DeclarationType.Synonym |
				DeclarationType.CteTable | DeclarationType.Database, DeclarationType.Database)
		{
		}
	}
}
