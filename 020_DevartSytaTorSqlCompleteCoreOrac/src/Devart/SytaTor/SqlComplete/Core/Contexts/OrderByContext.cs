using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// ORDER BY: expressions and the aliases of the select list.
	/// </summary>
	public class OrderByContext : ExpressionContext
	{
		public OrderByContext(CodeContexts id)
			: base(id)
		{
			AddType(DeclarationType.SelectListAlias, null, DeclarationType.SelectListAlias);
		}
	}
}
