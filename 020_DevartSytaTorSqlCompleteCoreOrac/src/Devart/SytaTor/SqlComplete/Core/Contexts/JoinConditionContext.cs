using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The ON condition of a join.
	/// </summary>
	public class JoinConditionContext : ExpressionContext
	{
		public JoinConditionContext(CodeContexts id)
			: base(id)
		{
		}
	}
}
