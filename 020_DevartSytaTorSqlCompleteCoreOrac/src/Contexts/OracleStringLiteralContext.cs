using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// Inside a string literal: nothing is offered.
	/// </summary>
	public class OracleStringLiteralContext : CodeContext
	{
		public OracleStringLiteralContext(CodeContexts name)
			: base(name)
		{
		}
	}
}
