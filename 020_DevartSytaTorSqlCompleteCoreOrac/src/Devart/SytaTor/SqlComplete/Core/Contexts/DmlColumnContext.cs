using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// The column list of an INSERT (or of a MERGE branch): the target's columns; expressions too
	/// when allowExpressions.
	/// </summary>
	public class DmlColumnContext : CodeContext
	{
		private readonly bool allowExpressions;

		public DmlColumnContext(CodeContexts id, bool allowExpressions)
			: base(id, DeclarationType.Column, DeclarationType.Table | DeclarationType.View | DeclarationType.Synonym | DeclarationType.Database,
				DeclarationType.Table | DeclarationType.View)
		{
			this.allowExpressions = allowExpressions;
		}

		protected override bool ExcludeFunction(KeywordItem item)
		{
			return !allowExpressions || !ContextKeywords.Expression.Contains(item.Text);
		}
	}
}
