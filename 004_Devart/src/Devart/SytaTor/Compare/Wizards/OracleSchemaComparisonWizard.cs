/*
 * Limits the schema comparison wizard to two pages, source/target and options, and turns on
 * navigation. It keeps a NeedDescribe flag that the source/target page sets when providers,
 * mapping or direction change. SetProperty turns connection properties into database metadata
 * providers and normalizes schema names before the base handling. Leaving the source/target page
 * requires valid connections, at least one included schema and supported server versions.
 * CreateMemento stores a cloned mapping that contains only the included schemas.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Devart.ComponentModel.Runtime;
using Devart.SytaTor;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Controls;
using Devart.SytaTor.UI.CommandLineSettingsEditor;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Wizards;
using Devart.Shell;
using Devart.Shell.Common.AsyncOperation;

namespace Devart.SytaTor.Compare.Wizards
{
  public class OracleSchemaComparisonWizard : SchemaComparisonWizard
  {
    public OracleSchemaComparisonWizard(Devart.Shell.IIocContainer container)
      : base(container)
    {
    }

    public override bool IsNavigationSupported
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// This flag is only stored and returned here. OracleSourceTargetPage sets it to true.
    /// </summary>
    bool itsNeedDescribe;

    public override bool NeedDescribe
    {
      get
      {
        return this.itsNeedDescribe;
      }
      set
      {
        this.itsNeedDescribe = value;
      }
    }

    #region Save

    /// <summary>
    /// After the base command-line save, the current schema mapping and options are reloaded into
    /// the source/target page's mapping control. The null-conditional operators skip this when the
    /// control is of another type or has no mapping control.
    /// </summary>
    public override void SaveAsCommandLine()
    {
      base.SaveAsCommandLine();

      var sourceTargetPage = (OracleSourceTargetPage)this.GetPage("PageSchemaComparisonSourceTarget");
      OracleSchemaComparison currentComparison = (OracleSchemaComparison)this.SchemaComparison;
      (sourceTargetPage.SourceTargetControl as OracleSourceTargetControl)?.SchemaMappingControl?.LoadMapping(currentComparison.SchemaMapping, currentComparison.Options);
    }

    #endregion

    /// <summary>
    /// Connection properties replace the provider with a new one built on that connection with an
    /// empty schema name. They return without reaching base.SetProperty.
    /// </summary>
    public override void SetProperty(string propertyName, object value)
    {
      switch (propertyName)
      {
        #region Source/Target

        case "SourceDataConnectionSupport":
          this.SchemaComparison.SourceProvider = new OracleDatabaseMetadataProvider(string.Empty, (IDataConnectionSupport)value);
          return;
        case "TargetDataConnectionSupport":
          this.SchemaComparison.TargetProvider = new OracleDatabaseMetadataProvider(string.Empty, (IDataConnectionSupport)value);
          return;

        #endregion

        case "SourceSchema":
        case "TargetSchema":
          //normalize schema names
          var converter = Container.Resolve<ISchemaObjectNameConverter>();
          // The schema name is validated as a single name and then normalized before the base
          // stores it. value must be non-null here, because ToString is called on it.
          value = converter.NormalizeObjectName(converter.Validate(value.ToString(), ValidateOptions.SingleName));
          break;
      }
      base.SetProperty(propertyName, value);
    }

    protected override void RegisterPages()
    {
      RegisterPage(typeof(OracleSourceTargetPage),
        "PageSchemaComparisonSourceTarget",
        Devart.SytaTor.CompareSR.ComparisonSourceTargetPageCaption,
        Devart.SytaTor.CompareSR.ComparisonSourceTargetPageDescription,
        DbHelpKeywords.SchemaComparisonSourceTargetPage);

      RegisterPage(typeof(OracleSchemaComparisonOptionsPage),
        "PageSchemaComparisonOptions",
        Devart.SytaTor.CompareSR.SchemaComparisonOptionsPageCaption,
        Devart.SytaTor.CompareSR.SchemaComparisonOptionsPageDescription,
        DbHelpKeywords.SchemaComparisonOptionsPage);
    }

    /// <summary>
    /// The options page is shown on Next, on Back and at start. Other pages use the base setting.
    /// </summary>
    protected override UISequenceSteps GetUISequenceStep(string pageId)
    {
      switch (pageId)
      {
        case "PageSchemaComparisonOptions":
          return UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack | UISequenceSteps.ShowOnStart;
        default:
          return base.GetUISequenceStep(pageId);
      }
    }

    /// <summary>
    /// Only the two registered page ids can be shown; any other id returns false. No page is shown
    /// during immediate execution.
    /// </summary>
    protected override bool CanShowPage(bool forward, string currentPageId, string candidateId)
    {
      if (ImmediateExecution)
        return false;

      switch (candidateId)
      {
        case "PageSchemaComparisonSourceTarget":
          return true ;
        case "PageSchemaComparisonOptions":
          return true;
        default:
          return false; ;
      }
    }

    /// <summary>
    /// The checks run in a fixed order: connections, then at least one included schema, then server
    /// versions. Each failure shows its own message and stops there.
    /// </summary>
    protected override bool IsPageValid(string pageId)
    {
      if (pageId == "PageSchemaComparisonSourceTarget")
      {
        var comparison = (OracleSchemaComparison)this.SchemaComparison;

        if (!CheckConnectionsValid().Severity.IsOK())
        {
          ServiceManager.Messages.ShowError(Window, Devart.SytaTor.DbErrorsRes.Comparison_SelectDatabases);
          return false;
        }
        if (!CheckSchemas(comparison.SchemaMapping))
        {
          ServiceManager.Messages.ShowError(Window, Devart.SytaTor.Oracle.OracleCompareSR.DataComparisonNoSchemas);
          return false;
        }

        // When ServerInformation is null, the lifted comparison null < 90000 evaluates to false,
        // so missing information counts as supported. When both servers fail, a single combined
        // message is shown instead of two.
        bool sourceServerVersionNotSupported = (comparison.SourceProvider.ServerInformation?.ServerVersionNumber < 90000);
        bool destinationServerVersionNotSupported = (comparison.TargetProvider.ServerInformation?.ServerVersionNumber < 90000);
        if (sourceServerVersionNotSupported && destinationServerVersionNotSupported)
        {
          ServiceManager.Messages.ShowError(
            Window,
            Devart.SytaTor.CompareSR.SchemaComparison_ServerVersionNotSupported,
            SchemaComparison.SourceProvider.ServerInformation.ServerVersion,
            SchemaComparison.TargetProvider.ServerInformation.ServerVersion);

          return false;
        }
        if (sourceServerVersionNotSupported)
        {
          ServiceManager.Messages.ShowError(
            Window,
            Devart.SytaTor.CompareSR.SchemaComparison_SourceServerVersionNotSupported,
            SchemaComparison.SourceProvider.ServerInformation.ServerVersion);

          return false;
        }
        if (destinationServerVersionNotSupported)
        {
          ServiceManager.Messages.ShowError(
            Window,
            Devart.SytaTor.CompareSR.SchemaComparison_TargetServerVersionNotSupported,
            SchemaComparison.TargetProvider.ServerInformation.ServerVersion);

          return false;
        }
      }
      return base.IsPageValid(pageId);
    }

    /// <summary>
    /// The mapping data is cloned so that trimming it leaves the live comparison's mapping as it
    /// is.
    /// </summary>
    protected override SchemaComparisonWizardMemento CreateMemento()
    {
      var mem = base.CreateMemento();
      //remove unselected mappings
      mem.SchemaMapping = (ISchemaMappingData)((ICloneable)((OracleSchemaComparison)this.SchemaComparison).SchemaMapping.MappingData).Clone();
      // ToList iterates over a copy of the pairs, so removing keys from SchemasMap does not break
      // the enumeration. The backwards loop keeps RemoveAt from skipping items. For example, with
      // [included, excluded, excluded], indexes 2 and 1 are removed and index 0 stays. A key whose
      // list ends up empty is removed.
      foreach (var pair in mem.SchemaMapping.SchemasMap.ToList())
      {
        for (int i = pair.Value.Count - 1; i >= 0; i--)
        {
          if (!pair.Value[i].Included)
            pair.Value.RemoveAt(i);
        }
        if (pair.Value.Count == 0)
          mem.SchemaMapping.SchemasMap.Remove(pair.Key);
      }
      return mem;
    }

    /// <summary>
    /// Returns true at the first included schema in any list. An empty map, or one with no included
    /// schema, returns false.
    /// </summary>
    bool CheckSchemas(ISchemaMapping schemaMapping)
    {
      foreach (var list in schemaMapping.MappingData.SchemasMap.Values)
      {
        foreach (var schema in list)
        {
          if (schema.Included)
            return true;
        }
      }
      return false;
    }
  }
}
