/*
 * Oracle DML column context that adds aliases and materialized views on top of DmlColumnContext,
 * passing false to its base constructor.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleDmlColumnContext : DmlColumnContext
  {
    public OracleDmlColumnContext(CodeContexts name)
      : base(name, false) {
      AddType(DeclarationType.Alias|DeclarationType.MaterializedView);
    }
  }
}
