using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// A function used as a data type source: functions, their packages, synonyms and schemas.
	/// </summary>
	public class OracleFunctionContext : CodeContext
	{
		public OracleFunctionContext(CodeContexts name)
			: base(name, DeclarationType.Function | DeclarationType.Package | DeclarationType.Synonym | DeclarationType.Database,
				DeclarationType.Package | DeclarationType.Database)
		{
		}
	}
}
