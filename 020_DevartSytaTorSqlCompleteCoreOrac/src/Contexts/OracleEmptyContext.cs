using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// No place to complete: nothing is offered.
	/// </summary>
	public class OracleEmptyContext : CodeContext
	{
		public OracleEmptyContext()
			: base(CodeContexts.None)
		{
		}
	}
}
