using System;
using System.Windows.Forms;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The view of a generator's options: the fields of its view model (nulls, unique values, value
	/// distribution and those a generator's own view adds with AddField), then all the options'
	/// values in a property grid. OptionsChanged tells of each value the user changes.
	/// </summary>
	public class GeneratorOptionsView : UserControl
	{
		private readonly TableLayoutPanel layout = new TableLayoutPanel { Name = "layout", Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
		private readonly PropertyGrid pgOptions = new PropertyGrid { Name = "pgOptions", Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

		public GeneratorOptionsView()
		{
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			Controls.Add(pgOptions);
			Controls.Add(layout);
			pgOptions.PropertyValueChanged += (sender, e) =>
			{
				foreach (Control control in layout.Controls)
				{
					foreach (Binding binding in control.DataBindings)
					{
						binding.ReadValue();
					}
				}
				OptionsChanged?.Invoke(this, EventArgs.Empty);
			};
		}

		public event EventHandler OptionsChanged;

		protected GeneratorOptionsViewModel ViewModel { get; private set; }

		/// <summary>
		/// Shows the view model's options.
		/// </summary>
		public void Bind(GeneratorOptionsViewModel viewModel)
		{
			ViewModel = viewModel;
			layout.SuspendLayout();
			if (viewModel.SupportsNulls)
			{
				AddField(null, new CheckBox { Name = "chkAllowNulls", Text = DataGeneratorSR.AllowNulls, AutoSize = true }, "Checked", nameof(GeneratorOptionsViewModel.AllowNulls));
				AddField(DataGeneratorSR.NullProportion, new NumericUpDown { Name = "edNullProportion", Maximum = 100 }, "Value", nameof(GeneratorOptionsViewModel.NullProportion));
			}
			if (viewModel.SupportsUnique)
			{
				AddField(null, new CheckBox { Name = "chkUnique", Text = DataGeneratorSR.Unique, AutoSize = true }, "Checked", nameof(GeneratorOptionsViewModel.Unique));
			}
			if (viewModel.SupportsDistribution)
			{
				AddField(null, new CheckBox { Name = "chkSequential", Text = DataGeneratorSR.Sequential, AutoSize = true }, "Checked", nameof(GeneratorOptionsViewModel.SequentialDistributionMode));
				AddField(DataGeneratorSR.Seed, new NumericUpDown { Name = "edSeed", Minimum = int.MinValue, Maximum = int.MaxValue }, "Value", nameof(GeneratorOptionsViewModel.SeedValue));
				if (viewModel.GetValueDistributionView() is ValueDistributionView distributionView)
				{
					distributionView.Bind(viewModel);
					distributionView.Changed += (sender, e) => OnOptionsChanged();
					layout.Controls.Add(distributionView, 0, layout.RowCount++);
					layout.SetColumnSpan(distributionView, 2);
				}
			}
			AddFields();
			layout.ResumeLayout();
			pgOptions.SelectedObject = viewModel.Options;
		}

		/// <summary>
		/// Adds the fields of a generator's own options.
		/// </summary>
		protected virtual void AddFields()
		{
		}

		/// <summary>
		/// Adds a field: the editor's property bound to the source's (the view model's, else the one
		/// given; no binding without an editor property), with its caption (none for a check box that
		/// says it).
		/// </summary>
		protected void AddField(string caption, Control editor, string editorProperty, string sourceProperty, object source = null)
		{
			int row = layout.RowCount++;
			if (caption != null)
			{
				layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
				layout.Controls.Add(editor, 1, row);
			}
			else
			{
				layout.Controls.Add(editor, 0, row);
				layout.SetColumnSpan(editor, 2);
			}
			if (editorProperty == null)
			{
				return;
			}
			Binding binding = editor.DataBindings.Add(editorProperty, source ?? ViewModel, sourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
			binding.BindingComplete += (sender, e) =>
			{
				if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate && e.BindingCompleteState == BindingCompleteState.Success)
				{
					pgOptions.Refresh();
					OnOptionsChanged();
				}
			};
		}

		protected void OnOptionsChanged()
		{
			OptionsChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
