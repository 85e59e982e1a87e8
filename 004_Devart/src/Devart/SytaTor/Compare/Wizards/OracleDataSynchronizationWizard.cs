/*
 * Adds a sequences page and sequence-change tracking to the data synchronization wizard, and
 * supplies its own output and options pages, target description text and command-line export.
 * SetDatabaseSynchronization must run before AfterWork, because it builds the snapshot of sequence
 * objects that AfterWork reads. When the wizard finishes normally, the snapshot is compared with
 * the provider's live list to set IsSequencesSynchronizationObjectsChanged. When IsEscOrCross is
 * true, the snapshot's Include values are copied back onto the live objects instead. The sequences
 * page is placed third in page registration and is shown only when both SynchronizeSequences and
 * DisableDmlTriggers are on.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.Compare.CommandLineSettingsEditor;
using Devart.SytaTor.UI.CommandLineSettingsEditor;

namespace Devart.SytaTor.Compare.Wizards
{
  public class OracleDataSynchronizationWizard : DataSynchronizationWizard
  {
    public OracleDataSynchronizationWizard(IIocContainer container)
      : base(container)
    {
    }

    /// <summary>
    /// The wizard offers saving as a command line only when the "DataComparerCommandLine" feature
    /// is available.
    /// </summary>
    protected override bool AllowSaveToCommandLine
    {
      get
      {
        return ServiceManager.Features.IsAvailable("DataComparerCommandLine");
      }
    }

    protected override string WizardCaption
    {
      get
      {
        return Devart.SytaTor.CompareSR.DataSynchronizationWizardCaption;
      }
    }

    #region sequences

    /// <summary>
    /// Holds the Clone() result of each sequence object as it was when the synchronization was set.
    /// Entry i is paired with entry i of the provider's live list, and both the compare loop and
    /// the restore loop depend on that pairing.
    /// </summary>
    List<SequencesSynchronizationObject> itsSequencesSynchronizationObjects;
    bool itsSequencesSynchronizationObjectsChanged;

    public bool IsSequencesSynchronizationObjectsChanged
    {
      get
      {
        return this.itsSequencesSynchronizationObjectsChanged;
      }
      private set
      {
        this.itsSequencesSynchronizationObjectsChanged = value;
      }
    }

    /// <summary>
    /// The snapshot is taken after the base call and read through databaseSynchronization cast to
    /// ISequencesSynchronizationProvider. The changed flag is cleared because the new snapshot
    /// starts out equal to the live list.
    /// </summary>
    public override void SetDatabaseSynchronization(DatabaseSynchronization<DataComparisonObject> synchronization)
    {
      base.SetDatabaseSynchronization(synchronization);

      this.SaveSequencesSynchronizationObjects((databaseSynchronization as ISequencesSynchronizationProvider).SequencesSynchronizationObjects);
      
      IsSequencesSynchronizationObjectsChanged = false;
    }

    protected override void AfterWork(bool success)
    {
      // A null IsEscOrCross is handled like false, so the change check runs. Otherwise the flag is
      // cleared and the user's Include edits are undone before base.AfterWork runs.
      if (IsEscOrCross == null || !IsEscOrCross.Value)
      {
        this.IsSequencesSynchronizationObjectsChanged = this.CheckSequencesSynchronizationObjects();
      }
      else
      {
        this.IsSequencesSynchronizationObjectsChanged = false;
        List<SequencesSynchronizationObject> oldSynchronizationObjects = (databaseSynchronization as ISequencesSynchronizationProvider).SequencesSynchronizationObjects;
        // The loop runs over the snapshot's count and indexes the live list by the same i.
        for (int i = 0; i < itsSequencesSynchronizationObjects.Count; i++)
        {
          oldSynchronizationObjects[i].Include = itsSequencesSynchronizationObjects[i].Include;
        }
      }

      base.AfterWork(success);
    }

    /// <summary>
    /// Compares only the Include flags, index by index, and returns true at the first mismatch. For
    /// example, a snapshot of [true, false] against a live list of [true, true] returns true at
    /// index 1. An empty snapshot returns false.
    /// </summary>
    bool CheckSequencesSynchronizationObjects()
    {
      List<SequencesSynchronizationObject> newSynchronizationObjects = (databaseSynchronization as ISequencesSynchronizationProvider).SequencesSynchronizationObjects;
      for (int i = 0; i < itsSequencesSynchronizationObjects.Count; i++)
      {
        if (itsSequencesSynchronizationObjects[i].Include != newSynchronizationObjects[i].Include)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Always leaves a non-null list, which is empty when the argument is null, so the compare and
    /// restore loops then do nothing. Each stored entry is the result of Clone() rather than the
    /// live object.
    /// </summary>
    void SaveSequencesSynchronizationObjects(List<SequencesSynchronizationObject> sequencesSynchronizationObjects)
    {
      this.itsSequencesSynchronizationObjects = new List<SequencesSynchronizationObject>();

      if (sequencesSynchronizationObjects != null)
      {
        this.itsSequencesSynchronizationObjects = new List<SequencesSynchronizationObject>();
        foreach (SequencesSynchronizationObject sequence in sequencesSynchronizationObjects)
        {
          this.itsSequencesSynchronizationObjects.Add((SequencesSynchronizationObject)sequence.Clone());
        }
      }
    }

    #endregion

    #region Pages

    protected override Type OutputPage
    {
      get
      {
        return typeof(OracleDataSynchronizationOutputPage);
      }
    }

    protected override Type OptionsPage
    {
      get
      {
        return typeof(OracleDataSynchronizationOptionsPage);
      }
    }

    /// <summary>
    /// Index 2 makes the sequences page registration the third action, so changing this index
    /// changes where the page appears in the wizard.
    /// </summary>
    protected override List<Action> GetRegisterPagesActions()
    {
      var registerPagesActions = base.GetRegisterPagesActions();
      registerPagesActions.Insert(2, new Action(RegisterSequencesActions));
      return registerPagesActions;
    }

    /// <summary>
    /// During immediate execution, every page is reported invalid. Otherwise the base validation
    /// decides.
    /// </summary>
    protected override bool IsPageValid(string pageId)
    {
      if (ImmediateExecution)
        return false;

      if (!base.IsPageValid(pageId))
        return false;

      return true;
    }

    /// <summary>
    /// Joins the database names with ", " and puts parentheses around them when there is more than
    /// one, then adds the server text. The counter i only advances while another name follows, and
    /// a line break goes after every third separator. Tracing [A, B, C, D] gives "(A, B, C, " then
    /// a newline, then "D)", a space and the formatted server name.
    /// </summary>
    protected override string GetTargetSchemasToChange()
    {
      var mappingProvider = (databaseSynchronization as ISchemaMappingProvider);
      var specifics = Container.Resolve<CompareProviderSpecifics>();
      StringBuilder stringBuilder = new StringBuilder();
      // The names are requested with true when SourceToTargetDirection is false, and with false
      // when it is true.
      var dbNames = specifics.GetDatabaseNames(mappingProvider, SourceToTargetDirection ? false : true);
      int i = 0;
      if(dbNames.Count > 1)
      {
        stringBuilder.Append("(");
      }
      foreach (var dbName in dbNames)
      {
        stringBuilder.Append(dbName);
        if (i < dbNames.Count - 1)
        {
          stringBuilder.Append(", ");
          if ((i + 1) % 3 == 0)
          {
            stringBuilder.Append(Environment.NewLine);
          }
          i++;
        }
      }
      if (dbNames.Count > 1)
      {
        stringBuilder.Append(")");
      }

      stringBuilder.Append(" ");

      // The server name comes from TargetProvider when SourceToTargetDirection is true, and from
      // SourceProvider otherwise.
      stringBuilder.AppendFormat(Devart.SytaTor.CompareSR.SynchorizationDirectionDatabaseServerFormat, specifics.GetServerName(this.SourceToTargetDirection ? databaseSynchronization.TargetProvider : databaseSynchronization.SourceProvider));
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Immediate execution hides every page. The rebuild-sequences page needs both options on, and
    /// all other pages are left to the base logic.
    /// </summary>
    protected override bool CanShowPage(bool forward, string currentPageId, string candidateId)
    {
      if (ImmediateExecution)
        return false;

      if (candidateId == "DatabaseSynchronizationRebuildSequences")
      {
        return Options.GetValue<bool>("SynchronizeSequences") && Options.GetValue<bool>("DisableDmlTriggers");
      }

      return base.CanShowPage(forward, currentPageId, candidateId);
    }

    #endregion

    #region Command lune

    /// <summary>
    /// Builds the command-line parameters from the wizard's current options and opens them in a
    /// modal settings editor. The default options come from the synchronization's own options only
    /// when the wizard was opened from a saved document; otherwise they are null.
    /// </summary>
    public override void SaveAsCommandLine()
    {
      var mapProvider = databaseSynchronization as ISchemaMappingProvider;
      // schemasMap is null if the synchronization is not an ISchemaMappingProvider or if any link
      // in the chain is null.
      var schemasMap = mapProvider?.SchemaMapping?.MappingData?.SchemasMap;
      ComparisonReportFormatHelper reportHelper = Container.Resolve<ComparisonReportFormatHelper>();
      reportHelper.Initialize(ComparisonType.DataComparison);
      Devart.SytaTor.SynchronizeType synchronizeType = Options.GetValue<Devart.SytaTor.SynchronizeType>("SynchronizeType");
      string optionsFile = Options.GetValue<string>("SynchronizationFileName");
      // A null or empty SynchronizationFileName falls back to the default synchronization file
      // path.
      if (string.IsNullOrEmpty(optionsFile))
      {
        optionsFile = DatabaseSynchronization.DefaultSynchronizationFilePath;
      }

      // SyncFile is passed only when the synchronize type is not Execute. CompFile is passed only
      // for a saved document.
      CompareCommandLineParameters parameters = new CompareCommandLineParameters
      {
        ComparisonType = ComparisonType.DataComparison,
        DefaultComparisonOptions = this.FromSavedDocument ? this.databaseSynchronization.Options.ComparisonOptions : null,
        DefaultSynchronizationOptions = this.FromSavedDocument ? this.databaseSynchronization.Options.SynchronizationOptions : null,

        ComparisonOptions = this.Options.ComparisonOptions,
        SynchronizationOptions = this.Options.SynchronizationOptions,
        SyncFile = synchronizeType != Devart.SytaTor.SynchronizeType.Execute ? optionsFile : null,
        SynchronizeType = synchronizeType,
        CompFile = (this.FromSavedDocument ? this.SavedDocumentFilePath : null),

        ReportOptionGroup = reportHelper.OptionGroup,
        TargetProvider = databaseSynchronization.TargetProvider,
        SourceProvider = databaseSynchronization.SourceProvider,
        SchemasMap = schemasMap
      };

      ComparisonCmdEditorBuilder settingsEditorBuilder =
        Container.Resolve<ComparisonCmdEditorBuilder>("DataCompare", Container, parameters);

      // The using block disposes the editor form once ShowDialog returns.
      using (CmdSettingsEditorForm settingsEditorForm = new CmdSettingsEditorForm(settingsEditorBuilder.EditorModel, CommandLineParameterTypeName.Compare, Devart.SytaTor.UISR.DataComparison))
      {
        settingsEditorForm.ShowDialog(this.Window);
      }
    }

    #endregion

    /// <summary>
    /// Registers the page under "DatabaseSynchronizationRebuildSequences", the same id that
    /// CanShowPage checks.
    /// </summary>
    void RegisterSequencesActions()
    {
      RegisterPage(typeof(OracleDataSynchronizationRebuildSequencesPage), "DatabaseSynchronizationRebuildSequences",
        Devart.SytaTor.CompareSR.DatabaseSynchronizationRebuildSequencesPage_Caption,
        Devart.SytaTor.CompareSR.DatabaseSynchronizationRebuildSequencesPage_Description, DbHelpKeywords.DatabaseSynchronizationSequencesPage);
    }
  }
}
