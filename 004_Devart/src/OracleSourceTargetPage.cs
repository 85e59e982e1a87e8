/*
 * Provides the source/target page of the schema comparison wizard, with a control that supports
 * schema mapping, and turns off projects. It creates a metadata provider for each storage type and
 * writes provider values back into the destination. When state loads with ignore set, the page
 * records the current source and target providers. SaveState then sets NeedDescribe on the wizard
 * if either provider is a different object, if the mapping changed, or if swap was clicked.
 */
using System;
using DevExpress.XtraEditors;

using Devart.Shell;
using Devart.Shell.Common.AsyncOperation;
using Devart.SytaTor;
using Devart.SytaTor.Compare;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.Controls;
using Devart.SytaTor.Utils;
using Devart.SytaTor.VersionControl;
using Devart.ComponentModel.Runtime;

class OracleSourceTargetPage : SchemaComparisonSourceTargetPage
{
  Devart.SytaTor.Controls.OracleSourceTargetControl itsSourceTargetControl;
  /// <summary>
  /// These are the providers recorded at load time. SaveState compares them with the current
  /// providers by reference.
  /// </summary>
  Devart.SytaTor.IMetadataProvider itsOldSourceProvider;
  Devart.SytaTor.IMetadataProvider itsOldTargetProvider;

  public OracleSourceTargetPage(IWizard wizard) : base(wizard) { }

  protected override bool IsProjectsSupported
  {
    get
    {
      return false;
    }
  }

  /// <summary>
  /// The providers are recorded only when ignore is true and before the base load runs.
  /// </summary>
  protected override void LoadStateInternal(bool ignore)
  {
    if (ignore)
    {
      var comparison = ((SchemaComparisonWizard)this.Wizard).SchemaComparison;

      this.itsOldSourceProvider = comparison.SourceProvider;
      this.itsOldTargetProvider = comparison.TargetProvider;
    }

    base.LoadStateInternal(ignore);
  }

  /// <summary>
  /// Runs after base.SaveState, so the check sees the providers as they are after the base save.
  /// The mapping changes are accepted before the flag is set, so MappingChanged is read before
  /// AcceptChanges.
  /// </summary>
  public override void SaveState()
  {
    base.SaveState();

    OracleSchemaComparisonWizard wizard = this.Wizard as OracleSchemaComparisonWizard;

    OracleSchemaComparison comparison = (OracleSchemaComparison)wizard.SchemaComparison;
    if (this.itsOldSourceProvider != comparison.SourceProvider
      || this.itsOldTargetProvider != comparison.TargetProvider)
    {
      wizard.NeedDescribe = true;
    }
    if (itsSourceTargetControl.MappingChanged)
    {
      itsSourceTargetControl.AcceptChanges();
      wizard.NeedDescribe = true;
    }
  }

  /// <summary>
  /// The comparison and its schema mapping are passed to the control only when the control created
  /// a SchemaMappingControl.
  /// </summary>
  protected override Devart.SytaTor.Controls.SourceTargetControl CreateSourceTargetControl()
  {
    var wizard = this.Wizard as SchemaComparisonWizard;

    this.itsSourceTargetControl = new OracleSourceTargetControl(SupportedTypes, wizard.Container);
    this.itsSourceTargetControl.Options = ((DatabaseComparison)wizard.SchemaComparison).Options;

    if (itsSourceTargetControl.SchemaMappingControl != null)
    {
      this.itsSourceTargetControl.Comparison = wizard.SchemaComparison;
      this.itsSourceTargetControl.SchemaMapping = (wizard.SchemaComparison as OracleSchemaComparison).SchemaMapping;
    }

    // A swap sets NeedDescribe, because source and target trade places.
    this.itsSourceTargetControl.SwapClicked += ItsSourceTargetControl_SwapClicked;

    return this.itsSourceTargetControl;
  }

  void ItsSourceTargetControl_SwapClicked(object sender, EventArgs e)
  {
    (this.Wizard as OracleSchemaComparisonWizard).NeedDescribe = true;
  }

  /// <summary>
  /// A database server gives a provider built on its connection support with an empty schema name.
  /// A snapshot gives a provider built on its file path. Version control gives a provider set up
  /// with the repository, revision and file path. Other types go to the base.
  /// </summary>
  protected override IMetadataProvider CreateMetadataProvider(IDestination destination)
  {
    if (destination.Type == StorageTypes.DatabaseServer)
    {
      var connectionSupport = (IDataConnectionSupport)(destination as IBindablePropertyProvider<DestinationProperty>).GetProperty(DestinationProperty.ConnectionSupport);
      return new OracleDatabaseMetadataProvider(string.Empty, connectionSupport);
    }
    else if (destination.Type == StorageTypes.Snapshot)
    {
      return new OracleSnapshotMetadataProvider(ServiceManager.GetContainer(Devart.SytaTor.Constants.OracleProviderId), (string)(destination as IBindablePropertyProvider<DestinationProperty>).GetProperty(DestinationProperty.SnapshotPath));
    }
    else if (destination.Type == StorageTypes.VersionControlSystem)
    {
      var provider = new OracleVersionedSnapshotMetadataProvider();
      provider.RepositoryInfo = (IRepositoryInfo)(destination as IBindablePropertyProvider<DestinationProperty>).GetProperty(DestinationProperty.RepositoryInfo);
      provider.RevisionId = (string)(destination as IBindablePropertyProvider<DestinationProperty>).GetProperty(DestinationProperty.RevisionId);
      provider.FileInVersionControlPath = (string)(destination as IBindablePropertyProvider<DestinationProperty>).GetProperty(DestinationProperty.FileInVersionControlPath);
      return provider;
    }
    else
    {
      return base.CreateMetadataProvider(destination);
    }
  }

  /// <summary>
  /// This is the reverse of CreateMetadataProvider. The snapshot path or the connection support is
  /// written back into the destination. A null provider leaves the destination unchanged.
  /// </summary>
  protected override void UpdateMetadataProvider(StorageTypes type, IDestination destination, IMetadataProvider provider)
  {
    if (provider == null)
      return;

    if (type == StorageTypes.Snapshot)
    {
      (destination as IBindablePropertyProvider<DestinationProperty>).SetProperty(
        DestinationProperty.SnapshotPath, (provider as OracleSnapshotMetadataProvider).SnapshotPath);
      return;
    }
    else if (type == StorageTypes.DatabaseServer)
    {
      var databaseProvider = (DatabaseMetadataProvider)provider;
      string schemaName = databaseProvider.SchemaName;

      (destination as IBindablePropertyProvider<DestinationProperty>).SetProperty(DestinationProperty.ConnectionSupport, databaseProvider.ConnectionSupport);
      // The schema name is written only when it is non-empty, so an empty name does not overwrite
      // the destination's existing schema.
      if (!String.IsNullOrEmpty(schemaName) )
        (destination as IBindablePropertyProvider<DestinationProperty>).SetProperty(DestinationProperty.SchemaName, schemaName);

      return;
    }

    base.UpdateMetadataProvider(type, destination, provider);
  }

  /// <summary>
  /// Releases the references to the recorded providers when the page is disposed.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      itsOldSourceProvider = null;
      itsOldTargetProvider = null;
    }
    base.Dispose(disposing);
  }
}
