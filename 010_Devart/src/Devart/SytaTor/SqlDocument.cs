using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Common.Document;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.ExecutionListener.ExecutionWarnings;
using Devart.SytaTor.QueryProfiler;

namespace Devart.SytaTor
{
	/// <summary>
	/// A SQL document: a script, kept in FileName once saved, bound to the connection chosen in
	/// its list. Execute (F5) runs it through the connection's provider's ISqlExecutor on a worker
	/// thread: each result's rows show in a grid tab; each statement's result, error or warning in
	/// the Output list. An execution warning asks the user whether to run the script. In profiling
	/// mode Execute profiles the query instead (the provider's IQueryProfiler, on a worker thread):
	/// its runs show in the Profiler tab (the provider's IQueryProfilerControl), its error in the
	/// Output list. The editor completes names from the connection's dictionary (its provider's
	/// completion host): the member list (Ctrl+Space), go to definition (F12), the smart tag (Ctrl+.).
	/// </summary>
	public class SqlDocument : UserControl, IDocument, IErrorProvider, ISqlCompleteEnvironmentDescriptor
	{
		private readonly ComboBox _connections = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
		private readonly ICodeEditor _editor = ServiceManager.TextEditors.CreateEditor(TextEditorType.Sql);
		private readonly TabControl _results = new TabControl { Dock = DockStyle.Bottom, Height = 260 };
		private readonly ListView _output = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		private ISqlExecutor _executor;
		private IQueryProfilerControl _profilerControl;
		private IQueryProfiler _profiler;
		private bool _profilingMode;
		private bool _profileCancelled;
		private ISqlCompleteWindowHostHelper _sqlCompleteWindowHost;
		private IDefaultNameMap _defaultNames;

		public SqlDocument(string name, IDataConnection connection)
		{
			Name = Moniker = name;
			_connections.Items.AddRange(ServiceManager.GetService<IDataConnectionService>().ToArray());
			_connections.SelectedItem = connection;
			_output.Columns.Add("", 80);
			_output.Columns.Add("Line", 50);
			_output.Columns.Add("Description", 600);
			_results.TabPages.Add(new TabPage("Output") { Controls = { _output } });
			((Control)_editor).Dock = DockStyle.Fill;
			Controls.Add((Control)_editor);
			Controls.Add(new Splitter { Dock = DockStyle.Bottom });
			Controls.Add(_results);
			Controls.Add(_connections);
			ServiceManager.GetService<ILanguageService>().CreateEditorSource(_editor);
			_editor.EditorSource.Moniker = Moniker;
			_connections.SelectedIndexChanged += (s, e) => AttachSqlComplete();
			AttachSqlComplete();
		}

		public string Moniker { get; private set; }

		public string FileName { get; private set; }

		/// <summary>
		/// None: the document is its tab's control.
		/// </summary>
		public IDocumentWindow Window => null;

		public string Script
		{
			get { return _editor.Text; }
			set { _editor.Text = value; }
		}

		public IDataConnection Connection => _connections.SelectedItem as IDataConnection;

		public Guid FactoryId => Connection?.Provider ?? Constants.OracleProviderId;

		public string ActiveScope => Moniker;

		/// <summary>
		/// The document's own names and its connection's.
		/// </summary>
		public IList<string> LegalScopes
		{
			get
			{
				var scopes = new List<string> { ActiveScope };
				if (Connection != null)
					scopes.Add(SqlCompleteUtils.GetConnectionScopeMoniker(Connection.ConnectionSupport));
				return scopes;
			}
		}

		public IDataConnectionSupport ConnectionSupport => Connection?.ConnectionSupport;

		/// <summary>
		/// The connection's database (known once it is open) owns unqualified names.
		/// </summary>
		public IDefaultNameMap GetDefaultOwners(Point caretPosition)
		{
			if (_defaultNames != null && _defaultNames.GetCurrentOwner(DeclarationType.Database) == null)
				_defaultNames.SetCurrentOwner(DeclarationType.Database, ConnectionSupport.Database);
			return _defaultNames;
		}

		public ISqlScriptState GetScriptState(Point caretPosition) => ((IDbEditorSource)_editor.EditorSource).GetScriptState(caretPosition, TextAction.Edit);

		public bool IsExecuting => _executor?.IsRunning == true || _profiler != null;

		/// <summary>
		/// Turned on, the Profiler tab shows (made the first time); the runs stay in it.
		/// </summary>
		public bool ProfilingMode
		{
			get { return _profilingMode; }
			set
			{
				_profilingMode = value;
				if (!value)
					return;
				if (_profilerControl == null)
				{
					_profilerControl = ServiceManager.GetContainer(Connection?.Provider ?? Constants.OracleProviderId).Resolve<IQueryProfilerControl>();
					((Control)_profilerControl).Dock = DockStyle.Fill;
					_results.TabPages.Add(new TabPage(ProviderSR.Profiler) { Name = "Profiler", Controls = { (Control)_profilerControl } });
				}
				_results.SelectedTab = _results.TabPages["Profiler"];
			}
		}

		public void Execute()
		{
			if (IsExecuting || Connection == null)
				return;
			_output.Items.Clear();
			if (ProfilingMode)
			{
				Profile();
				return;
			}
			foreach (TabPage page in _results.TabPages.Cast<TabPage>().Skip(1).Where(p => p.Name != "Profiler").ToList())
				page.Dispose();
			_executor = ServiceManager.GetContainer(Connection.Provider).Resolve<ISqlExecutor>();
			_executor.Name = Name;
			_executor.Moniker = Moniker;
			_executor.ConnectionSupport = Connection.ConnectionSupport;
			_executor.Sql = Script;
			_executor.ErrorProvider = this;
			_executor.AfterDataTableOpened += (s, e) =>
			{
				e.FetchingHandled = true;
				e.Table.Fill();
				BeginInvoke(new Action<DataTable>(ShowTable), e.Table);
			};
			try
			{
				_executor.Start(false);
			}
			catch (ExecutionWarningException e)
			{
				if (MessageBox.Show(this, e.Message + Environment.NewLine + SR.ContinueExecution, Name, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
					return;
				_executor.IgnoreExecutionWarnings = true;
				_executor.Start(false);
			}
		}

		public void Cancel()
		{
			_executor?.Cancel();
			if (_profiler != null)
			{
				_profileCancelled = true;
				_profiler.Cancel();
			}
		}

		private void Profile()
		{
			IQueryProfiler profiler = ServiceManager.GetContainer(Connection.Provider).Resolve<IQueryProfiler>();
			profiler.ConnectionSupport = Connection.ConnectionSupport;
			profiler.PlanOnly = (bool)ServiceManager.Options.GetValue(SqlProfilerOptionGroup.GroupName, "PlanOnly");
			string script = Script;
			_profileCancelled = false;
			_profiler = profiler;
			ThreadPool.QueueUserWorkItem(state =>
			{
				try
				{
					ProfilerHistoryElement run = profiler.Profile(script);
					BeginInvoke(new Action(() =>
					{
						_profilerControl.AddHistoryElement(run);
						_results.SelectedTab = _results.TabPages["Profiler"];
					}));
				}
				catch (Exception e)
				{
					((IErrorProvider)this).AddError(_profileCancelled ? ErrorCategory.Warning : ErrorCategory.Error, _profileCancelled ? SR.ExecutionCancelled : e.Message, null, TextSpan.Empty);
				}
				finally
				{
					_profiler = null;
				}
			});
		}

		/// <summary>
		/// A document closed while its script runs stops the run.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Cancel();
				_sqlCompleteWindowHost?.Dispose();
			}
			base.Dispose(disposing);
		}

		public void Open(string fileName)
		{
			Script = File.ReadAllText(fileName);
			SetFileName(fileName);
		}

		public void Save(string fileName)
		{
			File.WriteAllText(fileName, Script);
			SetFileName(fileName);
		}

		private void SetFileName(string fileName)
		{
			FileName = fileName;
			Name = Moniker = Path.GetFileName(fileName);
			_editor.EditorSource.Moniker = Moniker;
			if (Parent != null)
				Parent.Text = Name;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData != Keys.F5)
				return base.ProcessCmdKey(ref msg, keyData);
			Execute();
			return true;
		}

		/// <summary>
		/// Puts the completion host of the chosen connection's provider on the editor, with the
		/// connection's database as the owner of unqualified names; none without a connection.
		/// </summary>
		private void AttachSqlComplete()
		{
			_sqlCompleteWindowHost?.Dispose();
			_sqlCompleteWindowHost = null;
			if (Connection == null)
				return;
			IIocContainer provider = ServiceManager.GetContainer(Connection.Provider);
			_defaultNames = provider.Resolve<IDefaultNameMap>();
			_defaultNames.SetCurrentOwner(DeclarationType.Database, Connection.ConnectionSupport.Database);
			_sqlCompleteWindowHost = provider.Resolve<ISqlCompleteWindowHostHelper>(_editor, this, null);
			_sqlCompleteWindowHost.CreateAdapter(null);
		}

		private void ShowTable(DataTable table)
		{
			var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = table };
			var page = new TabPage("Result " + _results.TabPages.Count) { Controls = { grid } };
			_results.TabPages.Add(page);
			_results.SelectedTab = page;
		}

		IError IErrorProvider.AddError(ErrorCategory category, string description, string help, object source)
		{
			TextSpan span = source is TextSpan statement ? statement : TextSpan.Empty;
			BeginInvoke(new Action(() =>
			{
				_output.Items.Add(new ListViewItem(new[] { category.ToString(), span.StartLine > 0 ? span.StartLine.ToString() : "", description }));
				if (category != ErrorCategory.Message)
					_results.SelectedIndex = 0;
			}));
			return new Error(this, category, description, Moniker, span);
		}

		bool IErrorProvider.CanNavigate(IError error) => false;

		void IErrorProvider.NavigateToError(IError error) { }

		void IErrorProvider.OnRemoveError(IError error) { }
	}
}
