/*
 * Oracle context for procedure call statements. It offers variables, columns, parameters,
 * procedures, built-in routines, packages, object types, synonyms and databases, and enables
 * parameter info.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleProcedureCallContext : CodeContext
  {
    /// <summary>
    /// Callable or qualifying declarations. Column and Variable are included alongside routines.
    /// </summary>
    private static readonly BitSet CallableTypes =
      DeclarationType.Variable |
      DeclarationType.Column |
      DeclarationType.Parameter |
      DeclarationType.Procedure |
      DeclarationType.BuiltInProcedure |
      DeclarationType.BuiltInFunction |
      DeclarationType.Package |
      DeclarationType.ObjectType |
      DeclarationType.Synonym |
      DeclarationType.Database;

    public OracleProcedureCallContext(CodeContexts name)
      : base(name, CallableTypes, default(BitSet), DeclarationType.PackageBody) {
      SetProperty("ParameterInfoAllowed", true);
    }
  }
}
