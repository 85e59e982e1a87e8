using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// A default value: an expression.
	/// </summary>
	public class DefaultValueContext : ExpressionContext
	{
		public DefaultValueContext(CodeContexts id)
			: base(id)
		{
		}
	}
}
