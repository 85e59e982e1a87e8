/*
 * Oracle column context that accepts columns, table sources, aliases and databases, with columns
 * grouped under their tables.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleColumnContext : CodeContext
  {
    public OracleColumnContext(CodeContexts name)
      : base(name) {
      AddType(DeclarationType.Column | TypesTree.TableSourceTypes | DeclarationType.Alias | DeclarationType.Database, null, TypesTree.TableSourceTypes);
      SetProperty("GroupColumnsByTables", true);
    }

    /// <summary>
    /// A declaration is kept only when ColumnContext.FilterColumns accepts it for the current
    /// syntax context and the base filter also does; FilterColumns is checked first and
    /// short-circuits the base call.
    /// </summary>
    public override bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters) {
      return ColumnContext.FilterColumns(declaration, parameters.SyntaxContext) && base.DeclarationFilterPredicate(
        declaration, parameters);
    }
  }
}
