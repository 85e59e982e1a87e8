using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// Inside a literal: nothing is offered.
	/// </summary>
	public class OracleLiteralContext : CodeContext
	{
		public OracleLiteralContext(CodeContexts name)
			: base(name)
		{
		}
	}
}
