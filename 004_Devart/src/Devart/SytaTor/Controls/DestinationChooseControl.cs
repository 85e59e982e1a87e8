/*
 * Chooses one side of a comparison, either a database connection with an optional schema or a
 * snapshot file, and exposes it as IDestination. The kind combo holds the kinds that
 * SupportedTypes allows, and its selection runs ShowType, which switches panels, sets Type and
 * raises ServerType. GetProperty and SetProperty route each property to the connection control,
 * the snapshot control or the schema field according to Type. A connection change opens the
 * connection, clears the schema and raises Connection. The snapshot control is built only when
 * first needed, and its events are passed on as this control's own.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.SytaTor.Compare.MetadataProviders;
using Devart.SytaTor.UI.Interfaces;
using Devart.SytaTor.UI.Presenters;
using Devart.Windows.Forms.Data;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// One side of a comparison: its kind (of those SupportedTypes offers) and, for a database, the
	/// connection (and its schema where the presenter shows one), for a snapshot, the file. It is
	/// the side's IDestination: its properties are the chosen kind's (Connection and
	/// ConnectionSupport give the connection's IDataConnectionSupport; Database its schema); each
	/// change is told by BindablePropertyChanged (ServerType as the kind changes).
	/// </summary>
	public class DestinationChooseControl : UserControl, IDestination
	{
		private readonly ComboBox cbType = new ComboBox { Name = "cbType", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly Panel pnDestination = new Panel { Name = "pnDestination", Dock = DockStyle.Fill };
		private readonly Panel pnDatabase = new Panel { Name = "pnDatabase", Dock = DockStyle.Fill };
		private readonly TextBox edSchema = new TextBox { Name = "edSchema", Dock = DockStyle.Top };
		private readonly Label lbSchema = new Label { Name = "lbSchema", Dock = DockStyle.Top, AutoSize = true };
		private readonly DestinationConnectionControl connectionControl = new DestinationConnectionControl { Name = "connectionControl", Dock = DockStyle.Top };
		/// <summary>
		/// Built on first use by SnapshotControl; null until a snapshot is shown or asked for.
		/// </summary>
		private SnapshotDestinationControl snapshotControl;
		private StorageTypes supportedTypes = StorageTypes.Database;
		/// <summary>
		/// A schema typed or set explicitly; when it is null or empty, the connection's database is
		/// used instead.
		/// </summary>
		private string schema;

		public DestinationChooseControl(IIocContainer container)
		{
			Container = container;
			pnDatabase.Controls.Add(edSchema);
			pnDatabase.Controls.Add(lbSchema);
			pnDatabase.Controls.Add(connectionControl);
			pnDestination.Controls.Add(pnDatabase);
			Controls.Add(pnDestination);
			Controls.Add(cbType);
			lbSchema.Text = CompareSR.DestinationChooseControl_lbSchema_Text;
			IDatabaseDestinationPresenter presenter = CreateDatabaseDestinationPresenter();
			connectionControl.DestinationPresenter = presenter;
			// The schema box and its label show only if the presenter says so.
			lbSchema.Visible = edSchema.Visible = presenter.DatabaseVisible;
			// The schema field is cleared directly, not through SetSchema, so a new connection
			// raises only Connection and no Database event.
			connectionControl.BindablePropertyChanged += (s, e) =>
			{
				OpenConnection();
				schema = null;
				edSchema.Text = string.Empty;
				OnPropertyChanged(DestinationProperty.Connection);
			};
			// The schema is committed when the box loses focus after validating, not on each
			// keystroke.
			edSchema.Validated += (s, e) => SetSchema(edSchema.Text);
			// Every kind change, by the user or by code, goes through ShowType.
			cbType.SelectedIndexChanged += (s, e) => ShowType((StorageTypes)((TypeItem)cbType.SelectedItem).Type);
			// This fills the combo and selects its first item. Type already starts as Database, so
			// ShowType returns early and no ServerType event is raised.
			SupportedTypes = StorageTypes.Database;
		}

		public event EventHandler<PropertyChangedEventArgs<DestinationProperty>> BindablePropertyChanged;

		public IIocContainer Container { get; }

		/// <summary>
		/// The kinds of side offered (Database, Snapshot).
		/// </summary>
		public StorageTypes SupportedTypes
		{
			get => supportedTypes;
			set
			{
				supportedTypes = value;
				cbType.Items.Clear();
				// Items follow a fixed order, Database then Snapshot, and bits for other kinds are
				// ignored. Example: Database|Snapshot gives two items and a visible combo;
				// Snapshot alone gives one hidden item that is selected.
				foreach (StorageTypes type in new[] { StorageTypes.Database, StorageTypes.Snapshot }.Where(t => (value & t) != 0))
				{
					cbType.Items.Add(new TypeItem(type));
				}
				cbType.Visible = cbType.Items.Count > 1;
				// With no item offered, nothing is selected and Type keeps its last value.
				if (cbType.Items.Count > 0)
				{
					// Items.Clear resets the selection, so choosing index 0 raises
					// SelectedIndexChanged and runs ShowType.
					cbType.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// The side chosen: the control itself.
		/// </summary>
		public IDestination CurrentDestination => this;

		public StorageTypes Type { get; private set; } = StorageTypes.Database;

		public bool IsValid
		{
			get
			{
				// A snapshot side is valid only when its path is set and the file exists on disk.
				if (Type == StorageTypes.Snapshot)
				{
					string path = SnapshotControl.SnapshotPath;
					return !string.IsNullOrEmpty(path) && File.Exists(path);
				}
				// A database side is valid once a connection is chosen; the schema is not checked.
				return ConnectionSupport != null;
			}
		}

		/// <summary>
		/// Read from the connection control each time, so it always reflects the current selection.
		/// </summary>
		private IDataConnectionSupport ConnectionSupport => (IDataConnectionSupport)connectionControl.GetProperty(DestinationProperty.ConnectionSupport);

		private SnapshotDestinationControl SnapshotControl
		{
			get
			{
				// On first access the control is built hidden, has its events forwarded, and is
				// added to the panel alongside the database panel.
				if (snapshotControl == null)
				{
					snapshotControl = CreateSnapshotDestinationControl();
					snapshotControl.Dock = DockStyle.Fill;
					snapshotControl.Visible = false;
					snapshotControl.BindablePropertyChanged += (s, e) => OnPropertyChanged(e.PropertyId);
					pnDestination.Controls.Add(snapshotControl);
				}
				return snapshotControl;
			}
		}

		/// <summary>
		/// Whether the provider given does not read this side (so a new one is needed).
		/// </summary>
		public bool NeedChangeProvider(IMetadataProvider provider)
		{
			// Example: a snapshot side needs a new provider unless the given one is a
			// SnapshotMetadataProvider with the same path; a database side needs one unless the
			// provider is a DatabaseMetadataProvider on the same ConnectionSupport object.
			if (Type == StorageTypes.Snapshot)
			{
				return !(provider is SnapshotMetadataProvider snapshotProvider) || snapshotProvider.SnapshotPath != SnapshotControl.SnapshotPath;
			}
			return !(provider is DatabaseMetadataProvider databaseProvider) || databaseProvider.ConnectionSupport != ConnectionSupport;
		}

		public object GetProperty(DestinationProperty property)
		{
			switch (property)
			{
				case DestinationProperty.ServerType:
					return Type;
				case DestinationProperty.SnapshotPath:
				case DestinationProperty.SnapshotInfo:
					// Snapshot properties are null while a database side is shown.
					return Type == StorageTypes.Snapshot ? SnapshotControl.GetProperty(property) : null;
				case DestinationProperty.Database:
				case DestinationProperty.Schema:
				case DestinationProperty.SchemaName:
					if (Type == StorageTypes.Snapshot)
					{
						// For a snapshot, all three schema properties take the snapshot's Database
						// value.
						return SnapshotControl.GetProperty(DestinationProperty.Database);
					}
					// The explicit schema wins; otherwise the connection's database, or null when
					// there is no connection.
					return !string.IsNullOrEmpty(schema) ? schema : ConnectionSupport?.Database;
				case DestinationProperty.Connection:
				case DestinationProperty.ConnectionSupport:
				case DestinationProperty.DataConnection:
					// All three connection properties give the same IDataConnectionSupport, and
					// null for a snapshot side.
					return Type == StorageTypes.Database ? ConnectionSupport : null;
				default:
					// Unknown properties give null rather than throwing.
					return null;
			}
		}

		public void SetProperty(DestinationProperty property, object value)
		{
			switch (property)
			{
				case DestinationProperty.ServerType:
					// Any snapshot-like storage type is shown as Snapshot, and everything else as
					// Database.
					SelectType(ToSupportedType((StorageTypes)value));
					break;
				case DestinationProperty.SnapshotPath:
					// The side switches to Snapshot first, so the snapshot control exists and is
					// visible before its path is set.
					SelectType(StorageTypes.Snapshot);
					SnapshotControl.SetProperty(property, value);
					break;
				case DestinationProperty.Database:
				case DestinationProperty.Schema:
				case DestinationProperty.SchemaName:
					// The schema is stored whatever the kind is, but only a database side reads it
					// back.
					SetSchema((string)value);
					break;
				case DestinationProperty.Connection:
				case DestinationProperty.ConnectionSupport:
				case DestinationProperty.DataConnection:
					// Setting a connection switches the side to Database before selecting it.
					SelectType(StorageTypes.Database);
					connectionControl.SetProperty(DestinationProperty.ConnectionSupport, value);
					break;
			}
		}

		/// <summary>
		/// Shows what the other side shows.
		/// </summary>
		public void CopyFrom(DestinationChooseControl other)
		{
			// The private schema field is copied, not GetProperty(Schema), so the other side's
			// fallback connection database does not turn into an explicit schema here.
			SetDestination(other.Type, other.GetProperty(DestinationProperty.ConnectionSupport), other.GetProperty(DestinationProperty.SnapshotPath),
				other.schema);
		}

		/// <summary>
		/// Shows the side given: its kind, and its connection (with its schema) or snapshot file.
		/// </summary>
		public void SetDestination(StorageTypes type, object connectionSupport, object snapshotPath, object schemaName)
		{
			// A kind that the combo does not offer leaves the current kind in place.
			SelectType(type);
			if (type == StorageTypes.Snapshot)
			{
				SnapshotControl.SetProperty(DestinationProperty.SnapshotPath, snapshotPath);
			}
			else
			{
				// Choosing the connection can raise the handler that clears the schema, so the
				// schema is set after it to survive.
				connectionControl.SetProperty(DestinationProperty.ConnectionSupport, connectionSupport);
				SetSchema((string)schemaName);
			}
		}

		protected virtual SnapshotDestinationControl CreateSnapshotDestinationControl()
		{
			return new SnapshotDestinationControl(Container);
		}

		protected virtual IDatabaseDestinationPresenter CreateDatabaseDestinationPresenter()
		{
			return new DatabaseDestinationPresenter(Container);
		}

		protected void OnPropertyChanged(DestinationProperty property)
		{
			BindablePropertyChanged?.Invoke(this, new PropertyChangedEventArgs<DestinationProperty>(property));
		}

		/// <summary>
		/// Connects the connection chosen (its schema is known once it is open); a failure is shown.
		/// </summary>
		private void OpenConnection()
		{
			IDataConnectionSupport connectionSupport = ConnectionSupport;
			// Nothing is done without a connection, or when it is already open.
			if (connectionSupport == null || connectionSupport.IsOpen)
			{
				return;
			}
			try
			{
				connectionSupport.Open();
			}
			catch (Exception exception)
			{
				// A failed open is reported to the user and the connection stays closed; the
				// caller goes on.
				ServiceManager.Messages.ShowError(FindForm(), exception);
			}
		}

		private void SetSchema(string value)
		{
			// An unchanged value raises no event; null and empty count as different values.
			if (value == schema)
			{
				return;
			}
			schema = value;
			edSchema.Text = value ?? string.Empty;
			OnPropertyChanged(DestinationProperty.Database);
		}

		/// <summary>
		/// The kind of side a storage type (of a provider, or named another way) is shown as.
		/// </summary>
		private static StorageTypes ToSupportedType(StorageTypes type)
		{
			// Example: SnapshotDatabase or OracleSnapshot maps to Snapshot, and any value without
			// one of the three snapshot bits maps to Database.
			return (type & (StorageTypes.Snapshot | StorageTypes.SnapshotDatabase | StorageTypes.OracleSnapshot)) != 0 ? StorageTypes.Snapshot : StorageTypes.Database;
		}

		private void SelectType(StorageTypes type)
		{
			// A kind that is not offered leaves the selection, and so Type, unchanged.
			TypeItem item = cbType.Items.Cast<TypeItem>().FirstOrDefault(i => i.Type == type);
			if (item != null)
			{
				cbType.SelectedItem = item;
			}
		}

		private void ShowType(StorageTypes type)
		{
			// The same kind returns early, except a first switch to Snapshot, which still has to
			// build its control.
			if (type == Type && (type != StorageTypes.Snapshot || snapshotControl != null))
			{
				return;
			}
			Type = type;
			pnDatabase.Visible = type == StorageTypes.Database;
			// Switching to Database never builds a snapshot control that was never shown.
			if (snapshotControl != null || type == StorageTypes.Snapshot)
			{
				SnapshotControl.Visible = type == StorageTypes.Snapshot;
			}
			// Raised after the panels have switched, so handlers read the new kind.
			OnPropertyChanged(DestinationProperty.ServerType);
		}

		private class TypeItem
		{
			public TypeItem(StorageTypes type)
			{
				Type = type;
			}

			public StorageTypes Type { get; }

			/// <summary>
			/// The text shown in the kind combo.
			/// </summary>
			public override string ToString() => Type == StorageTypes.Snapshot ? CompareSR.DestinationType_Snapshot : CompareSR.DestinationType_Database;
		}
	}
}
