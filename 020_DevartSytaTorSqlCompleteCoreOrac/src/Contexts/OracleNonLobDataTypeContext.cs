/*
 * Oracle data type context that hides large-object types. It drops LONG, BLOB, CLOB and BFILE by
 * name, removes user data types, and rejects synonyms that resolve to them.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleNonLobDataTypeContext : DataTypeContext
  {
    /// <summary>
    /// Type sources offered here. It matches OracleDataTypeContext.UserDataType minus ObjectType.
    /// </summary>
    private static readonly BitSet AllowedTypes =
      DeclarationType.Record |
      DeclarationType.CollectionType |
      DeclarationType.CursorDataType |
      DeclarationType.Package |
      DeclarationType.Database |
      DeclarationType.Synonym |
      DeclarationType.Column |
      DeclarationType.Table |
      DeclarationType.View |
      DeclarationType.MaterializedView |
      DeclarationType.Variable |
      DeclarationType.Cursor;

    public OracleNonLobDataTypeContext(CodeContexts name)
      : base(name) {
      AddType(AllowedTypes);
      // Removal runs after AddType, so user data types are out whatever was added before.
      RemoveTypes(DeclarationType.UserDataTypes);
    }

    /// <summary>
    /// System data types are judged by exact name alone and never reach the base filter. For
    /// example, NUMBER passes and CLOB fails; a lower-case name would not match these checks.
    /// </summary>
    public override bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters) {
      if (declaration.Type == DeclarationType.SystemDataType) {
        return declaration.Name != "LONG" && declaration.Name != "BLOB" && declaration.Name != "CLOB" && declaration.Name != "BFILE";
      }
      // A synonym resolved to a user data type is rejected; an unresolved synonym goes to the base
      // filter. The cast throws InvalidCastException for a synonym that is not an
      // IDeclarationReference.
      if (declaration.Type == DeclarationType.Synonym) {
        IDeclarationReference synonym = (IDeclarationReference)declaration;
        if (synonym.ReferencedDeclaration != null && DeclarationType.UserDataTypes.Contains(synonym.ReferencedDeclaration.Type)) {
          return false;
        }
      }
      return base.DeclarationFilterPredicate(declaration, parameters);
    }
  }
}
