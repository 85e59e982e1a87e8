using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The SET list of an UPDATE: the columns of the updated table, and expressions.
	/// </summary>
	public class SetContext : ExpressionContext
	{
		public SetContext(CodeContexts id)
			: base(id)
		{
		}
	}
}
