using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// GROUP BY: expressions, and the extra types given.
	/// </summary>
	public class GroupByContext : ExpressionContext
	{
		public GroupByContext(CodeContexts id, BitSet extraTypes)
			: base(id)
		{
			AddType(extraTypes);
		}
	}
}
