/*
 * Sends and receives Oracle alerts or pipe messages from a tool window and appends each event or
 * error to a read-only log box. The Event Type combo picks the mode, and the name editor is
 * mirrored into separate alert and pipe names. A send or pipe receive locks a connection from
 * ConnectionSupport only for that call and unlocks it in a finally block. Alert listening instead
 * keeps the long-lived alerter's locked connection while a 3-second timer keeps draining pending
 * alerts through WaitAlerts. The isListening flag drives UpdateControls. Names and message history
 * are read from the current-user registry in the constructor and written back on Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Devart.Common;
using Devart.Shell;
using Devart.SytaTor;
using Devart.SytaTor.Oracle;
using Devart.SytaTor.Controls;

using DevExpress.XtraEditors;
using Devart.Windows.Forms;
using Devart.Data.Oracle;
using OracleAlerter = Devart.SytaTor.Oracle.OracleAlerter;

namespace Devart.SytaTor.SchemaTools.Oracle
{
	[ToolWindow(Id = "EBD84CA5-9008-41f3-BF8C-4E8A8DCF48F7", Name = "EventMonitor", ImageId = 20003, Resource = typeof(OracleSR), Feature = "EventMonitor")]
	internal class EventsMonitorControl : ConnectableToolWindowControl
	{
		/// <summary>
		/// Ticks every 3000 ms only while alert listening is on; each tick calls WaitAlerts(false)
		/// to drain whatever alerts are pending.
		/// </summary>
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Kept in a field so the same delegate instance can be detached from the old
		/// ConnectionSupport when a new one is assigned.
		/// </summary>
		private System.EventHandler stateChangedHandler;
		/// <summary>
		/// True while alert polling runs, and also briefly during a pipe send or receive so
		/// UpdateControls disables the type and name editors.
		/// </summary>
		private bool isListening;
		/// <summary>
		/// Guards WaitAlerts against reentry, so a timer tick or a send that arrives during a wait
		/// returns at once.
		/// </summary>
		private bool isWaiting;
		/// <summary>
		/// One remembered name per mode, so switching modes restores the name last used for that
		/// mode.
		/// </summary>
		private string alertName = string.Empty;
		private string pipeName = string.Empty;
		/// <summary>
		/// Long-lived alerter used for listening; its Connection holds a locked connection between
		/// ticks that must be unlocked when listening stops or the connection support changes.
		/// </summary>
		private OracleAlerter alerter;
		/// <summary>
		/// Shared by pipe send and receive; its Connection is set only for the length of each call.
		/// </summary>
		private OraclePipe pipe;
		private EventMonitorType eventType;
		private Devart.Windows.Forms.XtraBars.DBar barAuxiliary;
		private Devart.Windows.Forms.XtraBars.DBarStaticItem lbEventType;
		private Devart.Windows.Forms.XtraBars.DBarEditItem cbEventType;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbEventTypeRepository;
		private Devart.Windows.Forms.XtraBars.DBarStaticItem lbName;
		private Devart.Windows.Forms.XtraBars.DBarEditItem cbEventNames;
		private DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit cbEventNamesRepository;
		private Devart.Windows.Forms.XtraBars.DBarButtonItem btStartGetAlerts;
		private Devart.Windows.Forms.XtraBars.DBarButtonItem btGetMessage;
		private Devart.Windows.Forms.XtraBars.DBarStaticItem lbSendText;
		private Devart.Windows.Forms.XtraBars.DBarEditItem cbSendText;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbSendTextRepository;
		private Devart.Windows.Forms.XtraBars.DBarButtonItem btSendMessage;
		private Devart.Windows.Forms.XtraBars.DBarButtonItem btClear;
		private System.Windows.Forms.RichTextBox edEvents;
		private System.ComponentModel.Container components;
		/// <summary>
		/// These lists serve only to read and write the registry; the combo repositories hold the
		/// live history.
		/// </summary>
		private Devart.Shell.Common.MruList recentEventNames = new Devart.Shell.Common.MruList();
		private Devart.Shell.Common.MruList recentEventMessages = new Devart.Shell.Common.MruList();
		#region Properties
		/// <summary>
		/// UpdateControls runs only when the mode actually changes.
		/// </summary>
		private EventMonitorType EventType
		{
			get { return eventType; }
			set
			{
				if (eventType == value)
					return;
				eventType = value;
				UpdateControls();
			}
		}

		/// <summary>
		/// Turning listening off also stops the timer; UpdateControls runs even when the value is
		/// unchanged, so button states are always resynced.
		/// </summary>
		private bool IsListening
		{
			get { return isListening; }
			set
			{
				if (isListening != value)
				{
					isListening = value;
					if (!isListening)
						timer.Stop();
				}

				UpdateControls();
			}
		}

		/// <summary>
		/// The editor is updated only in alerts mode, so loading settings does not overwrite the
		/// pipe name currently shown.
		/// </summary>
		private string AlertName
		{
			set
			{
				if (alertName.Equals(value))
					return;

				alertName = value;
				if (EventType == EventMonitorType.Alerts)
					cbEventNames.EditValue = alertName;
			}
			get { return alertName;}
		}

		private string PipeName
		{
			set
			{
				if (pipeName.Equals(value))
					return;

				pipeName = value;
				if (EventType == EventMonitorType.Pipes)
					cbEventNames.EditValue = pipeName;
			}
			get { return pipeName;}
		}
		#endregion

		protected override void InitializeToolbar()
		{
			base.InitializeToolbar();
			btSendMessage.ImageIndex = ServiceManager.Images.GetImageIndex(53);
			btGetMessage.ImageIndex = ServiceManager.Images.GetImageIndex(43);
			btClear.ImageIndex = ServiceManager.Images.GetImageIndex(51);
			btStartGetAlerts.ImageIndex = ServiceManager.Images.GetImageIndex(700);
		}

		/// <summary>
		/// The alerter's locked connection belongs to the old ConnectionSupport, so it is unlocked
		/// there and the handler detached before switching, then both are moved to the new support.
		/// </summary>
		protected override void SetConnectionSupport(IDataConnectionSupport value, bool isUserConnection)
		{
			if (ConnectionSupport != null)
			{
				ConnectionSupport.StateChanged -= stateChangedHandler;
				if (alerter.Connection != null)
				{
					ConnectionSupport.UnlockConnection(alerter.Connection);
					alerter.Connection = null;
				}
			}
			base.SetConnectionSupport(value, isUserConnection);
			alerter.ConnectionSupport = ConnectionSupport;
			if (ConnectionSupport != null)
				ConnectionSupport.StateChanged += stateChangedHandler;

			UpdateControls();
		}

		/// <summary>
		/// Polling is stopped first so the alerter's locked connection is released before the base
		/// reload runs.
		/// </summary>
		protected override void Reload()
		{
			if (isListening)
				StopListening();
			edEvents.Text = string.Empty;
			base.Reload();
		}

		public EventsMonitorControl()
			: base(Constants.OracleProviderId)
		{
			// Controls must exist before Localize sets their captions and before LoadSettings
			// fills the combo repositories.
			InitializeComponent();

			// Localize
            Localize();

			stateChangedHandler = new System.EventHandler(ConnectionSupport_StateChanged);

			edEvents.ReadOnly = true;
			HelpKeyword = HelpKeywords.EventMonitor;

			recentEventNames.MaxCount = 10;
			recentEventNames.ItemName = "EventName";
			recentEventMessages.MaxCount = 10;
			recentEventMessages.ItemName = "EventMessage";

			// Like the alerter set up in InitializeComponent, the pipe gets zero timeouts; all its
			// calls run from UI event handlers.
			pipe = new OraclePipe();
			pipe.ReceiveTimeout = 0;
			pipe.SendTimeout = 0;
			
			LoadSettings();
			// Lets alert polling stop when this tool window is hidden.
			ServiceManager.Windows.WindowDeactivated += new WindowEventHandler(Windows_WindowDeactivated);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Settings are saved here while the combo repositories still hold the current
				// history.
				alerter.Dispose();
				pipe.Dispose();
				SaveSettings();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region bariables
		
		/// <summary>
		/// An empty value is shown as the glossary placeholder so empty messages stay visible in
		/// the log; other values pass through unchanged.
		/// </summary>
		private string FormatValue(string Value)
		{
			if (Value == string.Empty)
				return GlossaryRes.Empty;
			
			return Value;
		}
		#endregion
		
		/// <summary>
		/// A missing key leaves the defaults in place, and errors go to HandleException instead of
		/// escaping the constructor.
		/// </summary>
		private void LoadSettings()
		{
			try
			{
				string RegRoot = ServiceManager.Shell.GetRegistryRoot();
				// The same path is built in SaveSettings, so the two must stay in step.
				string keyName = RegRoot + @"Tool Windows\" + "Event Monitor\\";

				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName);
				if (key != null)
				{
					try
					{
						AlertName = (string)key.GetValue("AlertName", string.Empty);
						PipeName = (string)key.GetValue("PipeName", string.Empty);

						recentEventNames.LoadFromRegistry(key, @"Recent Event Names");
						foreach (string Name in recentEventNames.ItemList)
							cbEventNamesRepository.Items.Add(Name);
						
						recentEventMessages.LoadFromRegistry(key, @"Recent Event Messages");
						foreach (string Name in recentEventMessages.ItemList)
							cbSendTextRepository.Items.Add(Name);
					}
					finally
					{
						key.Close();
					}
				}
			}
			catch (Exception E)
			{
				ServiceManager.HandleException(this, E);
			}
		}

		/// <summary>
		/// CreateSubKey creates the key on first save; each MRU list is cleared and refilled from
		/// its combo items, so the combo contents are what gets stored.
		/// </summary>
		private void SaveSettings()
		{
			try
			{
				string RegRoot = ServiceManager.Shell.GetRegistryRoot();
				string keyName = RegRoot + @"Tool Windows\" + "Event Monitor\\";

				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName);
				if (key != null)
				{
					try
					{
						key.SetValue("AlertName", AlertName);
						key.SetValue("PipeName", PipeName);

						
						recentEventNames.ItemList.Clear();
						foreach (string Name in cbEventNamesRepository.Items)
							recentEventNames.AddItem(Name);
						recentEventNames.SaveToRegistry(key, @"Recent Event Names");
						
						recentEventMessages.ItemList.Clear();
						foreach (string Name in cbSendTextRepository.Items)
							recentEventMessages.AddItem(Name);
						recentEventMessages.SaveToRegistry(key, "Recent Event Messages");
					}
					finally
					{
						key.Close();
					}
				}
			}
			catch (Exception E)
			{
				ServiceManager.HandleException(this, E);
			}
		}
		
		/// <summary>
		/// Example: connected, alerts mode, name "X", not listening gives Start, Get and Send
		/// enabled; once listening, Get and the editors are disabled while Start stays enabled and
		/// pressed so it can stop. In pipes mode Start is never enabled.
		/// </summary>
		private void UpdateControls()
		{
			bool IsConnected = ConnectionSupport != null;
			bool HasName = cbEventNames.EditValue != null && (string)cbEventNames.EditValue != string.Empty;

			btStartGetAlerts.Enabled = IsConnected && eventType == EventMonitorType.Alerts && HasName;
			cbEventNames.Enabled = cbEventType.Enabled = (IsConnected && !isListening);
			btGetMessage.Enabled = IsConnected && !isListening && HasName;
			btStartGetAlerts.Down = isListening;
			btSendMessage.Enabled = IsConnected && HasName;
			cbSendText.Enabled = IsConnected;
		}

		private void SendMessage(string Value)
		{
			// Keeps the history most-recent-first: entries past the tenth are dropped, any earlier
			// copy of Value is removed, and Value is put on top.
			while (cbSendTextRepository.Items.Count > 10)
				cbSendTextRepository.Items.RemoveAt(cbSendTextRepository.Items.Count - 1);
			if (cbSendTextRepository.Items.Contains(Value))
				cbSendTextRepository.Items.Remove(Value);
			if (cbSendTextRepository.Items.Count == 0)
				cbSendTextRepository.Items.Add(Value);
			else
				cbSendTextRepository.Items.Insert(0, Value);
		
			// Locking this serializes sending with ReceiveMessages.
			lock (this)
			{
				switch(eventType)
				{
					case EventMonitorType.Alerts:
						SendAlert(Value);
						break;
					case EventMonitorType.Pipes:
						SendPipeMessage(Value);
						break;
				}
			}
			cbSendText.EditValue = string.Empty;
		}

		/// <summary>
		/// A temporary alerter with its own locked connection is used, so the listening alerter's
		/// connection is not disturbed. Nothing is sent when the alert name is blank after trimming
		/// or Value is null.
		/// </summary>
		private void SendAlert(string Value)
		{
			OracleAlerter Alerter = new OracleAlerter();
			Alerter.ConnectionSupport = ConnectionSupport;
			Alerter.AlertName = AlertName;

			if (Value != null && AlertName.Trim() != string.Empty)
			{
				try
				{
					ConnectionSupport.Open();
					IIocContainer container = ServiceManager.GetContainer(ConnectionSupport.Provider);
					Alerter.Connection = (Devart.Data.Oracle.OracleConnection)ConnectionSupport.LockConnection(container.Resolve<LockConnectionContext>().SetDatabase(ConnectionSupport));
					try
					{
						Alerter.Signal(Value);
						edEvents.Text += string.Format(OracleSR.EventMonitorSentAlert + Environment.NewLine + Environment.NewLine, DateTime.Now.ToString(), AlertName, FormatValue(Value));
					}
					catch (Exception E)
					{
						// ReportError also stops listening and logs only fatal or Oracle errors.
						ReportError(E, ConnectionSupport.IsFatalError(E));
					}
					finally
					{
						if (Alerter.Connection != null)
						{
							ConnectionSupport.UnlockConnection(Alerter.Connection);
							Alerter.Connection = null;
						}
					}
				}
				catch (Exception E)
				{
					ServiceManager.HandleException(this, E);
				}
				
				// While listening, the alerts are drained right away so a just-sent alert shows up
				// without waiting for the next tick.
				if (isListening)
					WaitAlerts(false);
			}
		}

		private void SendPipeMessage(string Value)
		{
			// The text is sent as a single VarChar item.
			OraclePipeMessage Message = new OraclePipeMessage(Value, Devart.Data.Oracle.OracleDbType.VarChar);

			// Set for the duration of the send so the editors are disabled; it is reset in the
			// finally block, or in the outer catch if opening or locking fails.
			IsListening = true;
			pipe.PipeName = PipeName;
			try
			{
				ConnectionSupport.Open();
				IIocContainer container = ServiceManager.GetContainer(ConnectionSupport.Provider);
				pipe.Connection = (Devart.Data.Oracle.OracleConnection)ConnectionSupport.LockConnection(container.Resolve<LockConnectionContext>().SetDatabase(ConnectionSupport));
				try
				{
					pipe.Send(Message);
					edEvents.Text += string.Format(OracleSR.EventMonitorSentAlert + Environment.NewLine + Environment.NewLine, DateTime.Now.ToString(), PipeName, FormatValue(Message.Value.ToString()));
				}
				catch (Exception E)
				{
					ReportError(E, ConnectionSupport.IsFatalError(E));
				}
				finally
				{
					if (pipe.Connection != null)
					{
						ConnectionSupport.UnlockConnection(pipe.Connection);
						pipe.Connection = null;
					}
					IsListening = false;
				}
			}
			catch (Exception E)
			{
				IsListening = false;
				ServiceManager.HandleException(this, E);
			}
		}
		
		/// <summary>
		/// In alerts mode this drains pending alerts and, if the connection is still open, starts
		/// the timer; an already active alerter returns at once. In pipes mode it does one receive
		/// and logs each message, or a no-messages line. IsCompleteWait only controls whether an
		/// empty alert check is logged.
		/// </summary>
		private void ReceiveMessages(bool IsCompleteWait)
		{
			lock (this)
			{
				switch(eventType)
				{
					case EventMonitorType.Alerts:
						if (alerter.Active)
							return;
						try
						{
							// Syncs the listening alerter to the name now in the editor;
							// WaitAlerts sets the name again from alertName.
							if (!alerter.AlertName.Equals(cbEventNames.EditValue))
								alerter.AlertName = AlertName;
							WaitAlerts(IsCompleteWait);
							if (ConnectionSupport.IsOpen)
							{
								timer.Start();
								IsListening = true;
							}
						}
						catch (Exception E)
						{
							ServiceManager.HandleException(this, E);
						}
						break;
					case EventMonitorType.Pipes:
						IsListening = true;
						pipe.PipeName = PipeName;
						try
						{
							OraclePipeMessageCollection Messages = null;
							ConnectionSupport.Open();
							IIocContainer container = ServiceManager.GetContainer(ConnectionSupport.Provider);
							pipe.Connection = (Devart.Data.Oracle.OracleConnection)ConnectionSupport.LockConnection(container.Resolve<LockConnectionContext>().SetDatabase(ConnectionSupport));
							try
							{
								Messages = pipe.Receive();
							}
							catch (Exception E)
							{
								ReportError(E, ConnectionSupport.IsFatalError(E));
								// Rethrown after logging so the outer catch hands the error to
								// HandleException and skips the message output.
								throw;
							}
							finally
							{
								if (pipe.Connection != null)
								{
									ConnectionSupport.UnlockConnection(pipe.Connection);
									pipe.Connection = null;
								}
							}

							if (Messages == null || Messages.Count == 0)
								edEvents.Text += string.Format(OracleSR.EventMonitorNoPipeMessages + Environment.NewLine + Environment.NewLine, pipe.PipeName, DateTime.Now.ToString());
							else
								foreach (OraclePipeMessage Msg in Messages)
									edEvents.Text += string.Format(OracleSR.EventMonitorReceivedPipe + Environment.NewLine + Environment.NewLine, DateTime.Now.ToString(), pipe.PipeName, FormatValue(Msg.ToString()));
						}
						catch (Exception E)
						{
							ServiceManager.HandleException(this, E);
						}
						finally
						{
							IsListening = false;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Unlike a send, listening holds its connection, so it is returned here.
		/// </summary>
		private void StopListening()
		{
			timer.Stop();
			IsListening = false;
			if (alerter.Connection != null)
			{
				ConnectionSupport.UnlockConnection(alerter.Connection);
				alerter.Connection = null;
			}
		}

		/// <summary>
		/// Locks a connection only if the alerter has none and keeps it for later ticks. It calls
		/// WaitAlert until it returns null and logs each alert. On failure it unlocks the
		/// connection, logs the error and rethrows to the outer catch, which stops listening and
		/// reports. isWaiting is reset in every case.
		/// </summary>
		private void WaitAlerts(bool IsCompleteWait)
		{
			if (isWaiting)
				return;

			isWaiting = true;
			try
			{
				ConnectionSupport.Open();
				if (alerter.Connection == null)
				{
					IIocContainer container = ServiceManager.GetContainer(ConnectionSupport.Provider);
					alerter.Connection = (Devart.Data.Oracle.OracleConnection)ConnectionSupport.LockConnection(container.Resolve<LockConnectionContext>().SetDatabase(ConnectionSupport));
				}
				try
				{
					alerter.AlertName = alertName;
					OracleAlert Alert = alerter.WaitAlert();
					if (Alert == null && IsCompleteWait)
						edEvents.Text += string.Format(OracleSR.EventMonitorNoAlerts + Environment.NewLine + Environment.NewLine, AlertName, DateTime.Now.ToString());
					while (Alert != null)
					{
						edEvents.Text += string.Format(OracleSR.EventMonitorReceivedAlert + Environment.NewLine + Environment.NewLine, DateTime.Now.ToString(), Alert.Name, FormatValue(Alert.Message));
						Alert = alerter.WaitAlert();
					}
				}
				catch (Exception E)
				{
					if (alerter.Connection != null)
					{
						ConnectionSupport.UnlockConnection(alerter.Connection);
						alerter.Connection = null;
					}

					ReportError(E, ConnectionSupport.IsFatalError(E));
                    throw;
				}
			}
			catch (Exception E)
			{
				IsListening = false;
				ServiceManager.HandleException(this, E);
			}
			finally
			{
				isWaiting = false;
			}
		}

		/// <summary>
		/// Listening always stops, but only fatal errors or OracleException are written to the log.
		/// </summary>
		private void ReportError(Exception E, bool IsFatal)
		{
			IsListening = false;
			if (IsFatal || E is Devart.Data.Oracle.OracleException)
				edEvents.Text += string.Format(ErrorsRes.ErrorGeneral, DateTime.Now.ToString() + Environment.NewLine + E.Message + Environment.NewLine + Environment.NewLine);
		}

		protected override void OnVisualStyleChanged(IVisualStyleService srv)
		{
			base.OnVisualStyleChanged(srv);
			// The log box takes the current skin colors.
			edEvents.BackColor = srv.GetColor(SkinColors.ControlBackColor);
			edEvents.ForeColor = srv.GetColor(SkinColors.NormalText);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.alerter = new Devart.SytaTor.Oracle.OracleAlerter();
			this.timer = new System.Windows.Forms.Timer(components);
			this.barAuxiliary = new Devart.Windows.Forms.XtraBars.DBar();
			this.lbEventType = new Devart.Windows.Forms.XtraBars.DBarStaticItem();
			this.lbSendText = new Devart.Windows.Forms.XtraBars.DBarStaticItem();
			this.cbEventType = new Devart.Windows.Forms.XtraBars.DBarEditItem();
			this.cbEventTypeRepository = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.lbName = new Devart.Windows.Forms.XtraBars.DBarStaticItem();
			this.cbEventNames = new Devart.Windows.Forms.XtraBars.DBarEditItem();
			this.cbEventNamesRepository = new DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit();
			this.btStartGetAlerts = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
			this.btGetMessage = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
			this.cbSendText = new Devart.Windows.Forms.XtraBars.DBarEditItem();
			this.cbSendTextRepository = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.btSendMessage = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
			this.btClear = new Devart.Windows.Forms.XtraBars.DBarButtonItem();
			this.edEvents = new System.Windows.Forms.RichTextBox();
			((System.ComponentModel.ISupportInitialize)(this.BarManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbEventTypeRepository)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbEventNamesRepository)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSendTextRepository)).BeginInit();
			this.SuspendLayout();
			// 
			// alerter
			// 
			this.alerter.Timeout = 0;
			this.alerter.Interval = 0;
			// 
			// timer
			// 
			this.timer.Interval = 3000;
			timer.Tick += timer_Tick;
			// 
			// BarManager
			// 
			this.BarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barAuxiliary});
			this.BarManager.Form = this;
			this.BarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.lbEventType,
            this.cbEventType,
            this.lbName,
            this.cbEventNames,
            this.btStartGetAlerts,
            this.btGetMessage,
            this.cbSendText,
            this.lbSendText,
            this.btSendMessage,
            this.btClear});
			this.BarManager.MaxItemId = 11;
			this.BarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cbEventTypeRepository,
            this.cbEventNamesRepository,
            this.cbSendTextRepository});
			// 
			// ToolBar
			// 
			this.ToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lbEventType),
            new DevExpress.XtraBars.LinkPersistInfo(this.cbEventType),
            new DevExpress.XtraBars.LinkPersistInfo(this.lbName),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.cbEventNames, "", false, true, true, 154)});
			// 
			// lbEventType
			// 
			this.lbEventType.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.lbEventType.Caption = "Event Type:";
			this.lbEventType.Id = 0;
			this.lbEventType.Name = "lbEventType";
			this.lbEventType.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// cbEventType
			// 
			this.cbEventType.AutoFillWidth = true;
			this.cbEventType.Edit = this.cbEventTypeRepository;
			this.cbEventType.EditValue = "Alert";
			this.cbEventType.Enabled = false;
			this.cbEventType.Hint = "Type of event";
			this.cbEventType.Id = 2;
			this.cbEventType.Name = "cbEventType";
			// 
			// cbEventTypeRepository
			// 
			this.cbEventTypeRepository.AutoHeight = false;
			this.cbEventTypeRepository.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.cbEventTypeRepository.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbEventTypeRepository.DropDownRows = 2;
			this.cbEventTypeRepository.Items.AddRange(new object[] {
            "Alert",
            "Pipe"});
			this.cbEventTypeRepository.Name = "cbEventTypeRepository";
			this.cbEventTypeRepository.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbEventTypeRepository.SelectedIndexChanged += new System.EventHandler(this.cbEventTypeRepository_SelectedIndexChanged);
			// 
			// lbName
			// 
			this.lbName.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.lbName.Caption = "Name:";
			this.lbName.Id = 3;
			this.lbName.Name = "lbName";
			this.lbName.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// cbEventNames
			// 
			this.cbEventNames.AutoFillWidth = true;
			this.cbEventNames.Edit = this.cbEventNamesRepository;
			this.cbEventNames.Enabled = false;
			this.cbEventNames.Hint = "Name of alert or pipe";
			this.cbEventNames.Id = 4;
			this.cbEventNames.Name = "cbEventNames";
			this.cbEventNames.EditValueChanged += new System.EventHandler(this.cbEventNames_EditValueChanged);
			// 
			// cbEventNamesRepository
			// 
			this.cbEventNamesRepository.AutoHeight = false;
			this.cbEventNamesRepository.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.cbEventNamesRepository.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbEventNamesRepository.MaxLength = 32;
			this.cbEventNamesRepository.Name = "cbEventNamesRepository";
			// 
			// btStartGetAlerts
			// 
			this.btStartGetAlerts.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.btStartGetAlerts.Hint = "Start/Stop listening to alerts";
			this.btStartGetAlerts.Id = 5;
			this.btStartGetAlerts.Name = "btStartGetAlerts";
			this.btStartGetAlerts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btStartGetAlerts_ItemClick);
			this.btStartGetAlerts.Enabled = false;
			// 
			// barAuxiliary
			// 
			this.barAuxiliary.BarName = "barAuixilary";
			this.barAuxiliary.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
			this.barAuxiliary.DockCol = 0;
			this.barAuxiliary.DockRow = 1;
			this.barAuxiliary.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.barAuxiliary.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lbSendText),
            new DevExpress.XtraBars.LinkPersistInfo(this.cbSendText),
            new DevExpress.XtraBars.LinkPersistInfo(this.btSendMessage),
            new DevExpress.XtraBars.LinkPersistInfo(this.btStartGetAlerts, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btGetMessage),
            new DevExpress.XtraBars.LinkPersistInfo(this.btClear)});
			this.barAuxiliary.OptionsBar.AllowQuickCustomization = false;
			this.barAuxiliary.OptionsBar.DisableClose = true;
			this.barAuxiliary.OptionsBar.DisableCustomization = true;
			this.barAuxiliary.OptionsBar.DrawDragBorder = false;
			this.barAuxiliary.OptionsBar.UseWholeRow = true;
			this.barAuxiliary.StandaloneBarDockControl = this.BarDockControl;
			// 
			// btGetMessage
			// 
			this.btGetMessage.Hint = "Refresh. Get message";
			this.btGetMessage.Id = 6;
			this.btGetMessage.Enabled = false;
			this.btGetMessage.Name = "btGetMessage";
			this.btGetMessage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btGetMessage_ItemClick);
			// 
			// cbSendText
			// 
			this.cbSendText.AutoFillWidth = true;
			this.cbSendText.Edit = this.cbSendTextRepository;
			this.cbSendText.Enabled = false;
			this.cbSendText.Hint = "Message to send";
			this.cbSendText.Id = 8;
			this.cbSendText.Name = "cbSendText";
			// 
			// cbSendTextRepository
			// 
			this.cbSendTextRepository.AutoHeight = false;
			this.cbSendTextRepository.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.cbSendTextRepository.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbSendTextRepository.MaxLength = 100;
			this.cbSendTextRepository.Name = "cbSendTextRepository";
			this.cbSendTextRepository.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbSendTextRepository_KeyDown);
			// 
			// btSendMessage
			// 
			this.btSendMessage.Hint = "Send message";
			this.btSendMessage.Id = 9;
			this.btSendMessage.Enabled = false;
			this.btSendMessage.Name = "btSendMessage";
			this.btSendMessage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btSendMessage_ItemClick);
			// 
			// btClear
			// 
			this.btClear.Hint = "Clear report text";
			this.btClear.Id = 10;
			this.btClear.Name = "btClear";
			this.btClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btClear_ItemClick);
			// 
			// lbSendText
			// 
			this.lbSendText.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.lbSendText.Caption = "Message:";
			this.lbSendText.Id = 11;
			this.lbSendText.Name = "SendText";
			this.lbSendText.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// edEvents
			// 
			this.edEvents.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edEvents.Location = new System.Drawing.Point(0, 47);
			this.edEvents.Name = "edEvents";
			this.edEvents.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
			this.edEvents.Size = new System.Drawing.Size(448, 219);
			this.edEvents.TabIndex = 4;
			this.edEvents.Text = "";
			this.edEvents.TextChanged += new EventHandler(edEvents_TextChanged);
			// 
			// PanelContent
			// 
			this.PanelContent.Controls.Add(this.edEvents);
			// 
			// EventsMonitorControl
			// 
			this.Name = "EventsMonitorControl";
			this.Size = new System.Drawing.Size(408, 232);
			((System.ComponentModel.ISupportInitialize)(this.BarManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbEventTypeRepository)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbEventNamesRepository)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSendTextRepository)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		// Localization
		private void Localize() {
			this.btStartGetAlerts.Hint = OracleSchemaToolsRes.EventsMonitorControl_btStartGetAlerts_Hint;
			this.lbSendText.Caption = OracleSchemaToolsRes.EventsMonitorControl_lbSendText_Caption;
			this.lbEventType.Caption = OracleSchemaToolsRes.EventsMonitorControl_lbEventType_Caption;
			this.cbEventType.Hint = OracleSchemaToolsRes.EventsMonitorControl_cbEventType_Hint;
			this.lbName.Caption = OracleSchemaToolsRes.EventsMonitorControl_lbName_Caption;
			this.cbEventNames.Hint = OracleSchemaToolsRes.EventsMonitorControl_cbEventNames_Hint;
			this.btGetMessage.Hint = OracleSchemaToolsRes.EventsMonitorControl_btGetMessage_Hint;
			this.cbSendText.Hint = OracleSchemaToolsRes.EventsMonitorControl_cbSendText_Hint;
			this.btSendMessage.Hint = OracleSchemaToolsRes.EventsMonitorControl_btSendMessage_Hint;
			this.btClear.Hint = OracleSchemaToolsRes.EventsMonitorControl_btClear_Hint;
		}
		
		#region Handlers

		private void timer_Tick(object sender, System.EventArgs e)
		{
			WaitAlerts(false);
		}

		private void cbEventTypeRepository_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DevExpress.XtraEditors.ComboBoxEdit EventTypeEditor = sender as DevExpress.XtraEditors.ComboBoxEdit;
			if (EventTypeEditor == null)
				return;
			
			switch(EventTypeEditor.SelectedIndex)
			{
				// Index 0 is "Alert" and 1 is "Pipe", following the repository item order; each
				// case restores that mode's name, and the log is cleared.
				case 0:
					EventType = EventMonitorType.Alerts;
					cbEventNames.EditValue = AlertName;
					break;
				case 1:
					EventType = EventMonitorType.Pipes;
					cbEventNames.EditValue = PipeName;
					break;
			}
			edEvents.Text = string.Empty;
		}

		private void btStartGetAlerts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Toggles alert polling; the button does nothing in pipes mode.
			if (eventType == EventMonitorType.Alerts)
				if (IsListening)
					StopListening();
				else
					ReceiveMessages(false);
		}

		private void btGetMessage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			switch(eventType)
			{
				case EventMonitorType.Alerts:
					// Does one complete check that logs when there are no alerts, then stops the
					// timer that ReceiveMessages started, so a one-shot fetch leaves no polling
					// running.
					ReceiveMessages(true);
					StopListening();
					break;
				case EventMonitorType.Pipes:
					ReceiveMessages(false);
					break;
			}
		}

		private void cbEventNames_EditValueChanged(object sender, EventArgs e)
		{
			// Writes the backing fields directly; the property setters would write the value back
			// into this same editor.
			string Name = (string)cbEventNames.EditValue;
            switch(eventType)
			{
				case EventMonitorType.Alerts:
					alertName = Name;
					break;
				case EventMonitorType.Pipes:
					pipeName = Name;
					break;
			}			
			UpdateControls();
		}

		private void btSendMessage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// A non-string edit value sends an empty string.
			SendMessage(cbSendText.EditValue is string ? (string)cbSendText.EditValue : string.Empty);
		}

		private void cbSendTextRepository_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter with no modifiers sends the editor's typed Text and clears it.
			if (e.KeyCode == Keys.Return && e.Modifiers == Keys.None)
			{
				DevExpress.XtraEditors.ComboBoxEdit MessageEditor = (DevExpress.XtraEditors.ComboBoxEdit)sender;
				string Message = MessageEditor.Text;
				SendMessage(Message);
				MessageEditor.Text = string.Empty;
			}
		}

		private void btClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			edEvents.Text = string.Empty;
		}
        private void edEvents_TextChanged(object sender, System.EventArgs e)
		{
			// Moves the caret to the end after each change so the newest entry stays in view.
			edEvents.SelectionStart = edEvents.TextLength;
			edEvents.ScrollToCaret();
		}

		private void Windows_WindowDeactivated(IWindow Window)
		{
			if (Window is IToolWindow)
			{
				IToolWindow ToolWindow = (IToolWindow)Window;
				// Stops polling only when this control and its tool window are both hidden and
				// alert listening is on.
				if (ToolWindow.HostedControl == this && !Visible && !ToolWindow.Visible && eventType == EventMonitorType.Alerts && IsListening)
					StopListening();
			}
		}

		private void ConnectionSupport_StateChanged(object sender, System.EventArgs e)
		{
			// When the connection closes, listening is turned off and the alerter's locked
			// connection is returned.
			if (!ConnectionSupport.IsOpen)
			{
				IsListening = false;
				if (alerter.Connection != null)
				{
					ConnectionSupport.UnlockConnection(alerter.Connection);
					alerter.Connection = null;
				}
			}
		}

		#endregion
	}
}
