using System;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Windows.Forms.Data;

namespace Devart.SytaTor.Controls
{
	/// <summary>
	/// The two sides of a comparison side by side, each a destination (a connection or a snapshot
	/// of the kinds given), and the button that swaps them. A change of either side comes to
	/// OnDestinationControlPropertyChanged; MappingChanged tells whether a side changed since the
	/// control was made.
	/// </summary>
	public class SourceTargetControl : UserControl
	{
		protected TableLayoutPanel tlpLayout;
		protected DestinationChooseControl sourceControl;
		protected DestinationChooseControl targetControl;
		private readonly Button btSwap = new Button { Name = "btSwap", AutoSize = true };
		private bool changed;

		public SourceTargetControl(StorageTypes types, IIocContainer container)
		{
			SupportedTypes = types;
			Container = container;
			tlpLayout = new TableLayoutPanel { Name = "tlpLayout", Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 1 };
			tlpLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			tlpLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			tlpLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			sourceControl = CreateSide(CompareSR.SourceTargetControl_Source, 0);
			targetControl = CreateSide(CompareSR.SourceTargetControl_Target, 1);
			btSwap.Text = CompareSR.SourceTargetControl_btSwap_Text;
			btSwap.Click += (s, e) => OnSwapClick();
			var buttons = new FlowLayoutPanel { Name = "pnButtons", Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(btSwap);
			Controls.Add(tlpLayout);
			Controls.Add(buttons);
		}

		/// <summary>
		/// The user swapped the sides.
		/// </summary>
		public event EventHandler SwapClicked;

		public IIocContainer Container { get; }

		public StorageTypes SupportedTypes { get; }

		public IDestination SourceDestination => sourceControl.CurrentDestination;

		public IDestination TargetDestination => targetControl.CurrentDestination;

		public virtual bool MappingChanged => changed;

		protected virtual DestinationChooseControl CreateDestinationControl()
		{
			return new DestinationChooseControl(Container);
		}

		protected virtual void OnDestinationControlPropertyChanged(object sender, PropertyChangedEventArgs<DestinationProperty> e)
		{
			changed = true;
			if (e.PropertyId == DestinationProperty.Connection)
			{
				OnConnectionPropertyChanged(sender);
			}
		}

		/// <summary>
		/// A side's connection changed.
		/// </summary>
		protected virtual void OnConnectionPropertyChanged(object sender)
		{
		}

		/// <summary>
		/// Swaps what the two sides show.
		/// </summary>
		protected virtual void OnSwapClick()
		{
			StorageTypes sourceType = sourceControl.Type;
			object sourceConnection = sourceControl.GetProperty(DestinationProperty.ConnectionSupport);
			object sourcePath = sourceControl.GetProperty(DestinationProperty.SnapshotPath);
			object sourceSchema = sourceControl.GetProperty(DestinationProperty.Database);
			sourceControl.CopyFrom(targetControl);
			targetControl.SetDestination(sourceType, sourceConnection, sourcePath, sourceSchema);
			SwapClicked?.Invoke(this, EventArgs.Empty);
		}

		private DestinationChooseControl CreateSide(string caption, int column)
		{
			DestinationChooseControl control = CreateDestinationControl();
			control.Dock = DockStyle.Fill;
			control.SupportedTypes = SupportedTypes;
			control.BindablePropertyChanged += (s, e) => OnDestinationControlPropertyChanged(s, e);
			var group = new GroupBox { Text = caption, Dock = DockStyle.Fill, Height = 104 };
			group.Controls.Add(control);
			tlpLayout.Controls.Add(group, column, 0);
			return control;
		}
	}
}
