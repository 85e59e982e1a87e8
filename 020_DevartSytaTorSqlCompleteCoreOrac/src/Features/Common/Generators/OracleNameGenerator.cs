/*
 * Builds the text inserted for Oracle declarations. GenerateDeclarationInternal tries its cases in
 * a fixed order: qualified table sources, variables and parameters, references under a select-list
 * alias, package routines, and finally the base generator. Private helpers decide on owner
 * qualification using the DefaultOwners map, context properties and completion options.
 */
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Generators;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Options;
using Devart.Shell;
using Devart.Shell.Common;
using System;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Features.Common.Generators
{
  public class OracleNameGenerator : NameGenerator
  {
    /// <summary>
    /// Server type tree whose TableSourceTypes decide which declarations may get an owner prefix.
    /// </summary>
    private readonly IServerTypesTree serverTypes;

    public OracleNameGenerator(IIocContainer container)
      : base(container) {
      serverTypes = container.Resolve<IServerTypesTree>();
    }

    /// <summary>
    /// Returns true, meaning the owner is left off, when the part is missing, is not a Database, or
    /// no settings are given. Otherwise it returns true only for a name the DefaultOwners map marks
    /// as a default database owner.
    /// </summary>
    private bool IsSkipOwner(IDeclaration part, GenerationSettings settings) {
      if (part == null || part.Type != DeclarationType.Database || settings == null) {
        return true;
      }
      return settings.GetValue<IDefaultNameMap>("DefaultOwners").IsDefaultOwner(DeclarationType.Database, part.Name);
    }

    /// <summary>
    /// A declaration whose parent is a non-default database always gets qualified. Under a default
    /// owner it gets qualified only if the context groups columns by table or owns columns, no
    /// alias can be generated, QualifyColumnName is on, and QualificationType is FullyQualified.
    /// </summary>
    private bool IsQualifiedColumn(IDeclaration declaration, GenerationSettings settings) {
      if (IsSkipOwner(declaration.Parent, settings)) {
        if (GetContextProperty<bool>(settings, "GroupColumnsByTables") || GetContextProperty<bool>(settings, "IsColumnsOwner")) {
          if (!aliasGenerator.CanGenerateAlias(declaration, settings) && options.QualifyColumnName) {
            return options.QualificationType == QualificationType.FullyQualified;
          }
        }
        return false;
      }
      return true;
    }

    /// <summary>
    /// Tests the declaration for table-source types. A synonym is judged by its resolved target's
    /// type, or by ReferencedType when the target is unresolved.
    /// </summary>
    private bool IsQualifiedPart(IDeclaration declaration) {
      BitSet type = declaration.Type;
      if (declaration.Type == DeclarationType.Synonym) {
        IDeclarationReference synonym = declaration as IDeclarationReference;
        if (synonym != null) {
          type = ((synonym.ReferencedDeclaration != null) ? synonym.ReferencedDeclaration.Type : synonym.ReferencedType);
        }
      }
      return (type & serverTypes.TableSourceTypes) != DeclarationType.None;
    }

    /// <summary>
    /// Cases are tried in order, and the first match returns. Moving the variable branch ahead of
    /// the first check would change how table-source variables are named.
    /// </summary>
    protected override string GenerateDeclarationInternal(IDeclaration declaration, GenerationSettings settings) {
      // For example, a table under a database that is not a default owner, in settings that need a
      // full name, yields two parts: the parent database, then the table.
      if (IsQualifiedPart(declaration) && NeedFullName(settings) && IsQualifiedColumn(declaration, settings)) {
        return Generate(settings, GetValidateOptionsByDeclaration(declaration), new NamePart(declaration.Parent), new NamePart(declaration));
      }
      string text;
      // Variables and parameters take the TextCase_Variable letter case before any validation.
      if (IsVariableOrParameter(declaration.Type)) {
        text = formatter.FormatWordCase(declaration.Name, formatter.Options.GetValue<TextCase>("TextCase_Variable"));
        // A variable name starting with ':' is returned as formatted, with no Generate step.
        // text[0] would throw on an empty name.
        if (declaration.Type == DeclarationType.Variable && text[0] == ':') {
          return text;
        }
        return Generate(settings, GetValidateOptionsByDeclaration(declaration), new NamePart {
          Name = text,
          Type = declaration.Type
        });
      }
      // A reference whose parent is a select-list alias returns its ReferenceText unchanged.
      IDeclarationReference variable = declaration as IDeclarationReference;
      if (variable != null && declaration.Parent?.Type == DeclarationType.SelectListAlias) {
        return variable.ReferenceText;
      }
      // A routine under a package, directly or through a synonym, is generated from its own
      // NamePart alone rather than by the base generator.
      if (IsPackageRoutine(declaration)) {
        return Generate(settings, GetValidateOptionsByDeclaration(declaration), new NamePart(declaration));
      }
      return base.GenerateDeclarationInternal(declaration, settings);
    }

    /// <summary>
    /// Resolves a synonym parent to its target's type when possible, then checks for Package or
    /// PackageBody. An unresolved synonym parent gives false.
    /// </summary>
    private bool IsPackageRoutine(IDeclaration declaration) {
      IDeclaration parent = declaration.Parent;
      if (parent != null) {
        BitSet type = parent.Type;
        if (type == DeclarationType.Synonym) {
          ReferenceDeclaration synonym = parent as ReferenceDeclaration;
          if (synonym != null && synonym.ReferencedDeclaration != null) {
            type = synonym.ReferencedDeclaration.Type;
          }
        }
        if (type == DeclarationType.Package || type == DeclarationType.PackageBody) {
          return true;
        }
      }
      return false;
    }
  }
}
