/*
 * Oracle object owner context restricted to packages and databases, with its AllowedSmartTag
 * property set.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleObjectOwnerContext : ObjectOwnerContext
  {
    public OracleObjectOwnerContext(CodeContexts name)
      : base(name, DeclarationType.Package | DeclarationType.Database) {
      SetProperty("AllowedSmartTag", 101);
    }
  }
}
