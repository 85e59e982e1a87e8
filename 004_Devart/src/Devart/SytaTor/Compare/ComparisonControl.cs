using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Devart.Shell;
using Devart.Shell.Compare;
using Devart.SytaTor.Compare.Report;
using Devart.SytaTor.Compare.UI;
using Devart.SytaTor.Compare.UI.Wizards.DatabaseSynchronization;
using Devart.Windows.Forms.XtraGrid.Views.Grid;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The result of a comparison document: a toolbar (Compare, Edit Comparison, Synchronize, Report,
	/// Save, Save As), the grid of the compared objects, each with its state (only in source, only in
	/// target, different, equal) and whether it is included in the synchronization, and below it the
	/// focused object's details (ShowDetails). The comparison runs with 025's WaitExecutor; its wizard
	/// (ShowComparisonWizard) and the synchronization wizard come from the provider's container.
	/// </summary>
	public abstract class ComparisonControl<T> : UserControl where T : IComparisonObject
	{
		protected const string IncludeColumn = "Include";
		protected const string StateColumn = "State";
		protected const string ObjectTypeColumn = "ObjectType";
		protected const string SourceOwnerColumn = "SourceOwner";
		protected const string SourceNameColumn = "SourceName";
		protected const string TargetOwnerColumn = "TargetOwner";
		protected const string TargetNameColumn = "TargetName";
		protected const string ObjectColumn = "Object";

		private readonly IContainer components = new Container();
		private readonly DataTable objects = new DataTable("Objects");
		private readonly ToolStripStatusLabel status = new ToolStripStatusLabel { Name = "status", Spring = true, TextAlign = ContentAlignment.MiddleLeft };
		private readonly SplitContainer split;
		private DatabaseSynchronization<T> synchronization;

		protected readonly GridControl mainGrid;
		protected readonly DGridView mainView;

		protected ComparisonControl(IIocContainer container)
		{
			Container = container;
			var tools = new ToolStrip { Name = "tools", GripStyle = ToolStripGripStyle.Hidden };
			tools.Items.Add(CompareSR.ComparisonControl_Compare, null, (sender, e) => Run(() => Compare()));
			tools.Items.Add(CompareSR.ComparisonControl_EditComparison, null, (sender, e) => Run(() => EditComparison()));
			tools.Items.Add(new ToolStripSeparator());
			tools.Items.Add(CompareSR.ComparisonControl_Synchronize, null, (sender, e) => Run(() => Synchronize()));
			tools.Items.Add(CompareSR.ComparisonControl_Report, null, (sender, e) => Run(() => Report()));
			tools.Items.Add(new ToolStripSeparator());
			tools.Items.Add(CompareSR.ComparisonControl_Save, null, (sender, e) => Run(() => Document?.Save(Document.FileName)));
			tools.Items.Add(CompareSR.ComparisonControl_SaveAs, null, (sender, e) => Run(() => Document?.Save(null)));

			objects.Columns.Add(IncludeColumn, typeof(bool)).Caption = CompareSR.ComparisonControl_IncludeColumn;
			objects.Columns.Add(StateColumn, typeof(string)).Caption = CompareSR.ComparisonControl_StateColumn;
			objects.Columns.Add(ObjectTypeColumn, typeof(string)).Caption = CompareSR.ComparisonControl_ObjectTypeColumn;
			objects.Columns.Add(SourceOwnerColumn, typeof(string)).Caption = CompareSR.ComparisonControl_SourceOwnerColumn;
			objects.Columns.Add(SourceNameColumn, typeof(string)).Caption = CompareSR.ComparisonControl_SourceNameColumn;
			objects.Columns.Add(TargetOwnerColumn, typeof(string)).Caption = CompareSR.ComparisonControl_TargetOwnerColumn;
			objects.Columns.Add(TargetNameColumn, typeof(string)).Caption = CompareSR.ComparisonControl_TargetNameColumn;
			objects.Columns.Add(ObjectColumn, typeof(object));

			mainView = new DGridView();
			mainGrid = new GridControl { Name = "mainGrid", Dock = DockStyle.Fill, MainView = mainView };
			mainView.OptionsView.ShowGroupPanel = false;
			mainView.FocusedRowChanged += (sender, e) => ShowDetails(FocusedObject);
			mainView.RowCellClick += OnRowCellClick;
			mainView.CustomColumnDisplayText += (sender, e) =>
			{
				if (e.Column?.FieldName == IncludeColumn)
				{
					e.DisplayText = Equals(e.Value, true) ? CompareSR.ComparisonControl_Included : CompareSR.ComparisonControl_Excluded;
				}
			};

			split = new SplitContainer { Name = "split", Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
			split.Panel1.Controls.Add(mainGrid);
			var statusBar = new StatusStrip { Name = "statusBar" };
			statusBar.Items.Add(status);
			Controls.Add(split);
			Controls.Add(tools);
			Controls.Add(statusBar);
		}

		public IIocContainer Container { get; }

		/// <summary>
		/// The document showing the control; null when the control stands on its own.
		/// </summary>
		public ComparisonDocument<T> Document { get; internal set; }

		/// <summary>
		/// The comparison shown: its sides, mapping and options, and its result once compared.
		/// </summary>
		public IStorageComparison Comparison { get; set; }

		/// <summary>
		/// The synchronization of the comparison's included objects, made when first asked for.
		/// </summary>
		public DatabaseSynchronization<T> Synchronization
		{
			get
			{
				if (synchronization == null || synchronization.Comparison != Comparison)
				{
					synchronization = CreateSynchronization();
				}
				return synchronization;
			}
		}

		/// <summary>
		/// The objects of the comparison's result shown in the grid, in its order.
		/// </summary>
		public DataTable Objects => objects;

		/// <summary>
		/// The components of the control (behaviours, …), disposed with it.
		/// </summary>
		protected IContainer Components => components;

		/// <summary>
		/// Where the focused object's details are shown.
		/// </summary>
		protected Control DetailsPanel => split.Panel2;

		protected T FocusedObject
		{
			get
			{
				DataRow row = mainView.FocusedRowHandle == GridControl.InvalidRowHandle ? null : mainView.GetDataRow(mainView.FocusedRowHandle);
				return row == null ? default(T) : (T)row[ObjectColumn];
			}
		}

		/// <summary>
		/// Whether the owner columns are shown.
		/// </summary>
		protected virtual bool OwnerColumnsVisible => true;

		/// <summary>
		/// A new comparison of the provider (CreateComparison), for a document opened from its file.
		/// </summary>
		internal IStorageComparison CreateNewComparison()
		{
			return CreateComparison();
		}

		/// <summary>
		/// Starts a new comparison: its wizard, then the comparison (a failed one is shown, and the
		/// document stays to be compared again); false when the user cancels the wizard.
		/// </summary>
		public bool NewComparison()
		{
			Comparison = CreateComparison();
			if (!ShowComparisonWizard(Comparison))
			{
				return false;
			}
			Compare();
			return true;
		}

		/// <summary>
		/// Shows the comparison's wizard again and compares with what the user chose; false when the
		/// user cancels.
		/// </summary>
		public bool EditComparison()
		{
			if (!ShowComparisonWizard(Comparison))
			{
				return false;
			}
			SetModified();
			return Compare();
		}

		/// <summary>
		/// Compares (a wait box shows while it takes long; its Cancel stops it) and shows the result;
		/// false when it is cancelled or fails.
		/// </summary>
		public bool Compare()
		{
			if (Comparison == null || !CanCompare())
			{
				return false;
			}
			Exception error = null;
			Point middle = IsHandleCreated ? PointToScreen(new Point(Width / 2, Height / 2)) : Point.Empty;
			bool finished = WaitExecutor.Run(CompareSR.ComparisonControl_ComparingTitle, CompareSR.ComparisonControl_ComparingMessage, middle, () =>
			{
				try
				{
					Comparison.Compare();
				}
				catch (Exception exception)
				{
					error = exception;
				}
			});
			if (!finished)
			{
				return false;
			}
			if (error != null)
			{
				if (!HandleException(this, error))
				{
					throw error;
				}
				return false;
			}
			FillResultsGrid();
			return true;
		}

		/// <summary>
		/// Opens the synchronization wizard on the included objects.
		/// </summary>
		public void Synchronize()
		{
			if (Comparison?.Result != null)
			{
				DoSynchronize(false);
			}
		}

		/// <summary>
		/// Writes a report of the result, of the type and to the file the user chooses: the
		/// comparison's name is suggested without its extension, so the dialog adds the chosen type's.
		/// </summary>
		public void Report()
		{
			if (Comparison?.Result == null)
			{
				return;
			}
			ComparisonReportOptionGroup options = CreateComaprisonReportOptions();
			ReportType[] types = Enum.GetValues(typeof(ReportType)).Cast<ReportType>().Where(t => (options.EnabledReports & t) != 0).ToArray();
			using (var dialog = new SaveFileDialog { Filter = string.Join("|", types.Select(GetReportFilter)), FileName = Path.GetFileNameWithoutExtension(Document?.Name) })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				options.ReportType = types[dialog.FilterIndex - 1];
				options.FileName = dialog.FileName;
			}
			IReportRenderer renderer = CreateRenderer(options);
			if (renderer == null)
			{
				throw new NotSupportedException(string.Format(CompareSR.ComparisonControl_ReportNotSupported, options.ReportType));
			}
			renderer.Render();
		}

		/// <summary>
		/// A new comparison of the provider, with its default options.
		/// </summary>
		protected abstract IStorageComparison CreateComparison();

		/// <summary>
		/// Shows the comparison's wizard on it; true when the user finished it.
		/// </summary>
		protected abstract bool ShowComparisonWizard(IStorageComparison comparison);

		protected abstract DatabaseSynchronizationWizard<T> CreateSynchronizationWizard();

		/// <summary>
		/// Shows the object's details (nothing is focused: default(T)).
		/// </summary>
		protected abstract void ShowDetails(T comparisonObject);

		protected virtual DatabaseSynchronization<T> CreateSynchronization()
		{
			return Container.Resolve<DatabaseSynchronization<T>>(Comparison, Container);
		}

		protected virtual bool CanCompare()
		{
			return Comparison.SourceProvider != null && Comparison.TargetProvider != null;
		}

		/// <summary>
		/// Lists the result's objects in the grid and shows the first one's details.
		/// </summary>
		protected virtual void FillResultsGrid()
		{
			mainGrid.DataSource = null;
			objects.Rows.Clear();
			foreach (T comparisonObject in Comparison.Result.ComparisonObjects.OfType<T>())
			{
				AddRow(comparisonObject);
			}
			mainGrid.DataSource = objects;
			foreach (GridColumn column in mainView.Columns)
			{
				column.Caption = objects.Columns[column.FieldName].Caption;
				column.Visible = column.FieldName != ObjectColumn
					&& (OwnerColumnsVisible || (column.FieldName != SourceOwnerColumn && column.FieldName != TargetOwnerColumn));
			}
			status.Text = string.Format(CompareSR.ComparisonControl_Status, objects.Rows.Count,
				Count(ComparisonState.OnlyInSource), Count(ComparisonState.OnlyInTarget), Count(ComparisonState.Different), Count(ComparisonState.Equal));
			ShowDetails(FocusedObject);
		}

		/// <summary>
		/// Adds the object's row to the grid: whether it is included, its state, type and names.
		/// </summary>
		protected virtual DataRow AddRow(T comparisonObject)
		{
			DataRow row = objects.NewRow();
			row[IncludeColumn] = GetIncluded(comparisonObject);
			row[StateColumn] = comparisonObject.State.GetText();
			row[ObjectTypeColumn] = comparisonObject.ObjectType;
			row[SourceNameColumn] = comparisonObject.State == ComparisonState.OnlyInTarget ? string.Empty : comparisonObject.Name;
			row[TargetNameColumn] = comparisonObject.State == ComparisonState.OnlyInSource ? string.Empty : comparisonObject.Name;
			row[ObjectColumn] = comparisonObject;
			objects.Rows.Add(row);
			return row;
		}

		/// <summary>
		/// Whether the object goes into the synchronization.
		/// </summary>
		protected virtual bool GetIncluded(T comparisonObject)
		{
			return comparisonObject.Include;
		}

		protected virtual void SetIncluded(T comparisonObject, bool value)
		{
			comparisonObject.Include = value;
		}

		/// <summary>
		/// Opens the synchronization wizard (execute: it runs the synchronization at once); the
		/// document takes the settings chosen, and compares again when the wizard asks so.
		/// </summary>
		protected virtual void DoSynchronize(bool execute)
		{
			DatabaseSynchronizationWizard<T> wizard = CreateSynchronizationWizard();
			try
			{
				wizard.ImmediateExecution = execute;
				wizard.SavedDocumentFilePath = Document?.FileName;
				wizard.SetDatabaseSynchronization(Synchronization);
				wizard.Execute();
				if (IsSyncDataChanged(wizard))
				{
					SetModified();
				}
				if (wizard.RefreshAfterSynchronization)
				{
					Compare();
				}
			}
			finally
			{
				wizard.Dispose();
			}
		}

		/// <summary>
		/// Whether the wizard changed the synchronization's settings, which the document keeps.
		/// </summary>
		protected virtual bool IsSyncDataChanged(DatabaseSynchronizationWizard<T> wizard)
		{
			return wizard.DialogResult == DialogResult.OK;
		}

		/// <summary>
		/// Shows the error; true when it is handled.
		/// </summary>
		protected virtual bool HandleException(object sender, Exception exception)
		{
			ServiceManager.HandleException(sender, exception);
			return true;
		}

		/// <summary>
		/// The report's options (every report type enabled).
		/// </summary>
		protected virtual ComparisonReportOptionGroup CreateComaprisonReportOptions()
		{
			return new ComparisonReportOptionGroup();
		}

		/// <summary>
		/// The renderer of the report the options ask for; null for a type the provider doesn't write.
		/// </summary>
		protected virtual IReportRenderer CreateRenderer(ComparisonReportOptionGroup options)
		{
			return null;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			split.SplitterDistance = Math.Max(split.Panel1MinSize, split.Height / 2);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components.Dispose();
				Comparison?.Dispose();
			}
			base.Dispose(disposing);
		}

		private void OnRowCellClick(int rowHandle, GridColumn column)
		{
			if (column.FieldName != IncludeColumn)
			{
				return;
			}
			DataRow row = mainView.GetDataRow(rowHandle);
			var comparisonObject = (T)row[ObjectColumn];
			SetIncluded(comparisonObject, !GetIncluded(comparisonObject));
			row[IncludeColumn] = GetIncluded(comparisonObject);
			SetModified();
		}

		private static string GetReportFilter(ReportType type)
		{
			string extension = type == ReportType.Html ? "html" : type == ReportType.Xls ? "xls" : type == ReportType.Csv ? "csv" : "xml";
			return string.Format(CompareSR.ComparisonControl_ReportFilter, type, extension);
		}

		private int Count(ComparisonState state)
		{
			return Comparison.Result.ComparisonObjects.OfType<T>().Count(o => o.State == state);
		}

		private void SetModified()
		{
			if (Document != null)
			{
				Document.Modified = true;
			}
		}

		private void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception exception)
			{
				if (!HandleException(this, exception))
				{
					throw;
				}
			}
		}
	}
}
