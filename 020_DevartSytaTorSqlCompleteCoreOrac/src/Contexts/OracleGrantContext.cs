using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// GRANT and REVOKE: the objects privileges are granted on, and the users and roles that get them.
	/// </summary>
	public class OracleGrantContext : CodeContext
	{
		private static readonly BitSet GrantableTypes = DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView |
			DeclarationType.Sequence | DeclarationType.Procedure | DeclarationType.Function | DeclarationType.Package | DeclarationType.Type |
			DeclarationType.Synonym;

		public OracleGrantContext(CodeContexts name)
			: base(name, GrantableTypes | DeclarationType.User | DeclarationType.Role | DeclarationType.Database, DeclarationType.Database)
		{
		}
	}
}
