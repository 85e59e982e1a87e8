using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common;

namespace Devart.SytaTor.SqlComplete.Core.Contexts
{
	/// <summary>
	/// A column: qualified by a table source or an alias.
	/// </summary>
	public class ColumnContext : CodeContext
	{
		public ColumnContext(CodeContexts id)
			: base(id, DeclarationType.Column,
				DeclarationType.Alias | DeclarationType.Table | DeclarationType.View | DeclarationType.MaterializedView | DeclarationType.Synonym |
				DeclarationType.Database, DeclarationType.Alias)
		{
		}

		/// <summary>
		/// An unqualified column is offered only when its table is one of the statement's table
		/// sources (if the statement has any); everything else passes.
		/// </summary>
		public static bool FilterColumns(IDeclaration declaration, ISyntaxContext syntaxContext)
		{
			var context = syntaxContext as SyntaxContexts.SyntaxContext;
			if (declaration == null || context == null || context.IsQualified || context.TableSources.Count == 0 ||
				declaration.Type != DeclarationType.Column || declaration.Parent == null)
			{
				return true;
			}
			foreach (string tableSource in context.TableSources)
			{
				if (string.Equals(tableSource, declaration.Parent.Name, System.StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		public override bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters)
		{
			return FilterColumns(declaration, parameters == null ? null : parameters.SyntaxContext) && base.DeclarationFilterPredicate(declaration, parameters);
		}
	}
}
