using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// The package of CREATE PACKAGE BODY: packages, and the smart tag that writes the body of the chosen spec.
	/// </summary>
	public class OraclePackageBodyContext : CodeContext
	{
		public OraclePackageBodyContext(CodeContexts name)
			: base(name, DeclarationType.Package | DeclarationType.Database, DeclarationType.Database)
		{
			SetProperty("AllowedSmartTag", 101);
		}
	}
}
