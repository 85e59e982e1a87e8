/*
 * Trigger owner context that adds synonyms and materialized views to the TriggerOwnerContext
 * types.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  public class OracleTriggerOwnerContext : TriggerOwnerContext
  {
    public OracleTriggerOwnerContext(CodeContexts name)
      : base(name) {
      AddType(DeclarationType.Synonym | DeclarationType.MaterializedView);
    }
  }
}
