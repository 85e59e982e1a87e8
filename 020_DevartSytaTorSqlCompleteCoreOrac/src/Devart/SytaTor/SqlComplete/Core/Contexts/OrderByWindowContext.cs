using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// ORDER BY of an analytic function's window.
	/// </summary>
	public class OrderByWindowContext : OrderByContext
	{
		public OrderByWindowContext(CodeContexts id)
			: base(id)
		{
		}
	}
}
