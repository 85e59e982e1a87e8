/*
 * Builds the whole Documenter editing surface in code and keeps it in step with the view model of
 * its document. ApplyOptions copies the option fields into the view model before every action that
 * reads them: refresh, generate, save and command line. ShowOptions copies them back out after a
 * successful rebuild. Long operations go through Run, which owns the single
 * CancellationTokenSource that Stop cancels and a Progress object that posts to the UI thread.
 * Checking a tree node writes Included onto that node's DocModel, except while FillTree is
 * rebuilding a tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.Documenter.CommandLineSettingsEditor;
using Devart.SytaTor.Documenter.IntegrationSupport;
using Devart.SytaTor.Documenter.ViewModel;
using Devart.SytaTor.Repository;

namespace Devart.SytaTor.Documenter
{
	/// <summary>
	/// The Documenter document's view: the connection and commands (Refresh, Generate, Stop, Save,
	/// Save As, Save as Command Line), the document tree (cover page, servers, their databases,
	/// users, roles and profiles; the checked ones are documented), the cover page's and output's
	/// options, the objects of the database chosen (checked ones documented) with the description
	/// of the one chosen, saved back to the server, and the progress.
	/// </summary>
	public class DocumenterControl : UserControl
	{
		private readonly DocumenterDocument document;
		private readonly DocumenterViewModel model;
		/// <summary>
		/// Passed to every build, describe and generate call; Run resets it before each operation
		/// starts.
		/// </summary>
		private readonly ErrorHandlingObserver errorHandler;
		private readonly ToolStripComboBox connections = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
		private readonly ToolStripButton stop = new ToolStripButton(DocumenterSR.Stop) { Enabled = false };
		private readonly TreeView documentTree = new TreeView { CheckBoxes = true, Dock = DockStyle.Fill, HideSelection = false };
		private readonly TreeView objectsTree = new TreeView { CheckBoxes = true, Dock = DockStyle.Fill, HideSelection = false };
		private readonly TextBox description = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
		private readonly Button saveDescription = new Button { Text = DocumenterSR.SaveDescription, AutoSize = true, Dock = DockStyle.Bottom, Enabled = false };
		private readonly TextBox title = new TextBox(), docDescription = new TextBox(), author = new TextBox(), copyright = new TextBox(),
			created = new TextBox(), logo = new TextBox(), path = new TextBox(), output = new TextBox();
		private readonly CheckBox breadcrumbs = new CheckBox { Text = DocumenterSR.Breadcrumbs, AutoSize = true };
		private readonly CheckBox appendTimestamp = new CheckBox { Text = DocumenterSR.AppendTimestamp, AutoSize = true };
		/// <summary>
		/// Lists every FileFormat value. ShowOptions and ApplyOptions read and write SelectedItem
		/// as a FileFormat, so the items must stay enum values.
		/// </summary>
		private readonly ComboBox format = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(FileFormat)) };
		private readonly ToolStripStatusLabel status = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
		private readonly ToolStripProgressBar progressBar = new ToolStripProgressBar();
		/// <summary>
		/// Replaced at the start of each Run and null until the first one; Stop cancels whichever
		/// source is current.
		/// </summary>
		private CancellationTokenSource cancellation;
		/// <summary>
		/// True while FillTree rebuilds a tree, so Check ignores any AfterCheck raised during the
		/// rebuild.
		/// </summary>
		private bool filling;

		public DocumenterControl(DocumenterDocument document)
		{
			this.document = document;
			model = document.ViewModel;
			errorHandler = new ErrorHandlingObserver(document);
			model.ErrorOccurred += (sender, e) => ServiceManager.Messages.ShowError(this, e.Value);

			var tools = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
			tools.Items.Add(new ToolStripLabel(DocumenterSR.Connection));
			tools.Items.Add(connections);
			// With no connection selected this passes null, and ReadServers then rebuilds with the
			// connections the model already has.
			tools.Items.Add(DocumenterSR.Refresh, null, (sender, e) => ReadServers(((IDataConnection)connections.SelectedItem)));
			tools.Items.Add(new ToolStripSeparator());
			// Generate works through Run, which catches the exceptions of the work it runs.
			tools.Items.Add(DocumenterSR.Generate, null, async (sender, e) => await Generate());
			tools.Items.Add(stop);
			// Before the first run the source is null and the click does nothing; Stop is only
			// enabled while Run is active.
			stop.Click += (sender, e) => cancellation?.Cancel();
			tools.Items.Add(new ToolStripSeparator());
			// When the document's file name is null, Save falls back to the file dialog, as Save
			// As does.
			tools.Items.Add(DocumenterSR.Save, null, (sender, e) => Save(document.FileName));
			tools.Items.Add(DocumenterSR.SaveAs, null, (sender, e) => Save(null));
			tools.Items.Add(DocumenterSR.SaveAsCommandLine, null, (sender, e) => SaveAsCommandLine());
			// Combines the model's connections with every connection of the document's provider;
			// Distinct drops repeats using the connections' own equality.
			foreach (IDataConnection connection in document.ViewModel.Connections.Concat(ServiceManager.GetContainer(document.Provider)
				.Resolve<IConnectionController>().GetConnections(document.Provider)).Distinct())
			{
				connections.Items.Add(connection);
			}
			connections.ComboBox.DisplayMember = "Name";
			// Preselects the model's first connection, or nothing when it has none.
			connections.SelectedItem = model.Connections.FirstOrDefault();

			var options = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
			AddOption(options, DocumenterSR.Title, title);
			AddOption(options, DocumenterSR.Description, docDescription);
			AddOption(options, DocumenterSR.Author, author);
			AddOption(options, DocumenterSR.Copyright, copyright);
			AddOption(options, DocumenterSR.CreatedDateFormat, created);
			AddOption(options, DocumenterSR.Logo, logo);
			AddOption(options, string.Empty, breadcrumbs);
			AddOption(options, DocumenterSR.FileFormat, format);
			AddOption(options, DocumenterSR.Folder, path);
			AddOption(options, DocumenterSR.FileName, output);
			AddOption(options, string.Empty, appendTimestamp);

			var descriptionPanel = new Panel { Dock = DockStyle.Bottom, Height = 160, Controls = { description, saveDescription } };
			var objects = new Panel { Dock = DockStyle.Fill, Controls = { objectsTree, descriptionPanel } };
			var tabs = new TabControl { Dock = DockStyle.Fill };
			tabs.TabPages.Add(new TabPage(DocumenterSR.Options) { Controls = { options }, AutoScroll = true });
			tabs.TabPages.Add(new TabPage(DocumenterSR.Objects) { Controls = { objects } });

			var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
			// The splitter distance is applied on Load, after the control has been sized, rather
			// than during construction.
			Load += (sender, e) => split.SplitterDistance = 300;
			split.Panel1.Controls.Add(documentTree);
			split.Panel2.Controls.Add(tabs);
			var statusStrip = new StatusStrip { Items = { status, progressBar } };
			// WinForms docks the last-added controls first, so the tool strip and status strip
			// take their edges and the fill-docked split gets the space left over.
			Controls.Add(split);
			Controls.Add(tools);
			Controls.Add(statusStrip);

			documentTree.AfterCheck += (sender, e) => Check(e.Node);
			objectsTree.AfterCheck += (sender, e) => Check(e.Node);
			// Selecting a node loads the objects of its database; ShowObjects ignores every other
			// node.
			documentTree.AfterSelect += async (sender, e) => await ShowObjects(e.Node.Tag as TreeNodeViewModel);
			objectsTree.AfterSelect += (sender, e) => ShowDescription((e.Node.Tag as TreeNodeViewModel)?.DocModel);
			saveDescription.Click += (sender, e) => SaveDescription();
			// With no cover page yet, the cover fields are filled from a fresh GenerationModel.
			ShowOptions();
		}

		/// <summary>
		/// Reads the connection's server and shows the document tree.
		/// </summary>
		public async void ReadServers(IDataConnection connection)
		{
			// The typed options are pushed into the model first, because ShowOptions overwrites
			// the fields once the build succeeds.
			if (connection != null)
			{
				ApplyOptions();
				model.SetConnections(new[] { connection });
			}
			// On success the option fields and the document tree (cover page and servers nodes)
			// are reloaded and the objects tree is cleared. On failure or Stop, both trees stay as
			// they were.
			if (await Run(progress => model.BuildAsync(progress, errorHandler)))
			{
				ShowOptions();
				FillTree(documentTree, new[] { model.DocumentTree.CoverPage, model.DocumentTree.ServersPage });
				objectsTree.Nodes.Clear();
			}
		}

		private async Task Generate()
		{
			ApplyOptions();
			string error = null;
			// The lambda stores the text that GenerateAsync returns. Non-null text means
			// generation finished but reported a problem, which is shown as a message instead of
			// counting as a failure of Run.
			if (await Run(async progress => error = await model.GenerateAsync(progress, errorHandler)))
			{
				if (error != null)
				{
					ServiceManager.Messages.ShowError(this, new MessageException(error));
				}
				else
				{
					status.Text = DocumenterSR.Generated;
				}
			}
		}

		private async Task ShowObjects(TreeNodeViewModel node)
		{
			DocModel database = node?.DocModel;
			// Only an included node whose model has the Database object type shows objects; any
			// other node leaves the objects tree unchanged.
			if (database == null || database.ObjectType != "Database" || !database.Included)
			{
				return;
			}
			// A non-null WasBuilt property skips DescribeAsync, so describing runs once per
			// database. If describing fails or is stopped, the objects tree is not refilled.
			if (database.GetProperty("WasBuilt") != null || await Run(progress => model.DescribeAsync(progress, errorHandler)))
			{
				FillTree(objectsTree, model.BuildDatabaseTree(database).Nodes);
			}
		}

		private void ShowDescription(DocModel docModel)
		{
			// Description is read as object and cast, so a missing or non-string value shows an
			// empty box.
			description.Text = docModel?.GetMemberValue<object>("Description") as string ?? string.Empty;
			// Saving is allowed only for tables, views, materialized views and columns.
			saveDescription.Enabled = docModel != null && new[] { "Table", "View", "MaterializedView", "Column" }.Contains(docModel.ObjectType);
		}

		private void SaveDescription()
		{
			try
			{
				// Any exception from saving is shown as an error, and the status text is left
				// unchanged.
				model.SaveDescription((objectsTree.SelectedNode.Tag as TreeNodeViewModel).DocModel, description.Text);
				status.Text = DocumenterSR.DescriptionSaved;
			}
			catch (Exception e)
			{
				ServiceManager.Messages.ShowError(this, e);
			}
		}

		/// <summary>
		/// The tool bar's Save (the file name, else the dialog's) and Save As (null), and File › Save.
		/// </summary>
		internal void Save(string fileName)
		{
			if (fileName == null)
			{
				using (var dialog = new SaveFileDialog { Filter = document.FileFilter, FileName = document.Name })
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					fileName = dialog.FileName;
				}
			}
			// Options are applied only after the dialog, so cancelling it leaves the model
			// untouched.
			ApplyOptions();
			document.Save(fileName);
		}

		private void SaveAsCommandLine()
		{
			ApplyOptions();
			// The builder is resolved with parameters built from the options just applied, so the
			// command line matches the fields on screen.
			var builder = ServiceManager.GetContainer(document.Provider).Resolve<DocumenterCmdEditorBuilder>(model.GetCommandLineParameters());
			builder.ShowEditor(this);
		}

		/// <summary>
		/// Runs the work with the progress shown, Stop enabled and errors told; false when it fails
		/// or is stopped.
		/// </summary>
		private async Task<bool> Run(Func<IProgress, Task> work)
		{
			cancellation = new CancellationTokenSource();
			stop.Enabled = true;
			errorHandler.Reset();
			// The progress holds this run's token, which the work reads to notice Stop.
			var progress = new Progress(this, cancellation.Token);
			try
			{
				await work(progress);
				status.Text = string.Empty;
				return true;
			}
			catch (Exception e) when (e is OperationCanceledException || e.InnerException is OperationCanceledException)
			{
				status.Text = SR.UserAbort;
			}
			catch (Exception e)
			{
				status.Text = e.Message;
				// For an AggregateException its first inner exception is shown.
				ServiceManager.Messages.ShowError(this, e is AggregateException ? e.InnerException : e);
			}
			finally
			{
				// Marking the progress ended first makes any report still queued by BeginInvoke do
				// nothing, so it cannot overwrite the status text or reset bar set here.
				progress.Ended = true;
				stop.Enabled = false;
				progressBar.Value = 0;
			}
			return false;
		}

		private void FillTree(TreeView tree, System.Collections.Generic.IEnumerable<TreeNodeViewModel> nodes)
		{
			filling = true;
			tree.BeginUpdate();
			tree.Nodes.Clear();
			// Null entries are skipped, so a missing cover page or servers page just leaves that
			// node out.
			foreach (TreeNodeViewModel node in nodes.Where(n => n != null))
			{
				tree.Nodes.Add(CreateNode(node));
			}
			tree.ExpandAll();
			tree.EndUpdate();
			filling = false;
		}

		private static TreeNode CreateNode(TreeNodeViewModel node)
		{
			// A node with a DocModel takes its check mark from Included; a node without one uses
			// its own Checked value.
			var treeNode = new TreeNode(node.Text) { Tag = node, Checked = node.DocModel?.Included ?? node.Checked };
			foreach (TreeNodeViewModel child in node.Nodes)
			{
				treeNode.Nodes.Add(CreateNode(child));
			}
			return treeNode;
		}

		private void Check(TreeNode node)
		{
			if (!filling && node.Tag is TreeNodeViewModel item && item.DocModel != null)
			{
				// The view model node's Checked and the model's Included are updated together;
				// nodes without a DocModel keep the check mark in the tree only.
				item.DocModel.Included = item.Checked = node.Checked;
			}
		}

		private static void AddOption(TableLayoutPanel options, string caption, Control control)
		{
			options.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
			// Each option fills one row of the two-column table: the caption on the left, the
			// control stretched across the second column.
			control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			options.Controls.Add(control);
		}

		private void ShowOptions()
		{
			// Without a cover page, the cover fields show a new GenerationModel's default values.
			GenerationModel coverPage = model.CoverPage ?? new GenerationModel();
			title.Text = coverPage.Title;
			docDescription.Text = coverPage.Description;
			author.Text = coverPage.Author;
			copyright.Text = coverPage.Copyright;
			created.Text = coverPage.CreatedDateFormat;
			logo.Text = coverPage.TitleImage;
			breadcrumbs.Checked = coverPage.EnableBreadcrumbs;
			format.SelectedItem = model.Options.FileFormat;
			path.Text = model.Options.Path;
			output.Text = model.Options.Output;
			appendTimestamp.Checked = model.Options.AppendTimestamp;
		}

		private void ApplyOptions()
		{
			// Without a cover page, the cover fields are not stored anywhere, while the output
			// options always are.
			GenerationModel coverPage = model.CoverPage;
			if (coverPage != null)
			{
				coverPage.Title = title.Text;
				coverPage.Description = docDescription.Text;
				coverPage.Author = author.Text;
				coverPage.Copyright = copyright.Text;
				coverPage.CreatedDateFormat = created.Text;
				coverPage.TitleImage = logo.Text;
				coverPage.EnableBreadcrumbs = breadcrumbs.Checked;
			}
			model.Options.FileFormat = (FileFormat)format.SelectedItem;
			model.Options.Path = path.Text;
			model.Options.Output = output.Text;
			model.Options.AppendTimestamp = appendTimestamp.Checked;
		}

		/// <summary>
		/// The progress in the status bar, from any thread; what comes after the work has ended is
		/// not shown.
		/// </summary>
		private class Progress : IProgress
		{
			private readonly DocumenterControl control;
			/// <summary>
			/// Scales reported values onto the 0 to 100 bar; a maximum of zero or less keeps the
			/// bar at 0.
			/// </summary>
			private int maxValue;

			public Progress(DocumenterControl control, CancellationToken cancellationToken)
			{
				this.control = control;
				CancellationToken = cancellationToken;
			}

			public CancellationToken CancellationToken { get; set; }

			public int CurrentValue
			{
				get { return 0; }
				// Setting the current value moves the bar without changing the message.
				set { Show(null, value); }
			}

			public int MaxValue
			{
				get { return maxValue; }
				set { maxValue = value; }
			}

			public int StartValue { get; set; }

			public bool Ended { get; set; }

			public void StartProgress(string message) => Show(message, 0);

			/// <summary>
			/// A value of -1 means message only, because Show leaves the bar alone for negative
			/// values.
			/// </summary>
			public void SetMessage(string message) => Show(message, -1);

			public void SetMessage(Exception e) => Show(e.Message, -1);

			/// <summary>
			/// Reporting the maximum fills the bar to 100.
			/// </summary>
			public void FinishProgress() => Show(null, maxValue);

			private void Show(string message, int value)
			{
				// BeginInvoke posts to the UI thread without waiting, so the worker never blocks.
				// The Ended check runs when the post is processed, not when it is queued.
				control.BeginInvoke((Action)(() =>
				{
					if (Ended)
					{
						return;
					}
					if (message != null)
					{
						control.status.Text = message;
					}
					if (value >= 0)
					{
						// Integer arithmetic capped at 100. With maxValue 40, a value of 10 gives
						// 100 * 10 / 40 = 25, and a value of 50 gives 125, shown as 100.
						control.progressBar.Value = maxValue <= 0 ? 0 : Math.Min(100, 100 * value / maxValue);
					}
				}));
			}
		}
	}
}
