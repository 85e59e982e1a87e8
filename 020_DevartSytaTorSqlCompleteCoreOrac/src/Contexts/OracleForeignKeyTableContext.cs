/*
 * Foreign key table context that adds databases to the ForeignTableContext types.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleForeignKeyTableContext : ForeignTableContext
  {
    public OracleForeignKeyTableContext(CodeContexts name)
      : base(name) {
      AddType(DeclarationType.Database);
    }
  }
}
