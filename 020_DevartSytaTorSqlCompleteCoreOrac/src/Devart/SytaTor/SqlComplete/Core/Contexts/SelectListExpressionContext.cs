using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// An expression inside the select list.
	/// </summary>
	public class SelectListExpressionContext : ExpressionContext
	{
		public SelectListExpressionContext(CodeContexts id)
			: base(id)
		{
		}
	}
}
