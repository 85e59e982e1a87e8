using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// A column of the select list.
	/// </summary>
	public class SelectColumnContext : ExpressionContext
	{
		public SelectColumnContext(CodeContexts id)
			: base(id)
		{
		}
	}
}
