/*
 * Oracle context for places that expect a cursor: cursor types, variables, packages and synonyms,
 * with databases and packages as the second type set and package bodies as the third.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OracleCursorContext : CodeContext
  {
    public OracleCursorContext(CodeContexts name)
      : base(name, DeclarationType.CursorTypes | DeclarationType.Variable | DeclarationType.Package | DeclarationType.Synonym,
          DeclarationType.Database | DeclarationType.Package, DeclarationType.PackageBody) {
    }

    /// <summary>
    /// A variable passes only if its TypeDeclaration is a CursorDataType; this skips the base
    /// filter. A variable that is not a TypedDeclaration or has no type falls through to the base
    /// filter, as does every other kind.
    /// </summary>
    public override bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters) {
      if (declaration.Type == DeclarationType.Variable) {
        TypedDeclaration variable = declaration as TypedDeclaration;
        if (variable != null && variable.TypeDeclaration != null) {
          return variable.TypeDeclaration.Type == DeclarationType.CursorDataType;
        }
      }
      return base.DeclarationFilterPredicate(declaration, parameters);
    }
  }
}
