using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// The expression of RETURN (or a loop's exit condition).
	/// </summary>
	public class OracleReturnContext : ExpressionContext
	{
		public OracleReturnContext(CodeContexts name)
			: base(name)
		{
		}
	}
}
