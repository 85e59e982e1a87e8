using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Devart.Shell;
using Devart.Shell.Controls;
using Devart.SytaTor.Utils;
using Devart.Windows.Forms.XtraBars;

namespace Devart.SytaTor.SessionManager
{
	/// <summary>
	/// The Session Manager tool window of a provider: the server's sessions (a short list of the
	/// allowed columns, or all of them) above the focused session's details, and the commands
	/// Refresh, Kill Session and Kill User on the tool bar and the sessions' popup menu. The
	/// provider's class reads the rows (DoUpdateSessions, DoUpdateAdditional) and runs the kills.
	/// Docked along the bottom: the provider's details (a cursor list 600 px wide beside its text) need the width.
	/// </summary>
	[ToolWindowLayout(DockingSide = DockingSide.Bottom)]
	public class SessionManager : ToolWindowControl
	{
		/// <summary>
		/// The session columns the short list shows.
		/// </summary>
		protected static readonly List<string> allowedSessionColumns = new List<string>();

		protected readonly DataSet dataSet = new DataSet();
		protected readonly GridControl dgSessions = new GridControl { Dock = DockStyle.Fill };
		protected readonly GridView dgSessionsView = new GridView();
		protected readonly Panel pnAreaAdditional = new Panel { Dock = DockStyle.Bottom, Height = 220, Padding = new Padding(4) };
		protected readonly TextBox edSqlText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
		protected readonly BarManager BarManager = new BarManager();
		protected readonly Bar ToolBar = new Bar { BarName = "Tools", DockStyle = BarDockStyle.Top };
		protected readonly PopupMenu popupMenu = new PopupMenu();
		protected readonly Timer timerNavigation = new Timer();
		protected readonly DBarButtonItem btRefresh = new DBarButtonItem();
		protected readonly DBarButtonItem miRefresh = new DBarButtonItem();
		protected readonly DBarButtonItem btKillSession = new DBarButtonItem();
		protected readonly DBarButtonItem miKillSession = new DBarButtonItem();
		protected readonly DBarButtonItem btKillUser = new DBarButtonItem();
		protected readonly DBarButtonItem miKillUser = new DBarButtonItem();
		protected readonly BarCheckItem btFullInformation = new BarCheckItem();

		/// <summary>
		/// The sessions' key column (the provider's session id).
		/// </summary>
		protected string idColumnName;

		protected bool fullSessions;

		/// <summary>
		/// Set while an action (a kill) runs.
		/// </summary>
		protected bool inAction;

		public SessionManager(Guid provider)
		{
			Provider = provider;
			dgSessionsView.GridControl = dgSessions;
			dgSessions.MainView = dgSessionsView;
			dgSessionsView.OptionsBehavior.Editable = false;
			dgSessionsView.FocusedRowChanged += (s, e) => RestartNavigation();
			dgSessions.MouseUp += (s, e) =>
			{
				if (e.Button == MouseButtons.Right)
				{
					popupMenu.ShowPopup(MousePosition);
				}
			};
			timerNavigation.Tick += (s, e) =>
			{
				timerNavigation.Stop();
				UpdateAdditionalInfo();
			};
			Controls.Add(dgSessions);
			Controls.Add(new Splitter { Dock = DockStyle.Bottom });
			Controls.Add(pnAreaAdditional);

			AddButton(btRefresh, miRefresh, CommonServicesSR.Refresh, () => UpdateManager());
			AddButton(btKillSession, miKillSession, CommonServicesSR.KillSession, ActionKillSession);
			AddButton(btKillUser, miKillUser, CommonServicesSR.KillUser, ActionKillUser);
			btFullInformation.Caption = btFullInformation.Hint = CommonServicesSR.FullInformation;
			btFullInformation.CheckedChanged += (s, e) =>
			{
				fullSessions = btFullInformation.Checked;
				UpdateManager();
			};
			BarManager.Items.Add(btFullInformation);
			ToolBar.LinksPersistInfo.Add(new LinkPersistInfo(btFullInformation, true));
			BarManager.Bars.Add(ToolBar);
			BarManager.Form = this;
			popupMenu.Manager = BarManager;
			Load += (s, e) =>
			{
				InitializeToolbar();
				UpdateButtons();
			};
		}

		public Guid Provider { get; }

		/// <summary>
		/// The connection whose server's sessions are shown.
		/// </summary>
		public IDataConnectionSupport ConnectionSupport { get; set; }

		/// <summary>
		/// Whether Full Information (every session column) is offered.
		/// </summary>
		public bool AllowFullSessionInformation
		{
			get => btFullInformation.Visibility == BarItemVisibility.Always;
			set => btFullInformation.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		public string HelpKeyword { get; set; }

		/// <summary>
		/// Reads the sessions again, then the focused session's details.
		/// </summary>
		public void UpdateManager()
		{
			try
			{
				OpenConnection();
				DoUpdateSessions();
				dgSessions.DataSource = dataSet.Tables["Sessions"];
				dgSessionsView.PopulateColumns();
				foreach (GridColumn column in dgSessionsView.Columns)
				{
					column.Visible = fullSessions || allowedSessionColumns.Contains(column.FieldName);
				}
				CustomizeColumns("Sessions");
				UpdateAdditionalInfo();
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(this, exception);
			}
			UpdateButtons();
		}

		protected virtual void InitializeToolbar()
		{
			btRefresh.ImageIndex = miRefresh.ImageIndex = ServiceManager.Images.GetImageIndex(1500);
			btKillSession.ImageIndex = miKillSession.ImageIndex = ServiceManager.Images.GetImageIndex(1502);
			btKillUser.ImageIndex = miKillUser.ImageIndex = ServiceManager.Images.GetImageIndex(1503);
		}

		protected virtual void UpdateButtons()
		{
			bool connected = ConnectionSupport != null && ConnectionSupport.IsOpen;
			bool focused = connected && !inAction && dgSessionsView.RowCount > 0 && dgSessionsView.FocusedRowHandle != GridControl.InvalidRowHandle;
			btRefresh.Enabled = miRefresh.Enabled = ConnectionSupport != null && !inAction;
			btKillSession.Enabled = miKillSession.Enabled = focused;
			btKillUser.Enabled = miKillUser.Enabled = focused;
		}

		protected virtual void DoUpdateSessions()
		{
			ClearTable("Sessions");
		}

		protected virtual void DoUpdateAdditional()
		{
		}

		protected virtual void AfterUpdateAdditional()
		{
		}

		protected virtual void DoClearAdditional()
		{
			SetSqlText(string.Empty);
		}

		protected virtual string GetColumnName(string fieldName)
		{
			return fieldName;
		}

		protected virtual void CustomizeColumns(string tableName)
		{
		}

		protected virtual void ActionKillSession()
		{
		}

		protected virtual void ActionKillUser()
		{
		}

		/// <summary>
		/// The exception to show for an error of the server's.
		/// </summary>
		protected virtual Exception ProcessError(Exception exception)
		{
			return exception;
		}

		protected void OpenConnection()
		{
			if (ConnectionSupport != null && !ConnectionSupport.IsOpen)
			{
				ConnectionSupport.Open();
			}
		}

		/// <summary>
		/// Reads the query's rows into the data set's table of that name, in place of its old one.
		/// </summary>
		protected void FillTable(string tableName, string sql)
		{
			ClearTable(tableName);
			DataTable table = new DataTable(tableName);
			try
			{
				QueryHelper.ExecuteReader(ConnectionSupport, sql, reader => table.Load(reader), null);
			}
			catch (Exception exception)
			{
				throw ProcessError(exception);
			}
			dataSet.Tables.Add(table);
		}

		protected void ClearTable(string tableName)
		{
			if (dataSet.Tables.Contains(tableName))
			{
				dataSet.Tables.Remove(tableName);
			}
		}

		protected void ExecuteNonQuery(string sql)
		{
			OpenConnection();
			try
			{
				QueryHelper.ExecuteNonQuery(ConnectionSupport, sql, null);
			}
			catch (Exception exception)
			{
				throw ProcessError(exception);
			}
		}

		/// <summary>
		/// The index of the table's first row whose column holds the value, or -1.
		/// </summary>
		protected int GetRowIndex(DataTable table, string columnName, object value)
		{
			for (int i = 0; i < table.Rows.Count; i++)
			{
				if (Equals(table.Rows[i][columnName], value))
				{
					return i;
				}
			}
			return -1;
		}

		protected void SetSqlText(string text)
		{
			edSqlText.Text = text;
		}

		private void AddButton(DBarButtonItem button, DBarButtonItem menuItem, string caption, Action action)
		{
			foreach (DBarButtonItem item in new[] { button, menuItem })
			{
				item.Caption = item.Hint = caption;
				item.Enabled = false;
				item.ItemClick += (s, e) => RunAction(action);
				BarManager.Items.Add(item);
			}
			ToolBar.LinksPersistInfo.Add(new LinkPersistInfo(button));
			popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(button));
		}

		private void RunAction(Action action)
		{
			try
			{
				action();
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(this, exception);
			}
			UpdateButtons();
		}

		private void RestartNavigation()
		{
			timerNavigation.Stop();
			timerNavigation.Start();
			UpdateButtons();
		}

		private void UpdateAdditionalInfo()
		{
			try
			{
				if (dgSessionsView.FocusedRowHandle == GridControl.InvalidRowHandle)
				{
					DoClearAdditional();
				}
				else
				{
					DoUpdateAdditional();
					AfterUpdateAdditional();
				}
			}
			catch (Exception exception)
			{
				ServiceManager.HandleException(this, exception);
			}
		}
	}
}
