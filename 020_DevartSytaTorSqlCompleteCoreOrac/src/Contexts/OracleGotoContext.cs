/*
 * Offers only label declarations after GOTO, passing no owner types to the base context.
 */
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// The label of GOTO.
	/// </summary>
	public class OracleGotoContext : CodeContext
	{
		public OracleGotoContext(CodeContexts name)
			: base(name, DeclarationType.Label)
		{
		}
	}
}
