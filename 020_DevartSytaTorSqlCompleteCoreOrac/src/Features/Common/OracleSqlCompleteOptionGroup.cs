/*
 * Option group for Oracle completion, registered as SqlCompleteOptions and also linked to the
 * obsolete SqlCompleteOracle group name.
 */
using Devart.SytaTor.SqlComplete.Core.Features.Common.Options;
using Devart.Shell;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Features.Common
{
  [OptionGroup(Name = "SqlCompleteOptions")]
  [ObsoleteOptionGroupName(Name = "SqlCompleteOracle")]
  public class OracleSqlCompleteOptionGroup : SqlCompleteOptionGroup
  {
    public OracleSqlCompleteOptionGroup(IIocContainer container)
      : base(container) {
    }
  }
}
