/*
 * Runs Oracle's classic export utility from a wizard. The pages collect a mode, the objects to
 * export, option flags and two file paths, and the ConnectionSupport setter captures the
 * credentials and locates the utility executable. DoExecuteInternal starts DoUtilityExport on a
 * worker thread, which writes a parameter file, starts the utility with that file and launches
 * ShowOutput on a second thread. ShowOutput copies the utility's standard error to the output
 * window and to an in-memory log. The UI thread pumps messages until both threads end, Abort kills
 * the process or aborts the threads, and ResultMessage classifies the outcome from the captured
 * error text, the exit code and the log.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Collections;

using Microsoft.Win32;

using Devart.Shell;
using Devart.Shell.Common.Utils;
using Devart.Data.Oracle;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Utils;
using Devart.SytaTor.Wizards;
using Devart.SytaTor.Wizards.Export;
using Devart.SytaTor.DbObjects;
using Devart.SytaTor.DbObjects.Oracle;

using ThreadState = System.Threading.ThreadState;

namespace Devart.SytaTor.Oracle.Wizards.Utility
{
	/// <summary>
	/// Export wizard.
	/// </summary>
	internal class ExportUtilityWizard : SytaTorWizard
    {
        public ExportUtilityWizard(Devart.Shell.IIocContainer c) : base(c)
		{
      // Name also prefixes the registry value that holds the last export folder, so a different
      // name would read and write a different value.
      this.Name = "UtilityExportWizard";
			this.actionText = OracleSR.ButtonExport;
      this.IsModal = false;
		}

    protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
        // On disposal the current FolderPath is stored under the shell's registry root in the
        // current user hive, where the FolderPath getter looks it up next time.
        string subKeyName = Devart.Shell.ServiceManager.Shell.GetRegistryRoot() + @"Folders\";
				//get items in HKEY_CURRENT_USER
				RegistryKey subKey = Registry.CurrentUser.CreateSubKey(subKeyName);

        if (subKey != null)
        {
          subKey.SetValue(this.Name + "DbExportFolder", this.FolderPath);
          subKey.Close();
        }

        if (connSchType != ConnectionSupport.SchemaType) throw new InvalidOperationException("когда такое может быть?");
			}
		}

		#region fields

		private ImageList images = null;

		/// <summary>
		/// Table is the starting mode, so the table page is in the sequence until the mode page
		/// changes it.
		/// </summary>
		private Modes vMode = Modes.Table;

    /// <summary>
    /// Holds OracleTablespace objects filled through SelTablespaces; before a tablespace export,
    /// DoUtilityExport switches each of them to read only on the server.
    /// </summary>
    private ArrayList arrTablespaces = null;

    /// <summary>
    /// Reader over the utility's standard error. It is assigned only after the process starts and
    /// is consumed by ShowOutput on the loader thread.
    /// </summary>
    private TextReader SData;
    
    private Process aProcess = null;
    /// <summary>
    /// Every line read from the utility accumulates here; it feeds OutputText, the finish preview
    /// and the error check in IsError.
    /// </summary>
    private StringBuilder OutputLog = new StringBuilder();
    /// <summary>
    /// Empty while nothing failed; DoUtilityExport sets it to the failing step's message plus the
    /// exception text.
    /// </summary>
    private string strFinishResult;

    /// <summary>
    /// Schema type read when the connection was assigned; Abort puts it back if it has changed
    /// since.
    /// </summary>
    private SchemaType connSchType;

    private Parameters selParams;

    private string strUsername;
    private string strPassword;

    /// <summary>
    /// Flags for which files still need an overwrite confirmation; CheckFilesExists resets them to
    /// None once the user confirms.
    /// </summary>
    private OverwriteFiles vOverwriteFiles = OverwriteFiles.All;

    private string serverName;
    private string mode;
    /// <summary>
    /// Despite the names, directory holds the dump file path and log holds the parameter file path
    /// passed to the utility as PARFILE.
    /// </summary>
    private string directory = "";
    private string log = "";
    private int clientVersionNumber;

    private string tablesName = "";
    private string tpName = "";

    private string ownerNames = "";

    private string utilityPath;

    private string folderPath = "";
    private string queryTables = ""; 

    /// <summary>
    /// Backing text for Canceling. Only the exact text "True" reads as true, so the initial "false"
    /// means not reading.
    /// </summary>
    private string aborted = "false";
    private bool isRead;

    /// <summary>
    /// Stays false if the utility never started, which IsError treats as a failure.
    /// </summary>
    private bool processStarted;

    /// <summary>
    /// threadOutput runs DoUtilityExport; threadLoader runs ShowOutput and is created inside
    /// DoUtilityExport only once the parameter file has been opened.
    /// </summary>
    private Thread threadOutput;
    private Thread threadLoader;
    private DbObject dbserver;

		#endregion fields

		#region methods

    protected override void AfterWork(bool successfuly)
		{
			base.AfterWork(successfuly);

			// The preview gets the log file name and ReadFileText, which supplies the captured
			// output text rather than reading the file.
			if (isRead)
				FinishPage.PreviewTextReport(this.LogFileName, this.ReadFileText);
		}

		protected override void RegisterPages()
		{
      // Registration order is the page order. The id strings are matched again in CanShowPage,
      // GetUISequenceStep, IsPageValid and CheckPageItems, so they must change together.
      this.RegisterPage(typeof(ModePage),            
        "PageModeSelection", 
        OracleSR.ExpStartCaption, 
        OracleSR.ExpStartDesc,
        HelpKeywords.ExportExpStart);

      this.RegisterPage(typeof(ExportTablePage),
        "PageExportTables", 
        OracleSR.ExpTableCaption, 
        OracleSR.ExpTableDesc,
        HelpKeywords.ExportExpTable);

      this.RegisterPage(typeof(ExportSpacesPage),
        "PageExportTablespaces", 
        OracleSR.ExpSpacesCaption, 
        OracleSR.ExpSpacesDesc,
        HelpKeywords.ExportExpTablespaces);

      this.RegisterPage(typeof(UsersPage),
        "PageUsers", 
        OracleSR.ExpUsersCaption, 
        OracleSR.ExpUsersDesc,
        HelpKeywords.ExportExpUsers);

      this.RegisterPage(typeof(ExportOptionsPage),
        "PageExportOptions", 
        OracleSR.ExpOptionsCaption, 
        OracleSR.ExpOptionsDesc,
        HelpKeywords.ExportExpOptions);

      this.RegisterPage(typeof(UseFilePage),            
        "PageUseFile", 
        OracleSR.ExpUseFileCaption, 
        OracleSR.ExpUseFileDesc,
        HelpKeywords.ExportExpUseFile);

      this.RegisterPage(typeof(ProcessPage),       
        "PageProgress", 
        OracleSR.ExpProcessCaption, 
        OracleSR.ExpProcessDesc,
        HelpKeywords.ExportExpProcess);

      this.RegisterPage(typeof(FinishPage),        
        "PageFinish", 
        OracleSR.ExpFinishCaption, 
        OracleSR.ExpFinishDesc,
        HelpKeywords.ExportExpFinish);
		}

		protected override bool CanShowPage(bool forward, string currentPageId, string id)
		{
			// The base decision wins first; otherwise backward moves are refused and forward moves
			// show only the object page that matches Mode.
			if (base.CanShowPage(forward, currentPageId, id))
				return true;

			if (!forward)
				return false;

			if (id == "PageExportTables")
        return this.Mode == Modes.Table;
			
			if (id == "PageExportTablespaces")
        return this.Mode == Modes.Tablespace;

			// The users page also needs a non-default connect mode; with Default it is skipped and
			// Schemas keeps the quoted connection database set by the ConnectionSupport setter.
			if (id == "PageUsers")
        return Mode == Modes.User && this.ConnMode != OracleConnectMode.Default.ToString();

			return true;
		}

		protected override UISequenceSteps GetUISequenceStep(string id)
		{
			// The file and progress pages reuse the base sequence's import step kinds.
			if (id == "PageUseFile")
				return UISequenceSteps.ImportFilePage;
			else
				if (id == "PageProgress")
				return UISequenceSteps.ImportProgressPage;

			return base.GetUISequenceStep(id);
		}

		protected override bool IsPageValid(string id)
		{
			// The file page is checked by CheckFilesExists, which shows its own messages; the
			// object pages fail with one shared warning when nothing is selected.
			if (id == "PageUseFile") 
				return CheckFilesExists();

			if (!CheckPageItems(id))
			{
        ServiceManager.Messages.ShowWarning(this.Window, OracleSR.ErrorNoObjectsSelected);
				return false; 
			}

			return base.IsPageValid(id);
		}

		protected override void DoExecuteInternal()
		{
			// The output window is shown without activation because the utility's output is echoed
			// there while the wizard stays in front.
			IWindow window = Devart.Shell.ServiceManager.Windows.FindToolWindow(ToolWindows.Output); 
			if (window != null)
				window.ShowNoActivate();

      if (Devart.Shell.ServiceManager.Shell.IdeType == Devart.Shell.IdeType.VisualStudio)
        Devart.Shell.ServiceManager.Output.SetScroll("General", true);

			threadOutput = new Thread(new ThreadStart(DoUtilityExport));    
			threadOutput.Start();

			// Waits until the worker has stopped and the loader is absent, unstarted, stopped or
			// aborted. Unstarted has to count because DoUtilityExport can fail before it starts
			// the loader.
			while (!((threadOutput.ThreadState == ThreadState.Aborted || threadOutput.ThreadState == ThreadState.Stopped) &&
				(threadLoader == null || threadLoader.ThreadState == ThreadState.Aborted || threadLoader.ThreadState == ThreadState.Stopped || threadLoader.ThreadState == ThreadState.Unstarted))) 
			{
				// DoEvents keeps the wizard responsive during the export, and the 50 ms sleep
				// keeps the loop from spinning.
				Application.DoEvents();
				Thread.Sleep(50);
			}
		}

    public override void Abort()
    {
      // Restores the schema type captured when the connection was assigned.
      if (connSchType != ConnectionSupport.SchemaType)
        ConnectionSupport.SchemaType = connSchType;

      if (aProcess != null)
      {
        // If the utility has already exited, only the threads remain to be aborted.
        if (aProcess.HasExited)        
        {
          base.Abort();

          threadOutput.Abort();
          if (threadLoader != null) 
            threadLoader.Abort();
        }
        else
          if (ServiceManager.Messages.AskQuestion(null, string.Format(SR.AbortQuestion, OracleSR.Exporting)))
        {
          // Killing the running utility ends WaitForExit in the worker and closes the error
          // stream, so both threads finish on their own. The exception is ignored because the
          // process can exit between the check and the kill.
          try
          {
            base.Abort();
            aProcess.Kill();
          }
          catch (System.InvalidOperationException)
          {}
        }
      }
      else
      {
        // Without a process the export is still writing the parameter file or has failed, so the
        // threads are aborted directly.
        base.Abort();

        if (threadOutput != null) 
          threadOutput.Abort();
        if (threadLoader != null) 
          threadLoader.Abort();
      }
    }
    #endregion methods
    
    #region properties

    public int ClientVersionNumber
    {
      get {return this.clientVersionNumber;}
      private set {this.clientVersionNumber = value;}
    }

    public OverwriteFiles OverwriteFiles
    {
      get {return this.vOverwriteFiles;}
      set {this.vOverwriteFiles = value;}
    }

    public Modes Mode
		{
			get {return vMode;}
			set 
			{
        // ChangeSequence runs before the new mode is stored, and only when the value actually
        // changes.
        if (vMode != value)
        {
          ChangeSequence();
          vMode = value;
        }
			}
		}

		/// <summary>
		/// Список картинок.
		/// </summary>
		public ImageList PageImageList
		{
			get
			{
				// Built once on first use and reused afterwards.
				if (images == null)
				{
					images = new ImageList();
          images.Images.Add(Devart.Shell.ServiceManager.Images.GetImage(1400));
					images.ColorDepth = ColorDepth.Depth32Bit;
					images.ImageSize = new System.Drawing.Size(16, 16);
					images.TransparentColor = System.Drawing.Color.Transparent;
				}

				return this.images;
			}
		}
    
    /// <summary>
    /// Признак чтения вывода утилиты.
    /// </summary>
    private bool Canceling
    {
      // True while ShowOutput is reading; while it is true, ShowFinishMessage returns at once and
      // leaves the final message to the end of ShowOutput.
      get
      {
        lock (this.aborted)
        {
          return this.aborted == "True";
        }
      }
      set
      {
        lock (this.aborted)
        {
          this.aborted = value.ToString();
        }
      }
    }

    /// <summary>
    /// Выбранные таблицы.
    /// </summary>
    public string ExpName
    {
      // Written verbatim inside TABLES=(...) in the parameter file.
      get {return this.tablesName;}
      set {this.tablesName = value;}
    }

		/// <summary>
		/// Выбранные схемы.
		/// </summary>
		public string Schemas
		{
			// Written verbatim inside OWNER=(...) for the user mode.
			get {return this.ownerNames;}
			set {this.ownerNames=value;}
		}

    /// <summary>
    /// Выбранные табличные пространства.
    /// </summary>
    public string Tablespaces
    {
      // Written verbatim inside TABLESPACES=(...) for the tablespace mode; the matching objects
      // are kept in SelTablespaces.
      get {return this.tpName;}
      set {this.tpName = value;}
    }

    /// <summary>
    /// Выбранные табличные пространства.
    /// </summary>
    public ArrayList SelTablespaces
    {
      get
      {
        if (this.arrTablespaces == null)
          this.arrTablespaces = new ArrayList();
        return this.arrTablespaces;
      }
    }

		/// <summary>
		/// Выбранные параметры экспорта.
		/// </summary>
		public Parameters SelParams
		{
			// Each flag becomes a Y or N parameter; for example, Rows set gives ROWS=Y and Rows
			// clear gives ROWS=N.
			set {this.selParams=value;}
		}

    /// <summary>
    /// Условие отбора строк таблиц.
    /// </summary>
    public string QueryTables
    {
      // Written as QUERY="..." only in table mode and only when not empty.
      get {return this.queryTables;}
      set {this.queryTables = value;}
    }

		/// <summary>
		/// Тип подключения (системный, обычный).
		/// </summary>
		public string ConnMode
		{
			// String form of the connect mode; comparing it with Default's string decides the " as
			// ..." suffix of USERID and whether the users page is shown.
			get {return this.mode;}
			private set {this.mode=value;}
		}

    /// <summary>
    /// Имя пользователя для подключения к БД.
    /// </summary>
    public string UserName
    {
      get {return this.strUsername;}
      private set {this.strUsername=value;}
    }
    
    /// <summary>
    /// Имя сервера.
    /// </summary>
    public string Server
    {
      get {return this.serverName;}
      private set {this.serverName=value;}
    }

    public string OutputText
    {
      get {return this.OutputLog.ToString();}
    }

    public bool ProcessStarted
    {
      get {return this.processStarted;}
      private set {this.processStarted = value;}
    }

    public string ResultMessage
    {
      get
      {
        // Abort takes precedence. Otherwise an error text or a nonzero exit code makes IsError
        // choose between failure and warning; for example, exit code 1 from a started process
        // whose log lacks EXP-00000: gives the warning label.
        if (this.Aborted)
          return OracleSR.UserAbort;

        if (this.strFinishResult != "" || (this.aProcess != null && this.aProcess.ExitCode != 0))
        {
          if (IsError())
            return string.Format(OracleSR.ExpFailCompleteLabel, this.strFinishResult);
          return OracleSR.ExpWarningCompleteLabel;
        }

        return OracleSR.ExpSuccessCompleteLabel;
      }
    }

		public string FolderPath 
		{
			get 
      {
        // An empty value falls back to the Documents folder, which the saved registry value
        // overrides if present; the result is cached until it is set to empty again.
        if (string.IsNullOrEmpty(this.folderPath))
        {
          this.folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
          this.folderPath = Devart.Shell.Common.Utils.RegUtils.GetDirectoryFromRegistry(this.folderPath, this.Name + "DbExportFolder", false);
        }
        return this.folderPath;
      }
			set {this.folderPath=value;}
		}


		public override IDataConnectionSupport ConnectionSupport
		{
			set
      {
        // A Direct connection is rejected before anything is assigned or opened.
        OracleConnectionStringBuilder builder = new OracleConnectionStringBuilder(value.ConnectionString);
        if (builder.Direct)
          throw new MessageException(OracleSR.ErrorDirectNotSupported);

        base.ConnectionSupport = value;
        this.ConnectionSupport.Open();
        // The schema type is read right after opening so that Abort can restore it later.
        this.connSchType = this.ConnectionSupport.SchemaType;

        this.UserName = builder.UserId;
        // The password comes from the connection model's Password parameter when present, else
        // from the authentication provider's Password credential, and may end up null.
        this.strPassword = value.DataConnectionModel.TryGetParameter<string>("Password", out string dataConnectionPassword) ? dataConnectionPassword : value.AuthenticationProvider.GetCredentials(value)?.SingleOrDefault(c => c.Name == "Password")?.GetValue();

        this.Server   = builder.Server;
        this.ConnMode = builder.ConnectMode.ToString();

        int clientVersion = this.clientVersionNumber;

        // Can raise MessageException or OperationCanceledException out of this setter when the
        // utility cannot be found or the versions are refused.
        this.utilityPath = GetUtilityPath(builder.Home, true, this.ConnectionSupport.ServerInformation.ServerVersionNumber, ref clientVersion);

        this.clientVersionNumber = clientVersion;

        this.Caption = OracleSR.UtilityExportWizardCaption + " - [" + value.DataConnection.Name + "]";

        // Default owner list for the user mode, which stays in effect when the users page is
        // skipped.
        this.Schemas = Constants.Quote + value.Database + Constants.Quote;
      }
		}
		public DbObject Schema
		{
			// Set only through SetProperty("Schema").
			get {return this.dbserver;}
			private set {this.dbserver=value;}
		}

    public bool UseTempFile
    {
      // When true, AfterWork shows the finish preview.
      get { return this.isRead; }
      set { this.isRead = value; }
    }
    
    /// <summary>
    /// Путь к файлу журнала.
    /// </summary>
    private string LogFileName
    {
      // Fixed name in the temp folder; DoUtilityExport deletes it before each run and passes it to
      // the utility as LOG.
      get {return Path.Combine(Path.GetTempPath(), "exp.log");}
    }

    /// <summary>
    /// Returns the dump file path and the parameter file path, in that order.
    /// </summary>
    public void GetFileNames(out string dumpFile, out string configFile)
    {
      dumpFile = this.directory;
      configFile = this.log;
    }

    public void SetFileNames(string dumpFile, string configFile)
    {
      this.directory = dumpFile;
      this.log = configFile;
    }

    /// <summary>
    /// The exp flag chooses between exp.exe and imp.exe under the bin folder of the named Oracle
    /// home, or of the default home when the name is empty.
    /// </summary>
    internal static string GetUtilityPath(string oracleHome, bool exp, int serverVersion, ref int clientVersion)
    {
      string home;

      try
      { // getting oracle home path
        if (string.IsNullOrEmpty(oracleHome))
          home = OracleConnection.Homes.DefaultHome.Path;
        else
          home = OracleConnection.Homes[oracleHome].Path;
      }
      catch (InvalidOperationException e)
      {
        // A failed home lookup is rewrapped as MessageException so the caller shows its text.
        throw new MessageException(e.Message, e);
      }

      // finding path to utility
      string path = Path.Combine(home, "bin");
      string utilityName;
      if (exp)
        utilityName = "exp.exe";
      else
        utilityName = "imp.exe";
      string file = Path.Combine(path, utilityName);
      if (!File.Exists(file))
      { // oracle upgraded and utiliy not found
        // Button 0 is Yes and lets the user pick the executable; No or a cancelled dialog ends
        // with OperationCanceledException.
        if (ServiceManager.Messages.ShowMessage(null, string.Format(OracleSR.UtilityFileNotFoundChooseManuallyQuestion, utilityName), ServiceManager.Messages.DefaultCaption,
          new string[] { Devart.Shell.GlossaryRes.YesButton, Devart.Shell.GlossaryRes.NoButton }, 0, 1, MessageIcon.Warning) == 0)
        { // choose utility manually
          OpenFileDialog open = new OpenFileDialog();
          open.CheckFileExists = true;
          open.CheckPathExists = true;
          open.RestoreDirectory = true;
          open.Multiselect = false;
          open.Filter = string.Format(OracleSR.UtilityFileFilter, utilityName);
          // The dialog starts in bin if it exists, else in the home, else wherever the dialog
          // defaults.
          if (Directory.Exists(path))
            open.InitialDirectory = path;
          else if (Directory.Exists(home))
            open.InitialDirectory = home;
          open.Title = OracleSR.UtilityFileSelectionCaption;
          if (open.ShowDialog() == DialogResult.OK)
            file = open.FileName;
          else
            throw new OperationCanceledException();
        }
        else
          throw new OperationCanceledException();
      }

      // check server and client versions
      try
      {
        // The client version comes from oci.dll next to the chosen executable, so a manually
        // picked copy is checked against its own folder.
        clientVersion = GetServerVersion(home, Path.GetDirectoryName(file));
      }
      catch (FileNotFoundException e)
      {
        throw new MessageException(e.Message, e);
      }
      if (!CheckServerVesion(serverVersion, clientVersion))
        throw new OperationCanceledException();

      return file;
    }

    private static bool CheckServerVesion(int serverVersion, int clientVersion)
    {
      // Integer division by 1000 drops the lower digits before comparing; for example, server
      // 11020 and client 11010 both become 11 and pass, while client 12010 becomes 12 and prompts
      // the user.
      serverVersion /= 1000;
      clientVersion /= 1000;

      // only server of same or newer version is acceptable
      return (clientVersion <= serverVersion) || ServiceManager.Messages.AskQuestion(null, OracleSR.ClientServerIncompatible);
    }

    private static int GetServerVersion(string home, string path)
    {
      // trying to get version from oracle client bin path
      FileVersionInfo info;
      // Prefers oci.dll beside the utility and otherwise uses the home folder; a missing file
      // raises FileNotFoundException, which GetUtilityPath rewraps.
      string libFile = Path.Combine(path, "oci.dll");
      if (File.Exists(libFile))
        info = FileVersionInfo.GetVersionInfo(libFile);
      else // or from oracle home
        info = FileVersionInfo.GetVersionInfo(Path.Combine(home, "oci.dll"));

      IServerInformation server = ServiceManager.GetContainer(Constants.OracleProviderId).Resolve<IServerInformation>();

      // The file version text is turned into a number by the Oracle provider's server information
      // service.
      return server.GetServerVersionNumber(info.FileVersion);
    }

    public override void SetProperty(string name, object value)
		{
			// Any value that is not an OracleSchema leaves Schema null.
			if (name == "Schema")
				Schema = value as OracleSchema;
			else
				base.SetProperty (name, value);
		}

		#endregion properties

    #region routines

    /// <summary>
    /// Проверка на указание файлов для операций импорта, экспорта.
    /// </summary>
    private bool CheckFilesExists()
    {

      // The dump file and the parameter file must be different paths, because the parameter file
      // is rewritten before the utility writes its dump.
      if (this.directory == this.log)
      {
        ServiceManager.Messages.ShowWarning(Window, OracleSR.ErrorEqualFilesExport);
        return false;
      }
      
      string toAppend = string.Empty;
      
      bool select;
      
      // dump
      select = (this.OverwriteFiles & OverwriteFiles.Dump) == OverwriteFiles.Dump;
      // ValidatePath can rewrite directory by reference against FolderPath, so the stored path may
      // change here.
      switch (FileUtils.ValidatePath(ref directory, FolderPath, ValidatePathOptions.LookupFile, null))
      {
        case ValidatePathResult.FileNotFound:
          ServiceManager.Messages.ShowWarning(this.Window, OracleSR.ErrorDumpNotExists);
          return false;
        case ValidatePathResult.Canceled:
          return false;
        case ValidatePathResult.Ok:
          // Only paths that validate Ok and still carry their overwrite flag are listed for
          // confirmation.
          if (select)
            toAppend = string.Format("{0}" + Environment.NewLine + "{1}", toAppend, this.directory);
          break;
      }
      
      // config
      select = (this.OverwriteFiles & OverwriteFiles.Config) == OverwriteFiles.Config;
      switch (FileUtils.ValidatePath(ref log, FolderPath, ValidatePathOptions.LookupFile, null))
      {
        case ValidatePathResult.FileNotFound:
          ServiceManager.Messages.ShowWarning(this.Window, OracleSR.ErrorConfNotExists);
          return false;
        case ValidatePathResult.Canceled:
          return false;
        case ValidatePathResult.Ok:
          if (select)
            toAppend = string.Format("{0}" + Environment.NewLine + "{1}", toAppend, this.log);
          break;
      }
      
      if (toAppend != string.Empty)
      {
        // For example, with both flags set and both paths Ok, the user sees two paths; answering
        // Yes clears the flags, so validating this page again does not ask.
        bool yn = ServiceManager.Messages.AskQuestion(Window, SR.ConfirmFilesReplace, toAppend);

        if (yn)
          this.OverwriteFiles = OverwriteFiles.None;

        return yn;
      }

      return true;
    }

    /// <summary>
    /// Проверка наличия выбранных объектов.
    /// </summary>
    private bool CheckPageItems(string pageId)
    {
      // Each object page is valid only when its matching text is not empty; other pages always
      // pass.
      if (pageId == "PageUsers")
        return !string.IsNullOrEmpty(this.Schemas);
      if (pageId == "PageExportTablespaces")
        return !string.IsNullOrEmpty(this.Tablespaces);
      if (pageId == "PageExportTables")
        return !string.IsNullOrEmpty(this.ExpName);
      return true;
    }

    private bool IsError()
    {
      // Failure means the utility never started or the captured output contains the EXP-00000:
      // marker.
      return !this.ProcessStarted || this.OutputLog.ToString().IndexOf("EXP-00000:") > 0;
    }
    
    // получение выходной информации от процесса
    private void ShowOutput()
    {
      this.Canceling = true;
      while (true)
      {
        // ReadLine returns null once the utility closes its error stream, which ends the loop.
        string str = this.SData.ReadLine();

        if(str == null)
          break;
        // Blank lines before the first real line are dropped so the log does not start empty.
        if (this.OutputLog.Length == 0 && string.IsNullOrEmpty(str))
          continue;

        this.OutputLog.Append(str + Environment.NewLine);

        ServiceManager.Output.OutputString("General", str, false);
      }
      this.Canceling = false;

      ShowFinishMessage();
    }

    // вывод результатов выполнения операции
    private void ShowFinishMessage()
    {
      // While the reader is still running, the message is deferred to the end of ShowOutput.
      if (Canceling)
        return;

      if (this.Aborted)
        ServiceManager.Output.OutputString("General", OracleSR.AbortExport, true);
      else 
      {
        // A non-empty failure text is printed before the finished line.
        if (this.strFinishResult != string.Empty)
          ServiceManager.Output.OutputString("General", this.strFinishResult, false);
        ServiceManager.Output.OutputString("General", OracleSR.ExportFinished, true);
      }
    }

    private void DoUtilityExport()
    {
      ServiceManager.Output.OutputString("General", OracleSR.ExportStarted, true);

      this.strFinishResult = "";
      // msg tracks the current step so that a failure message names the step that threw.
      string msg = OracleSR.ErrorWriteConfig;

			try
			{
        // The parameter file is overwritten each run in the system default encoding.
        using (StreamWriter writer = new StreamWriter(this.log, false, Encoding.Default))
        {
          // authentication string
          string auth = this.UserName + "/" + this.strPassword + "@" + this.Server;
          // A non-default connect mode is appended to USERID, for example "as SYSDBA".
          if (ConnMode != OracleConnectMode.Default.ToString())
            auth = auth + " as " + ConnMode;
          writer.WriteLine("USERID='" + auth + "'");

          threadLoader = new Thread(new ThreadStart(this.ShowOutput));

          char outValue;

          switch (this.Mode)
          {
            case Modes.Full:
              writer.WriteLine("FULL=Y");
              break;
            case Modes.Tablespace:
              writer.WriteLine("TRANSPORT_TABLESPACE=Y");
              writer.WriteLine("TABLESPACES=(" + this.tpName + ")");

              msg = OracleSR.ErrorSettingTablespaces;
              // устанавливаем состояние только те табличные пространства, которые выбраны
              foreach (OracleTablespace ts in arrTablespaces)
              {
                // Read-only tablespaces are skipped; offline ones are brought online first, and
                // the rest are then made read only on the server before the utility runs.
                if (ts.Status == "READ ONLY")
                  continue;
                if (ts.Status == "OFFLINE")
                {
                  ts.Status = "ONLINE";
                  QueryHelper.ExecuteNonQuery(this.ConnectionSupport, ts.GetAlterText(null), null);
                }
                ts.Status = "READ ONLY";
                QueryHelper.ExecuteNonQuery(this.ConnectionSupport, ts.GetAlterText(null), null);
              }
              // Restores the generic message after the server changes succeed.
              msg = OracleSR.ErrorWriteConfig;
              break;
            case Modes.Table:
              writer.WriteLine("TABLES=(" + this.tablesName + ")");

              if (this.queryTables.Length > 0)
                writer.WriteLine("QUERY=\"" + this.queryTables + "\"");
              break;
            case Modes.User:
              writer.WriteLine("OWNER=(" + this.ownerNames + ")");
              break;
          }

          // dump file
          writer.WriteLine("FILE=\"" + this.directory + "\"");

          // logfile
          writer.WriteLine("LOG=\"" + this.LogFileName + "\"");

          // other parameters
          if (this.Mode != Modes.Tablespace)
          {
            // These options are not written for the tablespace mode.
            string value;
            value = ((this.selParams & Parameters.Compress) != 0) ? "Y" : "N";
            writer.WriteLine("COMPRESS=" + value);

            value = ((this.selParams & Parameters.Consistent) != 0) ? "Y" : "N";
            writer.WriteLine("CONSISTENT=" + value);

            value = ((this.selParams & Parameters.Direct) != 0) ? "Y" : "N";
            writer.WriteLine("DIRECT=" + value);

            value = ((this.selParams & Parameters.Indexes) != 0) ? "Y" : "N";
            writer.WriteLine("INDEXES=" + value);

            value = ((this.selParams & Parameters.Rows) != 0) ? "Y" : "N";
            writer.WriteLine("ROWS=" + value);

            writer.WriteLine("STATISTICS=NONE");
          }

          // Triggers, constraints and grants are written for every mode.
          outValue = ((this.selParams & Parameters.Triggers) != 0) ? 'Y' : 'N';
          writer.WriteLine("TRIGGERS=" + outValue);

          outValue = ((this.selParams & Parameters.Constraints) != 0) ? 'Y' : 'N';
          writer.WriteLine("CONSTRAINTS=" + outValue);

          outValue = ((this.selParams & Parameters.Grants) != 0) ? 'Y' : 'N';
          writer.WriteLine("GRANTS=" + outValue);
        }

        // удаление старого файла журнала
        msg = OracleSR.ErrorDeleteLog;
        // The old log is removed so that the new run does not start from earlier content.
        if (File.Exists(this.LogFileName))
          File.Delete(this.LogFileName);
      
        msg = OracleSR.ErrorStartExportUtility;

        // запуск утилиты экспорта базы данных
        aProcess = new Process();

        aProcess.StartInfo.FileName = this.utilityPath; 
        aProcess.StartInfo.UseShellExecute = false;
        // The utility's messages are read from standard error, which ShowOutput consumes.
        aProcess.StartInfo.RedirectStandardError = true;
        aProcess.StartInfo.CreateNoWindow = true;
        // The utility reads all its options from the parameter file written above.
        aProcess.StartInfo.Arguments = "PARFILE='"  + this.log + "'";

        // Standard input is redirected and closed at once, so any prompt from the utility gets end
        // of input instead of waiting.
        aProcess.StartInfo.RedirectStandardInput = true;
        aProcess.Start();

				this.ProcessStarted = true;
        this.SData = aProcess.StandardError;
        aProcess.StandardInput.Close();

				// The loader starts only after SData has been assigned.
				threadLoader.Name = "ShowOutput";
        threadLoader.Start();

        // The worker blocks here until the utility exits or Abort kills it.
        aProcess.WaitForExit();
      }
			catch(Exception e)
			{
        // Combines the current step's message with the quoted exception text.
        this.strFinishResult = msg + "\"" + e.Message + "\"";
			}
			finally
			{
        // вывод результатов выполнения операции
        if (!string.IsNullOrEmpty(strFinishResult))
          ShowFinishMessage();
			}
      
		}

    private string ReadFileText()
    {
      // Supplies the captured output for the finish preview.
      return this.OutputText;
    }
    #endregion routines
  }
}
