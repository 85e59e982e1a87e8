/*
 * Oracle expression context that adds columns, passing clusters plus databases as its second type
 * set and clusters alone as its third.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleClusterColumnContext : ExpressionContext
  {
    public OracleClusterColumnContext(CodeContexts name)
      : base(name) {
      AddType(DeclarationType.Column, DeclarationType.Cluster | DeclarationType.Database, DeclarationType.Cluster);
    }
  }
}
