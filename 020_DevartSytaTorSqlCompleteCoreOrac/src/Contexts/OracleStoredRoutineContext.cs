/*
 * Oracle context for stored routine names. It offers procedures, functions, packages, object
 * types, synonyms and databases, passes no second type set, and uses package bodies as the third.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  public class OracleStoredRoutineContext : CodeContext
  {
    private static readonly BitSet RoutineDeclarations =
      DeclarationType.Procedure |
      DeclarationType.Function |
      DeclarationType.Package |
      DeclarationType.ObjectType |
      DeclarationType.Database |
      DeclarationType.Synonym;

    public OracleStoredRoutineContext(CodeContexts name)
      : base(name, RoutineDeclarations, default(BitSet), DeclarationType.PackageBody) {
    }
  }
}
