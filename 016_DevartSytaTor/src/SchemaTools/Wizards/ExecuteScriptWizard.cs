using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.Interfaces.SchemaTools;
using Devart.SytaTor.UI.CommandLineSettingsEditor;
using Devart.SytaTor.Wizards;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Runs a script file on a connection, in a database of it, without opening the script: the
	/// connection, the database, the file and its encoding; then the run (the provider's IRestore,
	/// on a worker while the UI goes on) and its result with the errors met.
	/// </summary>
	public class ExecuteScriptWizard : SytaTorWizard, IErrorProvider
	{
		protected string successText = SR.ExecuteCompletedText;
		protected string failureText = SR.ExecuteFailedText;

		private readonly List<string> errors = new List<string>();
		private IRestore restore;

		public ExecuteScriptWizard(IIocContainer container)
			: base(container)
		{
			Name = "ExecuteScriptWizard";
			Caption = SchemaToolsSR.ExecuteScriptCaption;
			actionText = SchemaToolsSR.ExecuteButton;
		}

		public string Database { get; set; }

		public string InputFile { get; set; }

		public Encoding Encoding { get; set; } = Encoding.UTF8;

		/// <summary>
		/// The errors of the last run, as the script's lines name them.
		/// </summary>
		public IList<string> Errors => errors;

		public bool Succeeded { get; private set; }

		public string ResultText => Succeeded ? successText : failureText;

		protected override void RegisterPages()
		{
			RegisterPage(typeof(ExecuteScriptPage), "PageScript", SchemaToolsSR.ExecuteScriptPage_Caption, SchemaToolsSR.ExecuteScriptPage_Description, null);
			RegisterPage(typeof(ExecuteScriptFinishPage), "PageFinish", SchemaToolsSR.ExecuteScriptFinishPage_Caption, SchemaToolsSR.ExecuteScriptFinishPage_Description, null);
		}

		protected override UISequenceSteps GetUISequenceStep(string id)
		{
			return id == "PageScript" ? UISequenceSteps.ShowOnStart | UISequenceSteps.ImportFilePage : UISequenceSteps.ShowOnNext;
		}

		protected override bool IsPageValid(string id)
		{
			if (id == "PageScript" && !File.Exists(InputFile))
			{
				ServiceManager.Messages.ShowWarning(Window, string.Format(ErrorsRes.FileNotExists, InputFile));
				return false;
			}
			return base.IsPageValid(id);
		}

		protected override void DoExecuteInternal()
		{
			errors.Clear();
			Succeeded = false;
			string script = File.ReadAllText(InputFile, Encoding);
			restore = Container.Resolve<IRestore>();
			Task run = Task.Run(() => restore.Restore(ConnectionSupport, Database, script, this));
			while (!run.IsCompleted)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			run.GetAwaiter().GetResult();
			Succeeded = errors.Count == 0 && !Aborted;
		}

		public override void Abort()
		{
			base.Abort();
			restore?.Cancel();
		}

		/// <summary>
		/// The editor of the command line that runs the same script.
		/// </summary>
		public void SaveAsCommandLine()
		{
			var parameters = (ExecuteCommandLineParameters)Container.Resolve<BaseCommandLineParameters>("ExecuteCommandLineParameters");
			parameters.ProviderId = ConnectionSupport.Provider;
			parameters.Connection = ConnectionSupport;
			parameters.DatabaseName = Database;
			parameters.InputFile = InputFile;
			parameters.Encoding = Encoding.WebName;
			using (var editorForm = new CmdSettingsEditorForm(CreateCmdEditorModel(parameters), 1305, Caption))
			{
				parameters.Parent = editorForm;
				editorForm.ShowDialog(Window);
			}
		}

		protected virtual CmdEditorModel CreateCmdEditorModel(ExecuteCommandLineParameters parameters)
		{
			return Container.Resolve<ExecuteCmdEditorBuilder>(Container, parameters).EditorModel;
		}

		/// <summary>
		/// The run's errors, kept as "file(line): text".
		/// </summary>
		IError IErrorProvider.AddError(ErrorCategory category, string description, string help, object source)
		{
			TextSpan span = source is TextSpan statement ? statement : TextSpan.Empty;
			if (category == ErrorCategory.Error || category == ErrorCategory.Fatal)
			{
				lock (errors)
				{
					errors.Add(span.StartLine > 0 ? string.Format("{0}({1}): {2}", Path.GetFileName(InputFile), span.StartLine, description) : description);
				}
			}
			return new Error(this, category, description, InputFile, span);
		}

		bool IErrorProvider.CanNavigate(IError error) => false;

		void IErrorProvider.NavigateToError(IError error)
		{
		}

		void IErrorProvider.OnRemoveError(IError error)
		{
		}
	}
}
