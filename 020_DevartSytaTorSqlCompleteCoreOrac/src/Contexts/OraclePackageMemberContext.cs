using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// A member of a package (pkg.|): its routines, variables, types, cursors and exceptions.
	/// </summary>
	public class OraclePackageMemberContext : CodeContext
	{
		public OraclePackageMemberContext(CodeContexts name)
			: base(name, DeclarationType.PackageLevelObjects, DeclarationType.Package | DeclarationType.Database, DeclarationType.Package | DeclarationType.PackageBody)
		{
		}
	}
}
