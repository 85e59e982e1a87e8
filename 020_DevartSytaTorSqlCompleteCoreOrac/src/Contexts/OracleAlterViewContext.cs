/*
 * Offers views, materialized views and schemas after ALTER VIEW, with schemas as qualifiers, the
 * same sets the core factory gives ViewNameContext.
 */
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
	/// <summary>
	/// The view of ALTER VIEW.
	/// </summary>
	public class OracleAlterViewContext : CodeContext
	{
		public OracleAlterViewContext(CodeContexts name)
			: base(name, DeclarationType.View | DeclarationType.MaterializedView | DeclarationType.Database, DeclarationType.Database)
		{
		}
	}
}
