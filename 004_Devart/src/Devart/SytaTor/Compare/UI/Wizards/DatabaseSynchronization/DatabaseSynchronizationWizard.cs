using System;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Compare;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization
{
	/// <summary>
	/// The synchronization wizard: what becomes of the script (opened in a SQL document on the side
	/// that changes, saved to a file, or run on that side), the options (a copy of the
	/// synchronization's, given back as it is finished) and the derived wizard's other pages. Its
	/// Synchronize button builds the script of the included objects and does that.
	/// SetDatabaseSynchronization comes before Execute.
	/// </summary>
	public abstract class DatabaseSynchronizationWizard<T> : SytaTorWizard where T : IComparisonObject
	{
		protected DatabaseSynchronization<T> databaseSynchronization;
		private bool workDone;

		protected DatabaseSynchronizationWizard(IIocContainer container)
			: base(container)
		{
			Name = "DatabaseSynchronizationWizard";
			Caption = WizardCaption;
			actionText = CompareSR.SynchronizeButton;
		}

		public DatabaseSynchronization<T> DatabaseSynchronization => databaseSynchronization;

		/// <summary>
		/// The options edited: a copy of the synchronization's.
		/// </summary>
		public DatabaseSynchronizationOptionGroup Options { get; private set; }

		public IMetadataProvider SourceProvider => databaseSynchronization.SourceProvider;

		public IMetadataProvider TargetProvider => databaseSynchronization.TargetProvider;

		/// <summary>
		/// Whether the target is made like the source (else the source like the target).
		/// </summary>
		public bool SourceToTargetDirection
		{
			get => databaseSynchronization.SourceToTargetDirection;
			set => databaseSynchronization.SourceToTargetDirection = value;
		}

		/// <summary>
		/// Set to synchronize without showing the pages.
		/// </summary>
		public bool ImmediateExecution { get; set; }

		/// <summary>
		/// Whether the comparison was opened from a saved document (SavedDocumentFilePath).
		/// </summary>
		public bool FromSavedDocument => !string.IsNullOrEmpty(SavedDocumentFilePath);

		public string SavedDocumentFilePath { get; set; }

		/// <summary>
		/// Whether a script not run opens in a SQL document (else it is saved to the options'
		/// SynchronizationFileName).
		/// </summary>
		public bool OpenScriptInEditor { get; set; } = true;

		/// <summary>
		/// Whether the comparison is to be compared again once the script ran.
		/// </summary>
		public bool RefreshAfterSynchronization { get; set; }

		/// <summary>
		/// The script run before the synchronization's and the one run after it (none when empty).
		/// </summary>
		public string ScriptBefore { get; set; }

		public string ScriptAfter { get; set; }

		/// <summary>
		/// The script the wizard made (opened or saved); null before the work or when it was run.
		/// </summary>
		public string Script { get; private set; }

		/// <summary>
		/// True when the wizard was closed by Escape, its close box or Cancel.
		/// </summary>
		protected bool? IsEscOrCross { get; private set; }

		protected virtual bool AllowSaveToCommandLine => false;

		/// <summary>
		/// Whether the output page offers Save Command Line.
		/// </summary>
		public bool CanSaveAsCommandLine => AllowSaveToCommandLine;

		protected virtual string WizardCaption => CompareSR.SchemaSynchronizationWizardCaption;

		public virtual void SetDatabaseSynchronization(DatabaseSynchronization<T> synchronization)
		{
			databaseSynchronization = synchronization;
			Options = (DatabaseSynchronizationOptionGroup)synchronization.Options.Clone();
			Caption = WizardCaption;
		}

		/// <summary>
		/// Shows the command line that repeats the comparison and the synchronization.
		/// </summary>
		public virtual void SaveAsCommandLine()
		{
		}

		/// <summary>
		/// The side that changes, as the summary names it.
		/// </summary>
		protected virtual string GetTargetSchemasToChange()
		{
			return (SourceToTargetDirection ? TargetProvider : SourceProvider).DisplayName;
		}

		public string TargetSchemasToChange => GetTargetSchemasToChange();

		protected override bool CanShowPage(bool forward, string currentPageId, string candidateId)
		{
			if (ImmediateExecution)
			{
				return false;
			}
			return base.CanShowPage(forward, currentPageId, candidateId);
		}

		protected override void DoExecuteInternal()
		{
			databaseSynchronization.Options = Options;
			Script = null;
			if (Options.GetValue<SynchronizeType>("SynchronizeType") == SynchronizeType.Execute)
			{
				Exception error = null;
				bool finished = WaitExecutor.Run(Caption, CompareSR.SynchronizationInProgress, Location, () =>
				{
					try
					{
						ExecuteScript(ScriptBefore);
						databaseSynchronization.Execute();
						ExecuteScript(ScriptAfter);
					}
					catch (Exception exception)
					{
						error = exception;
					}
				});
				if (!finished)
				{
					Abort();
				}
				else if (error != null)
				{
					ExceptionDispatchInfo.Capture(error).Throw();
				}
				return;
			}
			Script = string.Join(Environment.NewLine, new[] { ScriptBefore, databaseSynchronization.BuildScript(), ScriptAfter }.Where(s => !string.IsNullOrWhiteSpace(s)));
			if (OpenScriptInEditor)
			{
				var provider = (SourceToTargetDirection ? TargetProvider : SourceProvider) as DatabaseMetadataProvider;
				ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IOpenDocumentProvider>()
					.OpenSqlDocumentAsync(Script, provider?.ConnectionSupport.DataConnectionModel, CompareSR.DefaultSynchronizationFileName);
			}
			else
			{
				string fileName = Options.GetValue<string>("SynchronizationFileName");
				File.WriteAllText(string.IsNullOrEmpty(fileName) ? databaseSynchronization.DefaultSynchronizationFilePath : fileName, Script);
			}
		}

		protected override void AfterWork(bool successfuly)
		{
			workDone = true;
		}

		/// <summary>
		/// Closed without the work: AfterWork is told so (IsEscOrCross), the options are dropped.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (!workDone)
			{
				IsEscOrCross = true;
				AfterWork(false);
			}
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Runs the statements of an additional script on the side that changes.
		/// </summary>
		private void ExecuteScript(string script)
		{
			if (string.IsNullOrWhiteSpace(script))
			{
				return;
			}
			IDataConnectionSupport connectionSupport = ((DatabaseMetadataProvider)(SourceToTargetDirection ? TargetProvider : SourceProvider)).ConnectionSupport;
			foreach (SqlStatement statement in SqlScriptSplitter.Split(script))
			{
				QueryHelper.ExecuteNonQuery(connectionSupport, statement.Text, null);
			}
		}
	}
}
