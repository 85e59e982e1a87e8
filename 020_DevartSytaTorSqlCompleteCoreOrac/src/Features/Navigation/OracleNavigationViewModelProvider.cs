using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Navigation;
using Devart.Shell;

#nullable enable

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Features.Navigation
{
    /// <summary>
    /// Represents a provider that initializes and generates view models for the Navigation feature in the Oracle SQL editor.
    /// </summary>
    internal class OracleNavigationViewModelProvider : Devart.SytaTor.SqlComplete.Core.Features.Navigation.NavigationViewModelProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OracleNavigationViewModelProvider"/> class.
        /// </summary>
        /// <param name="container">The IoC container.</param>
        /// <param name="environment">The SQL complete environment.</param>
        public OracleNavigationViewModelProvider(IIocContainer container, Devart.SytaTor.ISqlCompleteEnvironmentDescriptor environment)
            : base(container, environment)
        {
        }

        /// <summary>
        /// Gets the navigation path to the DDL definition of the specified declaration.
        /// </summary>
        /// <param name="declaration">The declaration.</param>
        /// <returns>The navigation path.</returns>
        protected override NavigationPath GetPathToDefinition(IDeclaration declaration)
        {
            NavigationPath path;
            // A package that has a body navigates to the body object, and one without a body
            // navigates to the specification.
            if (declaration.Type == DeclarationType.Package)
            {
                var packageDeclaration = (PackageDeclaration)declaration;
                string text = DeclarationType.ToDbObjectConstant(packageDeclaration.HasBody ? DeclarationType.PackageBody : DeclarationType.Package);
                path = GetPathToObject(declaration.Name, text);
            }
            else if (declaration.Type == DeclarationType.CollectionType && declaration.Properties != null && declaration.Properties.IsPropertySupported("IsTableCollectionType") && declaration.Properties.GetProperty<bool>("IsTableCollectionType"))
            {
                return GetPathToObject(declaration.Name, "TableType");
            }
            else
            {
                path = base.GetPathToDefinition(declaration);
            }
            return path;
        }
    }
}
