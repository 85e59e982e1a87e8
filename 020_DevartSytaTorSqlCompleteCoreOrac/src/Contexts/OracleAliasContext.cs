/*
 * Completion context for an Oracle table-source reference. It accepts aliases, CTEs, tables,
 * views, materialized views, synonyms and databases, and marks itself as a columns owner.
 */
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleAliasContext : CodeContext
  {
    public OracleAliasContext(CodeContexts name)
      : base(name, DeclarationType.Alias | DeclarationType.CteTable | DeclarationType.Table | DeclarationType.View |
          DeclarationType.MaterializedView | DeclarationType.Synonym | DeclarationType.Database) {
      SetProperty("IsColumnsOwner", true);
      SetProperty("AllowedSmartTag", 3);
    }

    /// <summary>
    /// Clone rebuilds the context from Id with the same constructor, then CopyTo copies the
    /// instance's state onto it.
    /// </summary>
    public override object Clone() {
      var obj = new OracleAliasContext(Id);
      CopyTo(obj);
      return obj;
    }
  }
}
