/*
 * A dialog that collects a connection, one of its schemas, a file path and a compress flag, then
 * hands them to a view model that writes the export. Choosing a connection refills the schema list
 * from the object cache. OK copies the four inputs into the view model, calls Export, and closes
 * the form only when Export reports success.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.Controls;
using Devart.SytaTor.UI.Presenters;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// Writes a snapshot of a database's schema: the connection (of the container's provider), the
	/// schema, the file and whether it is compressed; OK writes it (DataSourceExportViewModel).
	/// </summary>
	public class DataSourceExportForm : Form, IDataSourceExportForm
	{
		private readonly IIocContainer container;
		private readonly DataSourceExportViewModel viewModel;
		private readonly DestinationConnectionControl connectionControl = new DestinationConnectionControl { Name = "connectionControl", Dock = DockStyle.Fill, Height = 28 };
		private readonly ComboBox cbSchema = new ComboBox { Name = "cbSchema", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox tbFile = new TextBox { Name = "tbFile", Dock = DockStyle.Fill };
		private readonly Button btBrowse = new Button { Name = "btBrowse", AutoSize = true };
		private readonly CheckBox chkCompress = new CheckBox { Name = "chkCompress", AutoSize = true };
		private readonly Button btOk = new Button { Name = "btOk", AutoSize = true };
		private readonly Button btCancel = new Button { Name = "btCancel", AutoSize = true, DialogResult = DialogResult.Cancel };

		public DataSourceExportForm(IIocContainer container)
		{
			this.container = container;
			// The view model must exist before InitializeComponent runs, because that method reads
			// its Caption for the window title.
			viewModel = container.Resolve<DataSourceExportViewModel>(new DataSourceExportModel(), this);
			InitializeComponent();
			connectionControl.DestinationPresenter = new DatabaseDestinationPresenter(container);
			// Any bindable change on the connection control refills the schema list, so the list
			// follows the chosen connection.
			connectionControl.BindablePropertyChanged += (s, e) => OnConnectionChanged();
		}

		private void InitializeComponent()
		{
			Text = viewModel.Caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(480, 170);
			var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 5, Padding = new Padding(8) };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.Controls.Add(connectionControl, 0, 0);
			layout.SetColumnSpan(connectionControl, 3);
			layout.Controls.Add(new Label { Text = CompareSR.DataSourceExportForm_Schema, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
			layout.Controls.Add(cbSchema, 1, 1);
			layout.Controls.Add(new Label { Text = CompareSR.DataSourceExportForm_File, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 2);
			layout.Controls.Add(tbFile, 1, 2);
			layout.Controls.Add(btBrowse, 2, 2);
			chkCompress.Text = CompareSR.DataSourceExportForm_Compress;
			layout.Controls.Add(chkCompress, 1, 3);
			var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
			btOk.Text = CompareSR.DataSourceExportForm_Ok;
			btCancel.Text = CompareSR.DataSourceExportForm_Cancel;
			buttons.Controls.Add(btCancel);
			buttons.Controls.Add(btOk);
			layout.Controls.Add(buttons, 0, 4);
			layout.SetColumnSpan(buttons, 3);
			Controls.Add(layout);
			AcceptButton = btOk;
			CancelButton = btCancel;
			btBrowse.Text = CompareSR.BrowseButton;
			btBrowse.Click += (s, e) => Browse();
			btOk.Click += (s, e) => Ok();
		}

		/// <summary>
		/// Lists the schemas of the connection chosen, its own first chosen.
		/// </summary>
		private void OnConnectionChanged()
		{
			// The list is cleared first, so a missing connection or a failed read leaves it empty
			// rather than showing another connection's schemas.
			cbSchema.Items.Clear();
			var connection = (IDataConnectionSupport)connectionControl.GetProperty(DestinationProperty.ConnectionSupport);
			if (connection == null)
			{
				return;
			}
			try
			{
				if (!connection.IsOpen)
				{
					connection.Open();
				}
				// Names are sorted ordinally, so case counts and uppercase sorts first: HR, SYS,
				// app.
				cbSchema.Items.AddRange(container.Resolve<IDbObjectCache>().GetDatabaseNames(connection).OrderBy(n => n, StringComparer.Ordinal).Cast<object>().ToArray());
				// Preselects the connection's own schema, ignoring case. With no match,
				// FirstOrDefault gives null and nothing is selected.
				cbSchema.SelectedItem = cbSchema.Items.Cast<string>().FirstOrDefault(n => string.Equals(n, connection.Database, StringComparison.OrdinalIgnoreCase));
			}
			catch (Exception e)
			{
				// Errors from opening the connection or reading names are shown to the user
				// instead of escaping the event handler.
				ServiceManager.Messages.ShowError(this, e);
			}
		}

		private void Browse()
		{
			// The dialog starts from the typed path, and cancel leaves the text box unchanged.
			using (var dialog = new SaveFileDialog { Filter = CompareSR.DataSourceExportForm_Filter, FileName = tbFile.Text })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					tbFile.Text = dialog.FileName;
				}
			}
		}

		private void Ok()
		{
			viewModel.Connection = (IDataConnectionSupport)connectionControl.GetProperty(DestinationProperty.ConnectionSupport);
			viewModel.Database = cbSchema.SelectedItem as string;
			viewModel.DestinationPath = tbFile.Text;
			viewModel.CompressSnapshot = chkCompress.Checked;
			try
			{
				// Setting DialogResult closes the modal form only when Export returns true; a
				// false result or an exception keeps it open with the inputs intact. btOk carries
				// no DialogResult of its own, so Enter runs this check instead of closing at once.
				if (viewModel.Export())
				{
					DialogResult = DialogResult.OK;
				}
			}
			catch (Exception e)
			{
				ServiceManager.Messages.ShowError(this, e);
			}
		}
	}
}
