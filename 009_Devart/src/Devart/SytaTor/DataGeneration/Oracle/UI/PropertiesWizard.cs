/*
 * Gives the properties wizard an Oracle connection page. On that page the user picks a destination
 * connection, and the schema names for that connection load on a background task into a checkable,
 * filterable grid that can hide system schemas. Ticks are kept across reloads, and Next is enabled
 * only while at least one schema is ticked. On leaving the page, the chosen connection and the
 * ticked schema names are written to the wizard's view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.Shell.Wizards;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using Devart.SytaTor;
using Devart.SytaTor.Controls;
using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Views;
using Devart.SytaTor.DataGeneration.Views.PropertiesWizard;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.UI.Interfaces;
using Devart.SytaTor.Utils;
using Devart.Windows.Forms;
using Devart.Windows.Forms.Data;
using Devart.Windows.Forms.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Control = System.Windows.Forms.Control;

namespace Devart.SytaTor.DataGeneration.Oracle.UI
{
	/// <summary>
	/// Implements <c>PropertiesWizard</c> for Oracle.
	/// </summary>
	internal class OraclePropertiesWizard : PropertiesWizard
	{
		public OraclePropertiesWizard(IIocContainer container) : base(container)
		{
		}

		protected override void RegisterConnectionPage()
		{
			RegisterPage(typeof(WizardPage<OracleConnectionPage, PropertiesWizardPresenter>), "Connection", DataGeneratorSR.DocWizardConnectionPageCaption, DataGeneratorSR.DocWizardConnectionPageDescription);
		}
	}

	internal class OracleConnectionPage : ScalableControl, IWizardPageView<PropertiesWizardPresenter>
	{
		#region Fields

		/// <summary>
		/// Set by OnBeforeGroupCheckToggle and cleared by OnGroupCheckToggled, so the per-row
		/// CheckChanged events raised during a group toggle do not recompute the button state for
		/// each row.
		/// </summary>
		private bool groupCheckToggling;

		/// <summary>
		/// Holds null until the first load and again after the connection changes. While it is
		/// null, CanContinue is false and GetExistingSchemaNames falls back to the view model.
		/// </summary>
		private SchemaViewModel[] schemas;

		/// <summary>
		/// Handle from WaitOverlayControl.Show, which is passed by ref to Close when the overlay is
		/// hidden.
		/// </summary>
		private WaitOverlayControlHandle waitOverlay;

		private readonly DestinationConnectionControl destinationControl;

		private readonly CustomGridControl gcSchemas;

		private readonly CheckColumnGridView gvSchemas;

		private readonly DCheckEdit chkHideSystemSchemas;

		private readonly DSimpleButton btRefresh;

		private readonly FilterEdit edFilter;

		private PropertiesWizardPresenter presenter;

		#endregion

		#region Ctor

		/// <summary>
		/// Builds the controls in code; the grid columns bind by field name to SchemaViewModel's
		/// Checked and SchemaName properties.
		/// </summary>
		public OracleConnectionPage()
		{
			Name = "ConnectionPage";
			Padding = Paddings.DefaultPadding;

			gvSchemas = new CheckColumnGridView
			{
				AlwaysShowHint = true,
				FocusRectStyle = DrawFocusRectStyle.RowFocus,
				Name = "gvSchemas",
			};
			gcSchemas = new CustomGridControl
			{
				MainView = gvSchemas,
				Name = "gcSchemas",
			};

			GridColumn colCheck = gvSchemas.Columns.AddField("Checked");
			colCheck.Caption = OracleDataGeneratorSR.ConnectionPage_colCheck_Caption;
			colCheck.VisibleIndex = 0;
			colCheck.Width = 24;
			colCheck.AppearanceHeader.TextOptions.Trimming = Trimming.Word;
			colCheck.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
			colCheck.OptionsColumn.AllowFocus = false;
			colCheck.OptionsColumn.AllowSize = false;
			colCheck.OptionsColumn.FixedWidth = true;

			GridColumn colName = gvSchemas.Columns.AddField("SchemaName");
			colName.Caption = OracleDataGeneratorSR.ConnectionPage_colSchemaName_Caption;
			colName.VisibleIndex = 1;
			colName.OptionsColumn.AllowEdit = false;

			gvSchemas.OptionsCustomization.AllowColumnMoving = false;
			gvSchemas.OptionsMenu.EnableColumnMenu = false;
			gvSchemas.OptionsSelection.EnableAppearanceFocusedCell = false;
			gvSchemas.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			gvSchemas.OptionsView.ShowGroupPanel = false;
			gvSchemas.OptionsView.ShowIndicator = false;

			gvSchemas.CheckChanged += OnCheckChanged;
			gvSchemas.BeforeGroupCheckToggle += OnBeforeGroupCheckToggle;
			gvSchemas.GroupCheckToggled += OnGroupCheckToggled;
			gvSchemas.CustomRowFilter += OnCustomRowFilter;

			// Columns[0] is colCheck only because it was added first, so the order of the AddField
			// calls matters here.
			gvSchemas.AddCheckColumn(gvSchemas.Columns[0]);

			// Starts checked but disabled; LoadSchemas enables it, together with Refresh, once a
			// load returns at least one schema.
			chkHideSystemSchemas = new DCheckEdit
			{
				Checked = true,
				Enabled = false,
				Name = "chkHideSystemSchemas",
				Text = OracleDataGeneratorSR.ConnectionPage_chkHideSystemSchemas_Text,
			};
			chkHideSystemSchemas.CheckedChanged += OnHideSystemSchemasCheckedChanged;

			edFilter = new FilterEdit
			{
				Name = "edFilter",
				ShowCount = true
			};
			edFilter.ApplyFilter += OnApplyFilter;

			btRefresh = new DSimpleButton
			{
				Enabled = false,
				Name = "btRefresh",
				Text = OracleDataGeneratorSR.ConnectionPage_btRefresh_Text,
			};
			btRefresh.Click += OnRefreshClick;

			// The destination presenter is resolved by name from the Oracle provider's container.
			destinationControl = new DestinationConnectionControl
			{
				Anchor = AnchorStyles.Left | AnchorStyles.Right,
				DestinationPresenter = Container()
					.Resolve<IDatabaseDestinationPresenter>("DataGenerationDatabaseDestinationPresenter"),
				Margin = Paddings.DefaultMargin,
				Name = "destinationControl",
				AutoSize = true
			};
			destinationControl.BindablePropertyChanged += OnDestinationPropertyChanged;

			var lbSchemas = new DSeparator(OracleDataGeneratorSR.ConnectionPage_lbSchemas_Text, HorzAlignment.Default)
			{
				Name = "lbSchemas"
			};

			DTableLayoutPanel tlpMain = new DTableLayoutPanel
			{
				Name = "tlpMain",
			};

			// Column 0 stretches over the remaining width, and row 3, which holds the grid, takes
			// the remaining height.
			tlpMain.InitColumnStyles(2, (0, new ColumnStyle(SizeType.Percent, 100F)));
			tlpMain.InitRowStyles(5, (3, new RowStyle(SizeType.Percent, 100F)));

			tlpMain.SuspendLayout();

			tlpMain.Controls.Add(destinationControl, 0, 0);
			tlpMain.Controls.Add(lbSchemas.Indent(AnchorStyles.Top), 0, 1);
			tlpMain.Controls.Add(edFilter.Indent(AnchorStyles.Left), 0, 2);
			tlpMain.Controls.Add(gcSchemas.Indent(AnchorStyles.Left), 0, 3);
			tlpMain.Controls.Add(chkHideSystemSchemas.Indent(AnchorStyles.Left), 0, 4);
			// Refresh is the only control in column 1; it sits beside the checkbox, while the
			// other rows span both columns.
			tlpMain.Controls.Add(btRefresh, 1, 4);
			tlpMain.SetColumnSpan(destinationControl, 2);
			tlpMain.SetColumnSpan(edFilter, 2);
			tlpMain.SetColumnSpan(lbSchemas, 2);
			tlpMain.SetColumnSpan(gcSchemas, 2);

			tlpMain.ResumeLayout();

			Controls.Add(tlpMain);
		}
		#endregion

		#region Properties

		public PropertiesWizardPresenter Presenter
		{
			get { return presenter; }
			set { presenter = value; }
		}

		public string HelpKeyword => DbHelpKeywords.DataGenerationPropertiesConnectionPage;

		public bool CanContinue => schemas != null && schemas.Any(s => s.Checked);

		#endregion

		#region Methods

		private IIocContainer Container() => ServiceManager.GetContainer(Constants.OracleProviderId);

		/// <summary>
		/// Seeds the destination control from the view model only when the control has no
		/// connection yet, so a connection the user already chose is not overwritten.
		/// </summary>
		public void OnEnter()
		{
			var dataConnection = destinationControl.GetProperty(DestinationProperty.DataConnection);
			var wizardViewModel = Presenter.Wizard.ViewModel;

			if (dataConnection == null)
			{
				if (wizardViewModel?.DataConnection?.ConnectionSupport != null)
				{
					destinationControl.SetProperty(DestinationProperty.DataConnection, wizardViewModel.DataConnection.ConnectionSupport);
					wizardViewModel.ResetModified();
				}
			}
		}

		/// <summary>
		/// An empty connection is written back as null. When no schemas were loaded, DatabaseName
		/// is left untouched; otherwise it receives the ticked names in grid order.
		/// </summary>
		public void OnLeave()
		{
			var wizardViewModel = Presenter.Wizard.ViewModel;

			wizardViewModel.DataConnection = ((IDataConnectionSupport)destinationControl.GetProperty(DestinationProperty.DataConnection))?.DataConnection;

			if (schemas != null)
			{
				var databaseNames = new List<string>();

				for (int i = 0; i < schemas.Length; i++)
				{
					SchemaViewModel schemaViewModel = schemas[i];

					if (schemaViewModel.Checked)
						databaseNames.Add(schemaViewModel.SchemaName);
				}

				wizardViewModel.DatabaseName = databaseNames.ToArray();
			}
		}

		public void OnReady()
		{
		}

		/// <summary>
		/// Loads schema names from the current connection and rebuilds the grid. Any failure in the
		/// fetch gives an empty list, which empties the grid, disables the checkbox and Refresh,
		/// and turns Next off.
		/// </summary>
		private async void LoadSchemas()
		{
			IList<string> databaseNames;

			ShowWaitOverlay();
			try
			{
				databaseNames = (await GetDatabaseNamesAsync()).ToList();
			}
			catch (Exception)
			{
				databaseNames = new List<string>(0);
			}
			finally
			{
				HideWaitOverlay();
			}

			// The await may finish after the page has been closed, so the grid is left alone in
			// that case.
			if (Disposing || IsDisposed)
				return;

			gcSchemas.BeginUpdate();
			gvSchemas.BeginDataUpdate();
			var focusRow = -1;
			// Must run before schemas is replaced below, because it reads the current ticks. For
			// example, with A ticked and B not, a refresh returning A, B, C re-ticks only A.
			var existingSchemaNames = GetExistingSchemaNames();
			try
			{
				gcSchemas.DataSource = null;
				schemas = new SchemaViewModel[databaseNames.Count];
				for (var i = 0; i < databaseNames.Count; i++)
				{
					schemas[i] = new SchemaViewModel(databaseNames[i]);
					// The first ticked schema gets focus. Ticking a system schema clears the hide
					// option so that the ticked row stays visible.
					if (existingSchemaNames.Contains(databaseNames[i]))
					{
						if (focusRow == -1)
							focusRow = i;
						schemas[i].Checked = true;
						if (schemas[i].IsSystem)
							chkHideSystemSchemas.Checked = false;
					}
				}

				gcSchemas.DataSource = schemas;
				chkHideSystemSchemas.Enabled = btRefresh.Enabled = schemas.Length != 0;
			}
			finally
			{
				gvSchemas.EndDataUpdate();
				gcSchemas.EndUpdate();
				// The data-source index is mapped to a grid row handle, because sorting or
				// filtering can reorder rows.
				if (focusRow != -1)
					gvSchemas.FocusedRowHandle = gvSchemas.GetRowHandle(focusRow);

				// With nothing ticked the button state turns Next off.
				UpdateButtonsState();
				edFilter.UpdateFilter();
			}
		}

		/// <summary>
		/// Picks the names to pre-tick in this order: the current ticks if schemas are loaded;
		/// otherwise the view model's DatabaseName; otherwise the connection's own database unless
		/// it is a system schema; otherwise none.
		/// </summary>
		private string[] GetExistingSchemaNames()
		{
			if (schemas == null)
			{
				if (Presenter.Wizard.ViewModel.DatabaseName == null)
				{
					// Destination was changed, database name was reset. Provide connected database as an existing one.
					if (Presenter.Wizard.ViewModel.DataConnection == null)
						return new string[0];
					var databaseName = Presenter.Wizard.ViewModel.DataConnection.ConnectionSupport.Database;

					if (!Constants.ExcludeSchemaList.Contains(databaseName, StringComparer.Ordinal))
						return new[] { databaseName };

					return new string[0];
				}
				else
				{
					return (string[])Presenter.Wizard.ViewModel.DatabaseName;
				}
			}

			var list = new List<string>();
			foreach (SchemaViewModel item in schemas)
			{
				if (item.Checked)
					list.Add(item.SchemaName);
			}
			return list.ToArray();
		}

		private void ShowWaitOverlay()
		{
			waitOverlay = WaitOverlayControl.Show(this, 300);
		}

		private void HideWaitOverlay()
		{
			WaitOverlayControl.Close(ref waitOverlay);
		}

		/// <summary>
		/// Runs GetDatabaseNames as a task so LoadSchemas can await it; an exception inside it
		/// surfaces at that await and is caught there.
		/// </summary>
		private System.Threading.Tasks.Task<IEnumerable<string>> GetDatabaseNamesAsync()
		{
			return System.Threading.Tasks.Task.Factory.StartNew(GetDatabaseNames);
		}

		/// <summary>
		/// Back and Next get the same state, which is taken from CanContinue.
		/// </summary>
		private void UpdateButtonsState()
		{
			Presenter.Wizard.SetButtonsState(WizardButtons.Back | WizardButtons.Next, CanContinue);
		}

		/// <summary>
		/// A new connection drops the loaded schemas so old ticks are not carried over; the new
		/// connection is stored first because GetExistingSchemaNames and GetDatabaseNames read it
		/// from the view model.
		/// </summary>
		private void OnDestinationPropertyChanged(object sender, PropertyChangedEventArgs<DestinationProperty> e)
		{
			if (e.PropertyId == DestinationProperty.DataConnection)
			{
				Presenter.Wizard.ViewModel.DataConnection = ((IDataConnectionSupport)destinationControl.GetProperty(DestinationProperty.DataConnection))?.DataConnection;
				schemas = null;
				LoadSchemas();
			}
		}

		#endregion

		#region Event Handlers

		private void OnApplyFilter(object sender, ApplyFilterEventArgs e)
		{
			FilterControlUtils.ApplyGridFilter(gvSchemas, e);
		}

		/// <summary>
		/// Only narrows rows the grid already shows: system schemas are hidden while the checkbox
		/// is checked. Handled tells the grid to use this result.
		/// </summary>
		private void OnCustomRowFilter(object sender, RowFilterEventArgs e)
		{
			SchemaViewModel row = ((IList<SchemaViewModel>)gvSchemas.DataSource)[e.ListSourceRow];
			if (e.Visible)
			{
				e.Visible = !chkHideSystemSchemas.Checked || !row.IsSystem;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Per-row changes made during a group toggle are ignored here and settled once in
		/// OnGroupCheckToggled.
		/// </summary>
		private void OnCheckChanged(object sender, CheckChangedEventArgs e)
		{
			if (!groupCheckToggling)
				UpdateButtonsState();
		}

		/// <summary>
		/// A group toggle ticks or clears every row, so Next simply follows e.Checked.
		/// </summary>
		private void OnGroupCheckToggled(object sender, GroupCheckToggledEventArgs e)
		{
			groupCheckToggling = false;
			Presenter.Wizard.SetButtonsState(WizardButtons.Back | WizardButtons.Next, e.Checked);
		}

		private void OnBeforeGroupCheckToggle(object sender, GroupCheckToggledEventArgs e)
		{
			groupCheckToggling = true;
		}

		/// <summary>
		/// RefreshData re-runs OnCustomRowFilter, and UpdateFilter refreshes the filter box's
		/// count.
		/// </summary>
		private void OnHideSystemSchemasCheckedChanged(object sender, EventArgs e)
		{
			gvSchemas.RefreshData();
			edFilter.UpdateFilter();
		}

		private void OnRefreshClick(object sender, EventArgs e)
		{
			LoadSchemas();
		}

		/// <summary>
		/// Runs off the UI thread. The name cache is reset before reading so that Refresh shows the
		/// live list. A null DataConnection throws here, and LoadSchemas turns that into an empty
		/// list.
		/// </summary>
		private IEnumerable<string> GetDatabaseNames()
		{
			var dataConnection = Presenter.Wizard.ViewModel.DataConnection.ConnectionSupport;
			dataConnection.Open();
			var cache = Container().Resolve<IDbObjectCache>();
			cache.ResetDatabaseNamesCache(dataConnection);
			return cache.GetDatabaseNames(dataConnection);
		}

		#endregion

		#region Inner types

		/// <summary>
		/// IsSystem is fixed at construction by an ordinal, case-sensitive match against
		/// ExcludeSchemaList, so a name differing only in case is not treated as system.
		/// </summary>
		private class SchemaViewModel
		{
			public SchemaViewModel(string schemaName)
			{
				SchemaName = schemaName;
				IsSystem = Constants.ExcludeSchemaList.Contains(SchemaName, StringComparer.Ordinal);
			}

			public bool Checked { get; set; }

			public string SchemaName { get; private set; }

			public bool IsSystem { get; private set; }
		}

		#endregion
	}

}
