/*
 * Context for names reached through an Oracle package. The caller supplies the offered types;
 * packages, package bodies and databases form the second type set, reference analysis is off, and
 * AllowedSmartTag is set.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Contexts;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Contexts
{
  internal class OraclePackageReferenceContext : CodeContext
  {
    public OraclePackageReferenceContext(CodeContexts name, BitSet contextTypes) 
      : base(name, contextTypes, DeclarationType.Package | DeclarationType.PackageBody | DeclarationType.Database, DeclarationType.Package | DeclarationType.PackageBody) {
      SetProperty("AnalyzeReference", false);
      SetProperty("AllowedSmartTag", 102);
    }

    /// <summary>
    /// A declaration whose type overlaps TypeFilter passes only when its direct parent is a Package
    /// or PackageBody. Declarations outside TypeFilter skip that check. Both cases must then pass
    /// the base filter.
    /// </summary>
    public override bool DeclarationFilterPredicate(IDeclaration declaration, ISearchStrategyParameters parameters) {
      return ((declaration.Type & TypeFilter) == DeclarationType.None || 
        (declaration.Parent != null && (declaration.Parent.Type == DeclarationType.Package || 
        declaration.Parent.Type == DeclarationType.PackageBody))) && base.DeclarationFilterPredicate(declaration, parameters);
    }
  }
}
