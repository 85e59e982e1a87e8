/*
 * Runs a multi-page wizard that turns the options chosen on its pages into a parameter file for
 * the Oracle import utility, starts that utility as a child process and reports what it prints.
 * ConnectionSupport must be set first, because its setter captures the login, password, server,
 * connect mode and utility path that execution later uses. Mode, TableMode and UsersSelect decide
 * which pages CanShowPage lets through, and the validators check the file paths and required
 * selections. DoExecuteInternal starts a worker thread that writes the file and launches the
 * utility, which in turn starts a reader thread copying the utility's standard error into
 * importOutput and the output window. The UI thread keeps pumping messages until both threads end,
 * after which ExecutionMessage and the finish page read the collected output and error state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Devart.Common;
using Devart.Data.Oracle;

using Devart.SytaTor;
using Devart.SytaTor.Data;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;
using Devart.SytaTor.SchemaTools;
using Devart.SytaTor.UI;
using Devart.SytaTor.Wizards;

using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Shell.UI;

namespace Devart.SytaTor.Wizards.Export 
{
	public class ImportWizard : SytaTorWizard
	{
		private Modes mode = Modes.Table;
		private TableModes tableMode;
		private string newSchema = string.Empty;
		private string fileName = string.Empty;
		private string configFileName = string.Empty;
		private string indexFileName = string.Empty;
		private string defaultFolder = string.Empty;
		private StringBuilder importOutput = new StringBuilder();
		/// <summary>
		/// Holds Boolean.TrueString or Boolean.FalseString and is read and written under a lock by
		/// the reader and worker threads; true while the reader is still consuming output.
		/// </summary>
		private string flagThreadStarted = "false";
		private IncrementType incType;
		private Devart.SytaTor.SchemaType schemaType;
		/// <summary>
		/// Empty means no failure; otherwise the step that failed followed by the quoted exception
		/// message, set by TheadFuncExecutor.
		/// </summary>
		private string executionError = "";
		private ImageList dbImages;
		private int _clientVersionNumber;
		/// <summary>
		/// Bit flags tested when writing ROWS, INDEXES, CONSTRAINTS and the other Y/N options.
		/// </summary>
		private Parameters parameters;
		private string login;
		private string pass;
		private string sDatabase;
		private string imp;
		private Thread hThread;
		private Thread hThreadReadErrors;
		private TextReader tr;
		/// <summary>
		/// Created by the worker thread; isError, Abort and the exit-code check read it, and it
		/// stays null if writing the parameter file failed.
		/// </summary>
		private Process proc;
		private OracleSchema schema;
		private IDbObjectCache _dbCache;
		private string _connectionMode;
		private string _datafiles;
		private string _tableSpaces;
		private string _owners;
		private string fromUser = string.Empty;
		private string toUser = string.Empty;
		private string tableList = string.Empty;
		private OverwriteFiles overwriteFiles = OverwriteFiles.All;
		private bool allowLog = false;
		private bool _isUsersSelect = false;
		private bool m_isRunningIncrementalImport;
		/// <summary>
		/// Caches the object cache used by AvailableUsers; the wizard is shown non-modal.
		/// </summary>
		public ImportWizard(IIocContainer container) : base(container)
		{
			_dbCache = Container.Resolve<IDbObjectCache>();
			Name = "UtilityImportWizard";
			actionText = OracleSR.ButtonImport;
			IsModal = false;
		}
		/// <summary>
		/// On disposing, stores DefaultFolder under the shell's registry root in the same value
		/// name that the DefaultFolder getter reads back, so the next wizard starts in the last
		/// folder used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				Microsoft.Win32.RegistryKey regKey;
				String regKeyName = ServiceManager.Shell.GetRegistryRoot() + "Folders\\";
				regKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKeyName);

				// If the subkey exists, return it; otherwise CreateSubKey creates the key.
				if (regKey != null)
				{
					regKey.SetValue(Name + "DbImportFolder", DefaultFolder);
					regKey.Close();
				}

				// Compares the schema type captured in the ConnectionSupport setter with the
				// connection's current one; Abort makes the same check.
				if (schemaType != ConnectionSupport.SchemaType)
					throw new InvalidOperationException("когда такое может быть?");
			}
		}
		public int ClientVersionNumber
		{
			get
			{
				return _clientVersionNumber;
			}
			private set
			{
				_clientVersionNumber = value;
			}
		}
		public System.Collections.Generic.IEnumerable<string> AvailableUsers
		{
			get
			{
				return _dbCache.GetDatabaseNames(ConnectionSupport);
			}
		}
		public string ConnectionMode
		{
			get
			{
				return _connectionMode;
			}
			private set
			{
				_connectionMode = value;
			}
		}
		public string Datafiles
		{
			set
			{
				_datafiles = value;
			}
			get
			{
				return _datafiles;
			}
		}
		/// <summary>
		/// Built lazily on first access and then reused; it holds one 16x16 32-bit image.
		/// </summary>
		public ImageList DbImages
		{
			get
			{
				if (dbImages == null)
				{
					dbImages = new ImageList();
					dbImages.Images.Add(ServiceManager.Images.GetImage(1400));
					dbImages.ColorDepth = ColorDepth.Depth32Bit;
					dbImages.ImageSize = new Size(16, 16);
					dbImages.TransparentColor = Color.Transparent;
				}
				return dbImages;
			}
		}
		/// <summary>
		/// Lets ShowHierarchySqlExecutionMessages tell whether the reader thread is still running.
		/// </summary>
		private bool getFlagThreadStarted()
		{
			lock (flagThreadStarted)
			{
				return flagThreadStarted == Boolean.TrueString;
			}
		}
		private void setFlagThreadStarted(bool value)
		{
			lock (flagThreadStarted)
			{
				flagThreadStarted = value.ToString();
			}
		}
		public bool AllowLog
		{
			get
			{
				return allowLog;
			}
			private set
			{
				allowLog = value;
			}
		}
		public string FinalExecutionOutput
		{
			get
			{
				return importOutput.ToString();
			}
		}
		public string FromUser
		{
			get
			{
				return fromUser;
			}
			set
			{
				fromUser = value;
			}
		}
		public IncrementType Increment
		{
			set
			{
				incType = value;
			}
		}
		/// <summary>
		/// ChangeSequence runs before the new value is stored and only when the mode really
		/// changes, so the page sequence is rebuilt once per switch.
		/// </summary>
		public Modes Mode
		{
			get
			{
				return mode;
			}
			set
			{
				if (mode != value)
				{
					ChangeSequence();
					mode = value;
				}
			}
		}
		public string IndexFile
		{
			get
			{
				return indexFileName;
			}
		}

		public string NewSchema
		{
			set
			{
				newSchema = value;
			}
		}
		public Parameters Options
		{
			set
			{
				parameters = value;
			}
		}
		public OverwriteFiles OverwriteFiles
		{
			get
			{
				return overwriteFiles;
			}
			set
			{
				overwriteFiles = value;
			}
		}
		public string Owners
		{
			set
			{
				_owners = value;
			}
			get
			{
				return _owners;
			}
		}
		/// <summary>
		/// Resolved lazily unless SetProperty("Schema") already supplied it; in a non-default
		/// connect mode the connected user name is queried from the connection instead of being
		/// taken from Database.
		/// </summary>
		internal OracleSchema Schema
		{
			get
			{
				if (schema == null)
				{
					string user = ConnectionSupport.Database;
					if (ConnectionMode != OracleConnectMode.Default.ToString())
					{
						user = (string)ConnectionSupport.GetProperty("GetConnectedUserName",
							true);
					}
					IDbObjectManager manager = Container.Resolve<IDbObjectCache>().GetManager(ConnectionSupport);
					schema = manager.FindDatabase(user, null) as OracleSchema;
				}

				return schema;
			}
		}

		/// <summary>
		/// Checks in priority order: a user abort, then an error (a fail message with
		/// executionError, or a warning when only the exit code or log signals trouble), else
		/// success.
		/// </summary>
		public string ExecutionMessage
		{
			get
			{
				if (Aborted)
					return OracleSR.UserAbort;
				if (isError())
					return isFailError() ? String.Format(OracleSR.ImpFailCompleteLabel, executionError) : OracleSR.ImpWarningCompleteLabel;
				return OracleSR.ImpSuccessCompleteLabel;
			}
		}
		public string TableList
		{
			set
			{
				tableList = value;
			}
			get
			{
				return tableList;
			}
		}
		/// <summary>
		/// Rebuilds the sequence only when switching into or out of TableSelect; for example Table
		/// to TableSelect triggers ChangeSequence, while a change between two other modes does not.
		/// </summary>
		public TableModes TableMode
		{
			get
			{
				return tableMode;
			}
			set
			{
				bool isChangedSeq = tableMode != value && 
				                    (tableMode == TableModes.TableSelect ||
				                     value == TableModes.TableSelect);
				if (isChangedSeq)
				{
					ChangeSequence();
				}
				tableMode = value;
			}
		}
		public string TableSpaces
		{
			set
			{
				_tableSpaces = value;
			}
			get
			{
				return _tableSpaces;
			}
		}
		public string ToUser
		{
			get
			{
				return toUser;
			}
			set
			{
				toUser = value;
			}
		}
		public bool UsersSelect
		{
			get
			{
				return _isUsersSelect;
			}
			set
			{
				_isUsersSelect = value;
			}
		}
		/// <summary>
		/// When empty, starts from the user's Personal folder and lets a value saved in the
		/// registry by Dispose override it.
		/// </summary>
		public string DefaultFolder
		{
			set
			{
				defaultFolder = value;
			}
			get
			{
				if (string.IsNullOrEmpty(defaultFolder))
				{
					defaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					defaultFolder = RegUtils.GetDirectoryFromRegistry(defaultFolder, Name + "DbImportFolder"
						, false);
				}
				return defaultFolder;
			}
		}
		/// <summary>
		/// Rejects Direct connections with a MessageException before anything is stored, because
		/// the utility needs a server name from the builder.
		/// </summary>
		public override IDataConnectionSupport ConnectionSupport
		{
			set
			{
				OracleConnectionStringBuilder builder = new OracleConnectionStringBuilder(value.ConnectionString);
				if (builder.Direct)
					throw new MessageException(OracleSR.ErrorDirectNotSupported);
				base.ConnectionSupport = value;
				Caption = OracleSR.UtilityImportWizardCaption + " - [" + ConnectionSupport.DataConnection.Name + "]";
				ConnectionSupport.Open();
				this.schemaType = ConnectionSupport.SchemaType;
				login = builder.UserId;
				string password;
				// The password comes from the connection model's "Password" parameter if present,
				// otherwise from the authentication provider's "Password" credential; either
				// lookup may leave it null.
				if (value.DataConnectionModel.TryGetParameter<string>("Password", out password))
					pass = password;
				else
					pass = value.AuthenticationProvider.GetCredentials(value)?.SingleOrDefault(c => c.Name == "Password")
						?.GetValue();
				sDatabase = builder.Server;
				ConnectionMode = builder.ConnectMode.ToString();
				int wizardClientVersion = (int)ConnectionSupport.GetProperty("ClientVersionNumber");
				// GetUtilityPath receives the client version by ref and may change it, so the
				// adjusted value is what ClientVersionNumber keeps.
				imp = Devart.SytaTor.Oracle.Wizards.Utility.ExportUtilityWizard.GetUtilityPath(builder.Home, false, ConnectionSupport.ServerInformation.ServerVersionNumber, ref wizardClientVersion);
				ClientVersionNumber = wizardClientVersion;
			}
		}
		internal bool IsRunningIncrementalImport
		{
			get
			{
				return m_isRunningIncrementalImport;
			}
			set
			{
				m_isRunningIncrementalImport = value;
			}
		}
		/// <summary>
		/// Fixed temp-folder log, written by the utility through the LOG parameter and deleted
		/// before each run; AfterWork previews it for incremental imports.
		/// </summary>
		private string logPath
		{
			get
			{
				return Path.Combine(Path.GetTempPath(), "imp.log");
			}
		}

		/// <summary>
		/// Quotes the name when the converter's validated form differs from the input, i.e. when it
		/// needs double quotes, special characters or mixed case kept.
		/// </summary>
		public static string FormUserName(string name)
		{
			var service = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<ISchemaObjectNameConverter>();
			var result = service.Validate(name, ValidateOptions.DoubleQuota | ValidateOptions.SpecialChars | ValidateOptions.MixCase, null);
			if (result != name)
				name = string.Format("\"{0}\"", name);
			return name;
		}
		/// <summary>
		/// Returns the dump, parameter (config) and index file paths as checkFilesOnCommon may have
		/// normalised them.
		/// </summary>
		public void GetPaths(out string dump, out string config, out string index)
		{
			dump = fileName;
			config = configFileName;
			index = indexFileName;
		}
		public void SetPaths(string dump, string config, string index)
		{
			fileName = dump;
			configFileName = config;
			indexFileName = index;
		}
	    /// <summary>
	    /// Intercepts "Schema" so a caller can preset the schema the Schema getter would otherwise
	    /// look up; other properties go to the base.
	    /// </summary>
	    public override void SetProperty(string propertyName, object value) 
	    {
	        if (propertyName == "Schema") 
	        {
	            schema = value as OracleSchema;
		        return;
	        }

	        base.SetProperty(propertyName, value);
	    }
	    /// <summary>
	    /// For an incremental import the finish page also previews the log file, with the collected
	    /// output supplied through GetFinalizeMessage.
	    /// </summary>
	    protected override void AfterWork(bool success)
		{
			base.AfterWork(success);
			if (this.IsRunningIncrementalImport)
			{
				FinishPage.PreviewTextReport(logPath, GetFinalizeMessage);
			}
		}

		protected override void RegisterPages()
		{
			RegisterPage(typeof(UseFilePage), "PageUseFile", OracleSR.ImpUseFileCaption, OracleSR.ImpUseFileDesc, HelpKeywords.ExportImpUseFile);
			RegisterPage(typeof(ModePage), "PageModeSelection", OracleSR.ImpStartCaption, OracleSR.ImpStartDesc, HelpKeywords.ExportImpStart);
			RegisterPage(typeof(ImportTablePage), "PageImportTable", OracleSR.ImpTableCaption, OracleSR.ImpTableDesc, HelpKeywords.ExportImpTable);
			RegisterPage(typeof(ImportUsersPage), "PageImportUsers", OracleSR.ImpUserCaption, OracleSR.ImpUserDesc, HelpKeywords.ExportImpUser);
			RegisterPage(typeof(ImportFullPage), "PageImportFull", OracleSR.ImpFullCaption, OracleSR.ImpFullDesc, HelpKeywords.ExportImpFull);
			RegisterPage(typeof(ImportSpacePage), "PageImportTablespaces", OracleSR.ImpSpacesCaption, OracleSR.ImpSpacesDesc, HelpKeywords.ExportImpTablespaces);
			RegisterPage(typeof(ImportTableSelectPage), "PageImportTableSelect", OracleSR.ImpTableSelectCaption, OracleSR.ImpTableSelectDesc, HelpKeywords.ExportImpTableSelect);
			RegisterPage(typeof(UsersPage), "PageUsers", OracleSR.ImpUsersCaption, OracleSR.ImpUsersDesc, HelpKeywords.ExportImpUsers);
			RegisterPage(typeof(ImportOptionsPage), "PageImportOptions", OracleSR.ImpOptionsCaption, OracleSR.ImpOptionsDesc, HelpKeywords.ExportImpOptions);
			RegisterPage(typeof(ProcessPage), "PageProgress", OracleSR.ImpProcessCaption, OracleSR.ImpProcessDesc, HelpKeywords.ExportImpProcess);
			RegisterPage(typeof(FinishPage), "PageFinish", OracleSR.ImpFinishCaption, OracleSR.ImpFinishDesc, HelpKeywords.ExportImpFinish);
		}
		/// <summary>
		/// A base approval always wins and backward moves use only the base rule. Going forward,
		/// each mode-specific page is shown only for its own mode and the table-select page only in
		/// TableSelect mode.
		/// </summary>
		protected override bool CanShowPage(bool forward, string currentPageId, string candidateId)
		{
			if (base.CanShowPage(forward, currentPageId, candidateId))
				return true;
			if (!forward)
				return false;
			
			if (candidateId == "PageImportTable")
			{
				return Mode == Modes.Table;
			}

			if (candidateId == "PageImportUsers")
			{
				return Mode == Modes.User;
			}

			if (candidateId == "PageImportFull")
			{
				return Mode == Modes.Full;
			}

			if (candidateId == "PageImportTablespaces")
			{
				return Mode == Modes.Tablespace;
			}

			if (candidateId == "PageImportTableSelect")
			{
				return (TableMode == TableModes.TableSelect);
			}

			// From the tablespaces page the next page is PageUsers when UsersSelect is set and
			// PageProgress otherwise, skipping the options page.
			if (currentPageId == "PageImportTablespaces")
			{
				if (UsersSelect)
				{
					return candidateId == "PageUsers";
				}
				return candidateId == "PageProgress";
			}


			// Outside that branch PageUsers is never reached going forward.
			if (candidateId == "PageUsers")
				return false;

			return true;
		}
		/// <summary>
		/// The options page, the users page and the tablespaces page without user selection each
		/// end the setup block, and progress is the final block.
		/// </summary>
		protected override UISequenceSteps GetUISequenceStep(string pageId)
		{
			if (pageId == "PageImportOptions" || pageId == "PageUsers" || 
				(pageId == "PageImportTablespaces" && !UsersSelect))
				return UISequenceSteps.LastIterationOfBeforeLastBlockPage;

			if (pageId == "PageProgress")
				return UISequenceSteps.LastBlockPage;


			return base.GetUISequenceStep(pageId);
		}
		/// <summary>
		/// The file page shows its own warnings through checkFilesOnCommon; other pages that miss a
		/// required selection get one shared warning.
		/// </summary>
		protected override bool IsPageValid(string pageId)
		{
			if (pageId == "PageUseFile")
				return checkFilesOnCommon();

			if (!isPageValid(pageId))
			{
				ServiceManager.Messages.ShowWarning(Window, OracleSR.ErrorNoObjectsSelected);
				return false;
			}
			return base.IsPageValid(pageId);
		}
		/// <summary>
		/// Users mode needs both source and target user, tablespace mode needs datafiles and the
		/// users page needs owners; any other page passes.
		/// </summary>
		private bool isPageValid(string pageName)
		{
			if (pageName == "PageImportUsers")
				return !string.IsNullOrEmpty(FromUser) && !string.IsNullOrEmpty(ToUser);
			if (pageName == "PageImportTablespaces")
				return !string.IsNullOrEmpty(Datafiles);
			if (pageName == "PageUsers")
				return !string.IsNullOrEmpty(Owners);
			return true;
		}
		/// <summary>
		/// Brings the output window forward, then runs the import on a worker thread while this
		/// thread keeps the UI alive.
		/// </summary>
		protected override void DoExecuteInternal()
		{
			IWindow window = ServiceManager.Windows.FindToolWindow(ToolWindows.Output);
			if (window != null)
				window.ShowNoActivate();

			if (ServiceManager.Shell.IdeType == IdeType.VisualStudio)
				ServiceManager.Output.SetScroll("General", true);

			hThread = new Thread(new ThreadStart(this.TheadFuncExecutor));
			hThread.Start();
			// Polls every 50 ms with DoEvents until the worker has stopped and the reader thread
			// has stopped or never started, for example when writing the parameter file threw
			// before it was launched.
			while (true)
			{
				if ((hThread.ThreadState == System.Threading.ThreadState.Aborted || hThread.ThreadState == System.Threading.ThreadState.Stopped) &&
					(hThreadReadErrors == null || hThreadReadErrors.ThreadState == System.Threading.ThreadState.Aborted || hThreadReadErrors.ThreadState == System.Threading.ThreadState.Stopped || hThreadReadErrors.ThreadState == System.Threading.ThreadState.Unstarted))
					break;
				Application.DoEvents();
				Thread.Sleep(50);
			}

			// The database explorer is refreshed unless the run counts as a failure.
			if (!isFailError())
			{
				IExplorerService explorerService = ServiceManager.Container.Resolve<IExplorerService>();
				IHierarchy importHierarchy = explorerService.GetHierarchy(ConnectionSupport.DataConnection);
				importHierarchy.StartRefresh(null);
			}
		}
		/// <summary>
		/// While the utility runs, the user is asked to confirm before it is killed; an
		/// InvalidOperationException, which Kill raises if the process has exited meanwhile, is
		/// ignored. Once the process has exited, both threads are aborted instead.
		/// </summary>
		public override void Abort()
		{
			if (schemaType != ConnectionSupport.SchemaType)
				throw new InvalidOperationException("когда такое может быть?");
			if (proc != null)
			{
				if (!proc.HasExited)
				{
					if (ServiceManager.Messages.AskQuestion(Window, string.Format(Devart.SytaTor.SR.AbortQuestion, OracleSR.Importing)))
					{
						try
						{
							base.Abort();
							proc.Kill();
						}
						catch (System.InvalidOperationException)
						{
						}
					}
				}
				else
				{
					base.Abort();
					if (hThread != null)
						hThread.Abort();
					if (hThreadReadErrors != null)
						hThreadReadErrors.Abort();
				}
			}
			else
				base.Abort();
		}
		/// <summary>
		/// The three paths must differ from each other; two empty names also count as equal here.
		/// The dump path must be non-empty, the parameter file must exist, and a missing index file
		/// is cleared so no INDEXFILE line is written.
		/// </summary>
		private bool checkFilesOnCommon()
		{
			if (fileName == configFileName || fileName == indexFileName || configFileName == indexFileName)
			{
				ServiceManager.Messages.ShowWarning(Window, Devart.SytaTor.Oracle.OracleSR.ErrorEqualFilesImport);
				return false;
			}

			ValidatePathResult vpResult = FileUtils.ValidatePath(ref fileName, DefaultFolder, ValidatePathOptions.NotEmpty, null);

			switch (vpResult)
			{
				case ValidatePathResult.Valid:
				case ValidatePathResult.FileNameAssumed:
					string sMessage = string.Empty;
					// Files whose name was assumed are listed for confirmation only when their
					// overwrite flag is still set.
					bool canOverwriteConfig = (OverwriteFiles & OverwriteFiles.Config) == OverwriteFiles.Config;

					vpResult = FileUtils.ValidatePath(ref configFileName, DefaultFolder, ValidatePathOptions.FileMustExist, null);
					switch (vpResult)
					{
						case ValidatePathResult.FileNotExist:
							ServiceManager.Messages.ShowWarning(Window, OracleSR.ErrorConfNotExists);
							return false;
						case ValidatePathResult.Cancelled:
							return false;
						case ValidatePathResult.FileNameAssumed:
							if (canOverwriteConfig)
								sMessage = String.Format("{0}{1}{2}", sMessage, Environment.NewLine, configFileName);
							break;
						default:
							break;
					}

					bool canOverwriteIndexes = (OverwriteFiles & OverwriteFiles.Index) == OverwriteFiles.Index;

					vpResult = FileUtils.ValidatePath(ref indexFileName, DefaultFolder, ValidatePathOptions.FileMustExist, null);
					switch (vpResult)
					{
						case ValidatePathResult.FileNotExist:
							indexFileName = string.Empty;
							break;
						case ValidatePathResult.Cancelled:
							return false;
						case ValidatePathResult.FileNameAssumed:
							if (canOverwriteIndexes)
								sMessage = String.Format("{0}{1}{2}", sMessage, Environment.NewLine, indexFileName);
							break;
						default:
							break;
					}

					// When the user confirms, OverwriteFiles becomes None so later validations of
					// this page do not ask again.
					if (sMessage != string.Empty)
					{
						bool IsUserAnswerYes = ServiceManager.Messages.AskQuestion(Window,
							Devart.SytaTor.SR.ConfirmFilesReplace, sMessage);
						if (IsUserAnswerYes)
							OverwriteFiles = OverwriteFiles.None;
						return IsUserAnswerYes;
					}
					else
						return true;

				default:
					ServiceManager.Messages.ShowWarning(Window, OracleSR.ErrorDumpNotExists);
					return false;
			}
		}

		/// <summary>
		/// A recorded exception or a non-zero utility exit code counts as an error; the exit code
		/// is read only once a process exists.
		/// </summary>
		private bool isError()
		{
			return executionError != "" || (proc != null && proc.ExitCode != 0);
		}

		/// <summary>
		/// A failure when the utility never started (AllowLog is set only after Start succeeds) or
		/// when its output contains the "IMP-00000:" marker.
		/// </summary>
		private bool isFailError()
		{
			return !AllowLog || importOutput.ToString().IndexOf("IMP-00000:") > 0;
		}



		/// <summary>
		/// Runs on the reader thread: copies each stderr line into importOutput and the "General"
		/// output pane, skipping blank lines before the first real one, until the stream ends.
		/// </summary>
		private void ShowOutput()
		{
			setFlagThreadStarted(true);

			while (true)
			{
				string s = tr.ReadLine();
				if (s == null)
					break;

				if (importOutput.Length == 0)
					if (string.IsNullOrEmpty(s))
						continue;

				importOutput.Append(s + Environment.NewLine);
				ServiceManager.Output.OutputString("General", s, false);
			}

			// Clearing the flag before the call below lets the summary print; the worker's own
			// call is suppressed while this loop runs.
			setFlagThreadStarted(false);

			ShowHierarchySqlExecutionMessages();
		}
		/// <summary>
		/// Prints the closing summary: an abort notice alone, or any recorded error followed by the
		/// finished message. Returns silently while the reader is still running.
		/// </summary>
		private void ShowHierarchySqlExecutionMessages()
		{
			if (getFlagThreadStarted())
				return;

			if (Aborted)
			{
				ServiceManager.Output.OutputString("General", OracleSR.AbortImport, true);
				return;
			}
			
			if (executionError != string.Empty)
				ServiceManager.Output.OutputString("General", executionError, false);

			ServiceManager.Output.OutputString("General", OracleSR.ImportFinished, true);

		}


		/// <summary>
		/// The Main logic of Wizard
		/// </summary>
		/// 
		private void TheadFuncExecutor()
		{
			// Runs on the worker thread; each later step first sets activity so a caught exception
			// is reported with the step that failed.
			ServiceManager.Output.OutputString("General", OracleSR.ImportStarted, true);

			executionError = string.Empty;
			string activity = OracleSR.ErrorWriteConfig;

			try
			{
				using (var sw = new StreamWriter(configFileName, false, Encoding.Default))
				{
					// The connect string has the form login/password@server, with " as " and the
					// connect mode appended for non-default modes.
					string userId = login + "/" + pass + "@" + sDatabase;
					if (ConnectionMode != OracleConnectMode.Default.ToString())
						userId = userId + " as " + ConnectionMode;
					sw.WriteLine("USERID='" + userId + "'");
					// Writes the keywords for the chosen mode; the table mode adds TABLES,
					// FROMUSER and TOUSER only when non-empty, while the users mode always writes
					// both users.
					switch (Mode)
					{
						case Modes.Full:
							sw.WriteLine("FULL=Y");
							if (newSchema.Length > 0)
								sw.WriteLine("TOUSER=" + newSchema);
							switch (incType)
							{
								case IncrementType.System:
									sw.WriteLine("INCTYPE=SYSTEM");
									break;
								case IncrementType.Restore:
									sw.WriteLine("INCTYPE=RESTORE");
									break;
							}
							break;

						case Modes.Tablespace:
							sw.WriteLine("TRANSPORT_TABLESPACE=Y");
							sw.WriteLine("DATAFILES=(" + Datafiles + ")");
							if (TableSpaces.Length > 0)
								sw.WriteLine("TABLESPACES=(" + TableSpaces + ")");
							if (Owners.Length > 0)
								sw.WriteLine("TTS_OWNERS=(" + Owners + ")");
							break;

						case Modes.Table:
							if (TableList.Length > 0)
								sw.WriteLine("TABLES=(" + TableList + ")");
							if (FromUser.Length > 0)
								sw.WriteLine("FROMUSER=" + FromUser);
							if (ToUser.Length > 0)
								sw.WriteLine("TOUSER=" + ToUser);
							break;

						case Modes.User:
							sw.WriteLine("FROMUSER=" + FromUser);
							sw.WriteLine("TOUSER=" + ToUser);
							break;

						default:
							break;
					}
					sw.WriteLine("FILE=\"" + fileName + "\"");
					sw.WriteLine("LOG=\"" + logPath + "\"");
					if (indexFileName.Length > 0)
						sw.WriteLine("INDEXFILE=\"" + indexFileName + "\"");
					// The Y/N content options are not written for tablespace transport; DESTROY is
					// driven by the Reuse flag.
					if (this.Mode != Modes.Tablespace)
					{
						sw.WriteLine("ROWS=" + ((parameters & Parameters.Rows) != 0 ? 'Y' : 'N'));
						sw.WriteLine("INDEXES=" + ((parameters & Parameters.Indexes) != 0 ? 'Y' : 'N'));
						sw.WriteLine("CONSTRAINTS=" + ((parameters & Parameters.Constraints) != 0 ? 'Y' : 'N'));
						sw.WriteLine("GRANTS=" + ((parameters & Parameters.Grants) != 0 ? 'Y' : 'N'));
						sw.WriteLine("DESTROY=" + ((parameters & Parameters.Reuse) != 0 ? 'Y' : 'N'));
						sw.WriteLine("IGNORE=" + ((parameters & Parameters.Ignore) != 0 ? 'Y' : 'N'));
						sw.WriteLine("COMMIT=" + ((parameters & Parameters.Commit) != 0 ? 'Y' : 'N'));
						sw.WriteLine("SHOW=" + ((parameters & Parameters.Show) != 0 ? 'Y' : 'N'));
					}
				}

				activity = OracleSR.ErrorDeleteLog;
				if (File.Exists(logPath))
					File.Delete(logPath);

				activity = OracleSR.ErrorStartImportUtility;

				// Created here but started only after the process's stderr has been assigned to
				// tr, which ShowOutput reads.
				hThreadReadErrors = new Thread(new ThreadStart(this.ShowOutput));

				proc = new Process();
				proc.StartInfo.FileName = imp;
				proc.StartInfo.UseShellExecute = false;
				proc.StartInfo.RedirectStandardError = true;
				proc.StartInfo.RedirectStandardInput = true;
				proc.StartInfo.CreateNoWindow = true;
				// The utility receives all settings through the PARFILE argument pointing at the
				// file just written.
				proc.StartInfo.Arguments = "PARFILE='" + configFileName + "'";
				proc.Start();
				this.AllowLog = true;
				tr = proc.StandardError;
				// Closing standard input leaves the utility without an open input stream, and the
				// reader drains stderr so this thread can wait for exit.
				proc.StandardInput.Close();
				hThreadReadErrors.Start();

				proc.WaitForExit();
			}
			catch (Exception ex)
			{
				// Stored as the failed step followed by the quoted exception message, which
				// isError and the summary then report.
				executionError = activity + "\"" + ex.Message + "\"";
			}
			finally
			{
				// On success the reader thread prints the summary; only after an error does the
				// worker print it here, and it is skipped if the reader is still running.
				if (executionError != string.Empty)
					ShowHierarchySqlExecutionMessages();
			}
		}
		/// <summary>
		/// Passed to the finish page's preview as the source of the collected utility output.
		/// </summary>
		private string GetFinalizeMessage()
		{
			return FinalExecutionOutput;
		}
	}
}
