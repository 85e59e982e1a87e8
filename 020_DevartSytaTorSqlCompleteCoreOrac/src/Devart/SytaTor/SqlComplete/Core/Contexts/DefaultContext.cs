using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The start of a statement: the statement keywords only.
	/// </summary>
	public class DefaultContext : CodeContext
	{
		public DefaultContext()
			: base(CodeContexts.None)
		{
		}

		protected override bool ExcludeFunction(KeywordItem item)
		{
			return !ContextKeywords.Statement.Contains(item.Text);
		}
	}
}
