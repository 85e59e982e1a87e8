/*
 * Cursor return type context: the Oracle data type context minus system and SQL-92 built-in data
 * types.
 */
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  public class OracleCursorReturnTypeContext : OracleDataTypeContext
  {
    public OracleCursorReturnTypeContext(CodeContexts name)
      : base(name) {
      RemoveTypes(DeclarationType.SystemDataType | DeclarationType.Sql92DataType);
    }
  }
}
