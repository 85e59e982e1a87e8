/*
 * Helper factory that gives completion proposals an Oracle member-list helper and leaves every
 * other feature to the base factory.
 */
using Devart.SytaTor.SqlComplete.Core.ContextDetection;
using Devart.SytaTor.SqlComplete.Core.Features.Common;
using Devart.SytaTor.SqlComplete.Core.Oracle.Features.MemberList;
using Devart.Shell;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Features.CodeCompletion.ContextHelpers
{
  internal sealed class OracleContextHelperFactory : ContextHelperFactory
  {
    public OracleContextHelperFactory(IIocContainer container) : base(container) {
    }

    /// <summary>
    /// Only CompletionProposal is intercepted. The new helper gets the container and whether a
    /// selection exists; any other feature gets whatever the base factory returns.
    /// </summary>
    public override IContextHelper CreateHelper(SqlCompleteFeature feature, ContextHelperCreationSettings settings) {
      if (feature == SqlCompleteFeature.CompletionProposal) {
        return new OracleMemberListContextHelper(container, settings.IsSelectionExists);
      }
      return base.CreateHelper(feature, settings);
    }
  }
}
