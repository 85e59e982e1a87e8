/*
 * Offers the connections that its presenter gives in a drop-down, and exposes the chosen one as
 * IDataConnectionSupport through GetProperty. Assigning DestinationPresenter rebuilds the list and
 * drops the selection. SetProperty selects a matching item or appends a new one, and any change of
 * selection, by the user or by code, raises BindablePropertyChanged with DataConnection.
 * Properties other than the connection ones throw.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Devart.ComponentModel.Runtime;
using Devart.SytaTor.UI.Interfaces;
using Devart.Windows.Forms.Data;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// Picks a database destination: one of the connections its presenter offers. DataConnection is
	/// the IDataConnectionSupport chosen; BindablePropertyChanged tells when it changes (by the user or
	/// SetProperty).
	/// </summary>
	public class DestinationConnectionControl : UserControl, IBindablePropertyProvider<DestinationProperty>
	{
		private readonly ComboBox cbConnection = new ComboBox { Name = "cbConnection", Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		private IDatabaseDestinationPresenter destinationPresenter;

		public DestinationConnectionControl()
		{
			var layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			layout.Controls.Add(new Label { Text = CompareSR.DestinationConnectionLabel, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
			layout.Controls.Add(cbConnection, 1, 0);
			Controls.Add(layout);
			// Raised for selections made by code as well as by the user, and for clearing the
			// selection.
			cbConnection.SelectedIndexChanged += (s, e) => BindablePropertyChanged?.Invoke(this, new PropertyChangedEventArgs<DestinationProperty>(DestinationProperty.DataConnection));
		}

		public event EventHandler<PropertyChangedEventArgs<DestinationProperty>> BindablePropertyChanged;

		/// <summary>
		/// Gives the connections to choose from.
		/// </summary>
		public IDatabaseDestinationPresenter DestinationPresenter
		{
			get => destinationPresenter;
			set
			{
				// The presenter must not be null. The list is rebuilt in the order GetConnections
				// gives, and any earlier selection is lost.
				destinationPresenter = value;
				cbConnection.Items.Clear();
				foreach (IDataConnection connection in value.GetConnections())
				{
					cbConnection.Items.Add(new ConnectionItem(connection.ConnectionSupport));
				}
			}
		}

		public object GetProperty(DestinationProperty property)
		{
			switch (property)
			{
				case DestinationProperty.DataConnection:
				case DestinationProperty.ConnectionSupport:
					// Null when nothing is selected.
					return (cbConnection.SelectedItem as ConnectionItem)?.ConnectionSupport;
				case DestinationProperty.Connection:
					// The selected support's DataConnection, which may itself be null.
					return (cbConnection.SelectedItem as ConnectionItem)?.ConnectionSupport.DataConnection;
				default:
					// Only the connection properties are handled here; any other property throws.
					throw new ArgumentOutOfRangeException(nameof(property));
			}
		}

		/// <summary>
		/// Chooses the connection (an IDataConnectionSupport); one the presenter does not offer is added.
		/// </summary>
		public void SetProperty(DestinationProperty property, object value)
		{
			switch (property)
			{
				case DestinationProperty.DataConnection:
				case DestinationProperty.ConnectionSupport:
					var connectionSupport = (IDataConnectionSupport)value;
					// An item matches when it holds the same support object, or when both hold the
					// same non-null DataConnection.
					ConnectionItem item = cbConnection.Items.Cast<ConnectionItem>().FirstOrDefault(i => i.ConnectionSupport == connectionSupport
						|| i.ConnectionSupport.DataConnection != null && i.ConnectionSupport.DataConnection == connectionSupport?.DataConnection);
					// A null value finds no item and adds nothing, so the selection is cleared.
					if (item == null && connectionSupport != null)
					{
						// A connection the presenter did not list is appended at the end and stays
						// in the list.
						cbConnection.Items.Add(item = new ConnectionItem(connectionSupport));
					}
					cbConnection.SelectedItem = item;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(property));
			}
		}

		private class ConnectionItem
		{
			public ConnectionItem(IDataConnectionSupport connectionSupport)
			{
				ConnectionSupport = connectionSupport;
			}

			public IDataConnectionSupport ConnectionSupport { get; }

			/// <summary>
			/// Shows the connection's name, or its connection string when it has no DataConnection.
			/// </summary>
			public override string ToString() => ConnectionSupport.DataConnection?.Name ?? ConnectionSupport.ConnectionString;
		}
	}
}
