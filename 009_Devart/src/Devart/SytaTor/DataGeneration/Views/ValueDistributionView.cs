/*
 * Base control for a sequential distribution's increment editors: an Increment label followed by
 * caption and editor pairs in one row. Subclasses add the pairs in Bind through AddField, which
 * binds each editor to the view model and raises Changed when an edit reaches it.
 */
using System;
using System.Windows.Forms;
using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The editor of a sequential distribution's increment, bound to the view model's properties;
	/// Changed tells of each value the user changes.
	/// </summary>
	public abstract class ValueDistributionView : UserControl, IValueDistributionView
	{
		/// <summary>
		/// No wrapping keeps every pair on one line, and AutoSize lets the control grow with them.
		/// </summary>
		private readonly FlowLayoutPanel fields = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, WrapContents = false };

		protected ValueDistributionView()
		{
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Controls.Add(fields);
			fields.Controls.Add(new Label { Text = DataGeneratorSR.Increment, AutoSize = true, Anchor = AnchorStyles.Left });
		}

		public event EventHandler Changed;

		public abstract void Bind(GeneratorOptionsViewModel viewModel);

		protected void AddField(string caption, Control editor, string editorProperty, object source, string sourceProperty)
		{
			fields.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
			fields.Controls.Add(editor);
			// OnPropertyChanged pushes each edit to the source at once, not when the editor loses
			// focus.
			Binding binding = editor.DataBindings.Add(editorProperty, source, sourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
			binding.BindingComplete += (sender, e) =>
			{
				// Only a successful write to the source counts: filling the editor from the view
				// model, or a value that fails to convert, raises no Changed.
				if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate && e.BindingCompleteState == BindingCompleteState.Success)
				{
					Changed?.Invoke(this, EventArgs.Empty);
				}
			};
		}
	}
}
