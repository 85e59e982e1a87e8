/*
 * A modal form that collects an Oracle connection's name, server, port, identifiers, credentials,
 * home and connect mode, and turns them into a DataConnectionModel through Model. Only non-empty
 * or non-default values reach the connection string, so fields left untouched leave their keys
 * unset.
 */
using System;
using System.Windows.Forms;
using Devart.Data.Oracle;

namespace Devart.SytaTor
{
	/// <summary>
	/// Creates an Oracle connection: its name and the connection string's values (for the
	/// stand-in server, Server is the database file).
	/// </summary>
	public class ConnectionDialog : Form
	{
		private readonly TextBox _name = new TextBox();
		private readonly TextBox _server = new TextBox();
		private readonly CheckBox _direct = new CheckBox();
		/// <summary>
		/// Port ranges from 0 to 65535, starts at 1521, and is used only when Direct is checked.
		/// </summary>
		private readonly NumericUpDown _port = new NumericUpDown { Maximum = 65535, Value = 1521 };
		private readonly TextBox _sid = new TextBox();
		private readonly TextBox _serviceName = new TextBox();
		private readonly TextBox _userId = new TextBox();
		private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };
		private readonly TextBox _home = new TextBox();
		/// <summary>
		/// The list shows every OracleConnectMode value, and DropDownList keeps the choice to those
		/// values.
		/// </summary>
		private readonly ComboBox _connectMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(OracleConnectMode)) };

		public ConnectionDialog()
		{
			Text = "New Connection";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
			// With two columns the panel fills row by row, so each label lands to the left of its
			// control.
			foreach (var (label, control) in new (string, Control)[]
			{
				("Name:", _name), ("Server:", _server), ("Direct:", _direct), ("Port:", _port), ("SID:", _sid), ("Service name:", _serviceName),
				("User ID:", _userId), ("Password:", _password), ("Home:", _home), ("Connect mode:", _connectMode)
			})
			{
				control.Width = 260;
				layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
				layout.Controls.Add(control);
			}
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			// Right-to-left flow puts Cancel, added first, at the far right with OK to its left.
			var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			layout.Controls.Add(buttons);
			layout.SetColumnSpan(buttons, 2);
			Controls.Add(layout);
			// Enter presses OK and Esc presses Cancel, each closing the dialog with its
			// DialogResult.
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// The connection made of the fields; unnamed, it is called user@server.
		/// </summary>
		public DataConnectionModel Model
		{
			get
			{
				// Rebuilt from the fields on every read, so each read reflects their current text.
				var builder = new OracleConnectionStringBuilder { Server = _server.Text, UserId = _userId.Text, Password = _password.Text };
				if (_direct.Checked)
				{
					builder.Direct = true;
					builder.Port = (int)_port.Value;
				}
				// An empty Sid, Service Name or Home is skipped, so that key is left absent
				// instead of being set to an empty string.
				foreach (var (key, value) in new[] { ("Sid", _sid.Text), ("Service Name", _serviceName.Text), ("Home", _home.Text) })
				{
					if (value.Length > 0)
						builder[key] = value;
				}
				if ((OracleConnectMode)_connectMode.SelectedItem != OracleConnectMode.Default)
					builder.ConnectMode = (OracleConnectMode)_connectMode.SelectedItem;
				// With no name, user hr and server db1 give hr@db1.
				string name = _name.Text.Length > 0 ? _name.Text : _userId.Text + "@" + _server.Text;
				return new DataConnectionModel { Name = name, Provider = Constants.OracleProviderId, ConnectionString = builder.ConnectionString };
			}
		}
	}
}
