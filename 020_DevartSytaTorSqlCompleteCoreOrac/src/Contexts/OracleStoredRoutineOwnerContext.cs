/*
 * Oracle context for procedures and functions that have an owner. Definition and declaration
 * objects plus databases form the second type set. Routines skip the base filter and are judged by
 * their parent alone.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleStoredRoutineOwnerContext : CodeContext
  {
    private static readonly BitSet RoutineTypes = DeclarationType.Procedure |
        DeclarationType.Function;

    /// <summary>
    /// Containers that can own a routine; this set is also passed as the third type set.
    /// </summary>
    private static readonly BitSet DefinitionDeclarations =
      DeclarationType.DefinitionObjects |
      DeclarationType.DeclarationObjects;

    public OracleStoredRoutineOwnerContext(CodeContexts name)
      : base(name, RoutineTypes, DefinitionDeclarations | DeclarationType.Database, DefinitionDeclarations) {
    }

    /// <summary>
    /// Non-routines go through the base filter. A procedure or function passes only if it has a
    /// parent and that parent is not a Database: a routine inside a package passes, one whose
    /// parent is a database does not.
    /// </summary>
    public override bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters) {
      if ((declaration.Type & RoutineTypes) == DeclarationType.None) {
        return base.DeclarationFilterPredicate(declaration, parameters);
      }
      return declaration.Parent != null && declaration.Parent.Type != DeclarationType.Database;
    }
  }
}
