using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// The view named again in ALTER VIEW ... AS (its second naming).
	/// </summary>
	public class OracleAlterViewAsContext : OracleAlterViewContext
	{
		public OracleAlterViewAsContext(CodeContexts name)
			: base(name)
		{
		}
	}
}
