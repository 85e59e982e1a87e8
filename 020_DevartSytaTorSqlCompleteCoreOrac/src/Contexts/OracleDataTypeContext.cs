/*
 * Two Oracle data type contexts share one set of type-supplying declarations. The first extends
 * DataTypeContext and keeps its keyword handling apart from the array token. The second is a plain
 * CodeContext that also adds DeclarationType.UserDataType.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.SytaTor.SqlComplete.Core.Features.Common;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  public class OracleDataTypeContext : DataTypeContext
  {
    /// <summary>
    /// Declaration kinds offered as type sources in both contexts below. Changing this set changes
    /// both of them.
    /// </summary>
    internal static readonly BitSet UserDataType =
      DeclarationType.ObjectType |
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

    public OracleDataTypeContext(CodeContexts name)
      : base(name) {
      // The lambda matches only the keyword whose text is exactly SELF; package and object type
      // bodies are the third type set.
      AddType(UserDataType, null, DeclarationType.PackageBody | DeclarationType.ObjectTypeBody, keyword => keyword.Text == "SELF");
    }

    /// <summary>
    /// An item is excluded only when the base rule excludes it and it is not the array token, so
    /// the array token is never excluded here.
    /// </summary>
    protected override bool ExcludeDataType(KeywordItem item) {
      return base.ExcludeDataType(item) && item.Token != SyntaxSchemaWrapper.ArrayToken;
    }
  }

  /// <summary>
  /// Same type sources and SELF predicate as OracleDataTypeContext, built on CodeContext instead of
  /// DataTypeContext.
  /// </summary>
  public class OracleDataTypeLimitedContext : CodeContext
  {
    public OracleDataTypeLimitedContext(CodeContexts name)
      : base(name) {
      AddType(OracleDataTypeContext.UserDataType | DeclarationType.UserDataType, null, DeclarationType.PackageBody | DeclarationType.ObjectTypeBody, keyword => keyword.Text == "SELF");
    }
  }
}
