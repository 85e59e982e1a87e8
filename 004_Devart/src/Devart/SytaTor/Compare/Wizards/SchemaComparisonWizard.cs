using System.Drawing;
using Devart.Shell;
using Devart.SytaTor.Compare.CommandLineSettingsEditor;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.UI.CommandLineSettingsEditor;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// The schema comparison wizard: the source and the target (a connection or a snapshot) with
	/// the schema mapping, then the options. The derived wizard registers the pages. Its Compare
	/// button ends it with the comparison set up (DialogResult OK); Memento then holds the settings
	/// chosen.
	/// </summary>
	public abstract class SchemaComparisonWizard : SytaTorWizard, ISchemaComparisonWizard
	{
		public const string SourceTargetPageId = "PageSchemaComparisonSourceTarget";
		public const string OptionsPageId = "PageSchemaComparisonOptions";

		protected SchemaComparisonWizard(IIocContainer container)
			: base(container)
		{
			Name = "SchemaComparisonWizard";
			Caption = CompareSR.SchemaComparisonWizardCaption;
			actionText = CompareSR.CompareButton;
			Size = new Size(720, 600);
		}

		public ISchemaComparison SchemaComparison { get; set; }

		/// <summary>
		/// Whether the user may go back and forth between the pages.
		/// </summary>
		public virtual bool IsNavigationSupported => false;

		public virtual bool NeedDescribe { get; set; }

		/// <summary>
		/// Set to run the wizard's work without showing its pages.
		/// </summary>
		public bool ImmediateExecution { get; set; }

		/// <summary>
		/// The settings chosen, made as the wizard is finished.
		/// </summary>
		public SchemaComparisonWizardMemento Memento { get; private set; }

		/// <summary>
		/// The schema of the source database (its provider's default schema).
		/// </summary>
		public string SourceSchema
		{
			get => (SchemaComparison.SourceProvider as DatabaseMetadataProvider)?.SchemaName;
			set => SetSchemaName(SchemaComparison.SourceProvider, value);
		}

		public string TargetSchema
		{
			get => (SchemaComparison.TargetProvider as DatabaseMetadataProvider)?.SchemaName;
			set => SetSchemaName(SchemaComparison.TargetProvider, value);
		}

		/// <summary>
		/// Shows the command line that repeats the comparison.
		/// </summary>
		public virtual void SaveAsCommandLine()
		{
			ComparisonReportFormatHelper reportHelper = Container.Resolve<ComparisonReportFormatHelper>();
			reportHelper.Initialize(ComparisonType.Schemas);
			var parameters = new CompareCommandLineParameters
			{
				ComparisonType = ComparisonType.Schemas,
				ComparisonOptions = SchemaComparison.Options,
				SourceProvider = SchemaComparison.SourceProvider,
				TargetProvider = SchemaComparison.TargetProvider,
				SchemasMap = SchemaComparison.SchemaMapping?.MappingData?.SchemasMap,
				ReportOptionGroup = reportHelper.OptionGroup
			};
			ComparisonCmdEditorBuilder settingsEditorBuilder = Container.Resolve<ComparisonCmdEditorBuilder>("SchemaCompare", Container, parameters);
			using (var settingsEditorForm = new CmdSettingsEditorForm(settingsEditorBuilder.EditorModel, CommandLineParameterTypeName.Compare, UISR.SchemaComparison))
			{
				settingsEditorForm.ShowDialog(Window);
			}
		}

		protected override UISequenceSteps GetUISequenceStep(string pageId)
		{
			if (pageId == SourceTargetPageId)
			{
				return UISequenceSteps.ShowOnStart | (IsNavigationSupported ? UISequenceSteps.ShowOnBack : UISequenceSteps.None);
			}
			return UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack;
		}

		/// <summary>
		/// Both sides are chosen.
		/// </summary>
		protected ConnectionsValidationResult CheckConnectionsValid()
		{
			if (SchemaComparison.SourceProvider == null || SchemaComparison.TargetProvider == null)
			{
				return new ConnectionsValidationResult(ValidationSeverity.Error, DbErrorsRes.Comparison_SelectDatabases);
			}
			return new ConnectionsValidationResult(ValidationSeverity.OK, null);
		}

		protected virtual SchemaComparisonWizardMemento CreateMemento()
		{
			return new SchemaComparisonWizardMemento
			{
				SourceProvider = SchemaComparison.SourceProvider,
				TargetProvider = SchemaComparison.TargetProvider,
				Options = SchemaComparison.Options,
				SchemaMapping = SchemaComparison.SchemaMapping?.MappingData
			};
		}

		/// <summary>
		/// The comparison itself runs in its document: the wizard only keeps the settings chosen.
		/// </summary>
		protected override void DoExecuteInternal()
		{
			Memento = CreateMemento();
		}

		private static void SetSchemaName(IMetadataProvider provider, string schemaName)
		{
			if (provider is DatabaseMetadataProvider databaseProvider)
			{
				databaseProvider.SchemaName = schemaName;
			}
		}
	}
}
