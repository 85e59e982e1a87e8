/*
 * Builds the expression context. Columns, aliases, objects, functions, variables, parameters,
 * constants and schemas are offered, qualified by aliases, objects, packages or schemas, with
 * aliases as local owners, and only expression keywords stay in the list.
 */
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// An expression: columns of the statement's tables, their qualifiers, variables, parameters,
	/// functions, and the expression keywords.
	/// </summary>
	public class ExpressionContext : CodeContext
	{
		private static readonly BitSet ExpressionTypes =
			DeclarationType.Column | DeclarationType.Alias | DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView |
			DeclarationType.Synonym | DeclarationType.Function | DeclarationType.BuiltInFunction | DeclarationType.Variable |
			DeclarationType.Parameter | DeclarationType.Constant | DeclarationType.Database;

		/// <summary>
		/// Package is a qualifier here but is absent from ExpressionTypes above.
		/// </summary>
		private static readonly BitSet QualifierTypes =
			DeclarationType.Alias | DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView | DeclarationType.Synonym |
			DeclarationType.Package | DeclarationType.Database;

		public ExpressionContext(CodeContexts id)
			: base(id, ExpressionTypes, QualifierTypes, DeclarationType.Alias)
		{
		}

		/// <summary>
		/// Keeps a keyword only when its Text is in the expression set; the set ignores case, so
		/// "and" stays and "COMMIT" is dropped.
		/// </summary>
		protected override bool ExcludeFunction(KeywordItem item)
		{
			return !ContextKeywords.Expression.Contains(item.Text);
		}
	}
}
