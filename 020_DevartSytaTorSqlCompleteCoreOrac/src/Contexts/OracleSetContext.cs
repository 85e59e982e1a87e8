/*
 * Oracle SET clause context. It adds further table-like sources, validates table variables, groups
 * columns by table, and filters out variables and parameters that are not table sources.
 */
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.Shell.Common;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleSetContext : SetContext
  {
    /// <summary>
    /// Extra table-like kinds added to the SetContext types, including CTEs, aliases, synonyms and
    /// column prefixes.
    /// </summary>
    private static readonly BitSet tableTypes =
      DeclarationType.MaterializedView |
      DeclarationType.CteTable |
      DeclarationType.Alias |
      DeclarationType.TableValuedFunction |
      DeclarationType.Synonym |
      DeclarationType.ColumnPrefix;

    public OracleSetContext(CodeContexts name)
      : base(name) {
      AddType(tableTypes);
      SetProperty("ValidateTableVariable", true);
      SetProperty("GroupColumnsByTables", true);
    }

    /// <summary>
    /// FilterColumns must accept the declaration first. Variables and parameters then also need
    /// TypesTree.IsTableSource, while any other kind goes straight to the base filter; every
    /// failing path returns false.
    /// </summary>
    public override bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters) {
      if (ColumnContext.FilterColumns(declaration, parameters.SyntaxContext))
        if ((declaration.Type != DeclarationType.Variable && declaration.Type != DeclarationType.Parameter) || 
             TypesTree.IsTableSource(declaration)) return base.DeclarationFilterPredicate(declaration, parameters);

      return false;
    }
  }
}
