/*
 * Builds a schema synchronization wizard from four page types that a subclass supplies, and offers
 * a command line that repeats the run. RegisterPages adds the general page only when its type
 * differs from the options page type, then adds the options, output and summary pages.
 * SaveAsCommandLine reads the synchronization settings from the wizard's Options, packs them with
 * the comparison's options, providers and schema map into CompareCommandLineParameters, and shows
 * them in a modal settings editor. Every page is shown on start, on Next and on Back.
 */
using System;
using Devart.Shell;
using Devart.SytaTor.Compare.CommandLineSettingsEditor;
using Devart.SytaTor.Compare.ConsoleMode;
using Devart.SytaTor.Compare.Wizards;
using Devart.SytaTor.UI.CommandLineSettingsEditor;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization
{
	/// <summary>
	/// The schema synchronization wizard: a general page when the provider has one of its own, the
	/// options, the output, then the summary, whose Synchronize button does the work.
	/// </summary>
	public abstract class SchemaSynchronizationWizard : DatabaseSynchronizationWizard<SchemaComparisonObject>
	{
		/// <summary>
		/// Ids under which the pages are registered; other code can find a page by them.
		/// </summary>
		public const string OutputPageId = "PageSchemaSynchronizationOutput";
		public const string GeneralPageId = "PageSchemaSynchronizationGeneral";
		public const string OptionsPageId = "PageSchemaSynchronizationOptions";
		public const string SummaryPageId = "PageSchemaSynchronizationSummary";

		protected SchemaSynchronizationWizard(IIocContainer container)
			: base(container)
		{
		}

		protected abstract Type GeneralPageType { get; }

		protected abstract Type OutputPageType { get; }

		protected abstract Type OptionsPageType { get; }

		protected abstract Type SummaryPageType { get; }

		protected override string WizardCaption => CompareSR.SchemaSynchronizationWizardCaption;

		protected override void RegisterPages()
		{
			// A provider whose general page is its options page gets only three pages, and that
			// page type is not registered twice.
			if (GeneralPageType != OptionsPageType)
			{
				RegisterPage(GeneralPageType, GeneralPageId, CompareSR.SynchronizationGeneralPage_Caption, CompareSR.SynchronizationGeneralPage_Description, null);
			}
			RegisterPage(OptionsPageType, OptionsPageId, CompareSR.SynchronizationOptionsPage_Caption, CompareSR.SynchronizationOptionsPage_Description, null);
			RegisterPage(OutputPageType, OutputPageId, CompareSR.SynchronizationOutputPage_Caption, CompareSR.SynchronizationOutputPage_Description, null);
			RegisterPage(SummaryPageType, SummaryPageId, CompareSR.SynchronizationSummaryPage_Caption, CompareSR.SynchronizationSummaryPage_Description, null);
		}

		/// <summary>
		/// Shows the command line that repeats the comparison and the synchronization.
		/// </summary>
		public override void SaveAsCommandLine()
		{
			ComparisonReportFormatHelper reportHelper = Container.Resolve<ComparisonReportFormatHelper>();
			reportHelper.Initialize(ComparisonType.Schemas);
			SynchronizeType synchronizeType = Options.GetValue<SynchronizeType>("SynchronizeType");
			string syncFile = Options.GetValue<string>("SynchronizationFileName");
			// SyncFile is null when the script is executed; otherwise it is the file name from the
			// options, or DatabaseSynchronization.DefaultSynchronizationFilePath when that is
			// empty. CompFile is set only when the comparison came from a saved document.
			// SchemasMap is null when the comparison is not an ISchemaMappingProvider or any link
			// in the chain is null.
			var parameters = new CompareCommandLineParameters
			{
				ComparisonType = ComparisonType.Schemas,
				ComparisonOptions = Options.ComparisonOptions,
				SynchronizationOptions = Options.SynchronizationOptions,
				SynchronizeType = synchronizeType,
				SyncFile = synchronizeType != SynchronizeType.Execute ? (string.IsNullOrEmpty(syncFile) ? DatabaseSynchronization.DefaultSynchronizationFilePath : syncFile) : null,
				CompFile = FromSavedDocument ? SavedDocumentFilePath : null,
				ReportOptionGroup = reportHelper.OptionGroup,
				SourceProvider = SourceProvider,
				TargetProvider = TargetProvider,
				SchemasMap = (DatabaseSynchronization.Comparison as ISchemaMappingProvider)?.SchemaMapping?.MappingData?.SchemasMap
			};
			// The builder is resolved under the key "SchemaCompare" and gets the container and the
			// parameters.
			ComparisonCmdEditorBuilder settingsEditorBuilder = Container.Resolve<ComparisonCmdEditorBuilder>("SchemaCompare", Container, parameters);
			// The form is disposed once its modal dialog closes.
			using (var settingsEditorForm = new CmdSettingsEditorForm(settingsEditorBuilder.EditorModel, CommandLineParameterTypeName.Compare, UISR.SchemaComparison))
			{
				settingsEditorForm.ShowDialog(Window);
			}
		}

		protected override UISequenceSteps GetUISequenceStep(string pageId)
		{
			// pageId is not consulted, so every page takes part in all three moves.
			return UISequenceSteps.ShowOnStart | UISequenceSteps.ShowOnNext | UISequenceSteps.ShowOnBack;
		}
	}
}
