using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The HAVING condition: an expression over the grouped rows.
	/// </summary>
	public class HavingContext : ExpressionContext
	{
		public HavingContext(CodeContexts id)
			: base(id)
		{
		}
	}
}
