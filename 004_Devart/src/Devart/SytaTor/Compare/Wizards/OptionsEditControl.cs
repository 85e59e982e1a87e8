using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.Compare.Wizards
{
	/// <summary>
	/// Edits the options of an option group: a check box for each yes/no option, a list for each
	/// choice, a text box for the others, a "..." button where the controller has its own editor.
	/// The controller (when given) names the options and says which are shown and enabled; a
	/// change goes through it, and the options it says the change touched are shown again.
	/// </summary>
	public class OptionsEditControl : UserControl
	{
		private readonly TableLayoutPanel tlpOptions = new TableLayoutPanel { Name = "tlpOptions", Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3 };
		private readonly Panel pnOptions = new Panel { Name = "pnOptions", Dock = DockStyle.Fill, AutoScroll = true };
		private readonly Label lbDescription = new Label { Name = "lbDescription", Dock = DockStyle.Bottom, Height = 48, Visible = false };
		private readonly List<OptionEditor> editors = new List<OptionEditor>();
		private IOptionGroup group;
		private IOptionGroupController controller;
		private object context;
		private bool updating;

		public OptionsEditControl()
		{
			tlpOptions.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tlpOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			tlpOptions.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			pnOptions.Controls.Add(tlpOptions);
			Controls.Add(pnOptions);
			Controls.Add(lbDescription);
		}

		/// <summary>
		/// An option's value was changed by the user (its name).
		/// </summary>
		public event EventHandler<EventArgs<string>> OptionChanged;

		/// <summary>
		/// Whether the focused option's description shows under the options.
		/// </summary>
		public bool ShowDescriptions
		{
			get => lbDescription.Visible;
			set => lbDescription.Visible = value;
		}

		public IOptionGroup Options => group;

		/// <summary>
		/// The options not shown (another page edits them).
		/// </summary>
		public ICollection<string> HiddenOptions { get; } = new List<string>();

		/// <summary>
		/// The option controller registered under that name, null when there is none.
		/// </summary>
		public static IOptionGroupController ResolveController(IIocContainer container, string name)
		{
			try
			{
				return container.Resolve<IOptionGroupController>(name);
			}
			catch (Devart.IoC.IocException)
			{
				return null;
			}
		}

		/// <summary>
		/// Shows the group's options; the controller and its context may be null.
		/// </summary>
		public void LoadOptions(IOptionGroup optionGroup, IOptionGroupController optionGroupController, object optionContext)
		{
			group = optionGroup;
			controller = optionGroupController;
			context = optionContext;
			tlpOptions.SuspendLayout();
			tlpOptions.Controls.Clear();
			tlpOptions.RowStyles.Clear();
			editors.Clear();
			int row = 0;
			foreach (OptionInfo option in OptionGroupInfo.FromType(optionGroup.GetType()).Options.Where(o => !HiddenOptions.Contains(o.Id)))
			{
				var editor = new OptionEditor(option);
				CreateEditor(editor, row++);
				editors.Add(editor);
			}
			tlpOptions.RowCount = row;
			tlpOptions.ResumeLayout();
			UpdateOptions();
		}

		/// <summary>
		/// Shows the options again: their values, and whether each is shown and enabled.
		/// </summary>
		public void UpdateOptions()
		{
			if (group == null)
			{
				return;
			}
			updating = true;
			try
			{
				foreach (OptionEditor editor in editors)
				{
					UpdateEditor(editor);
				}
			}
			finally
			{
				updating = false;
			}
		}

		private void CreateEditor(OptionEditor editor, int row)
		{
			string text = controller?.GetDisplayText(context, group, editor.Option.Id);
			if (string.IsNullOrEmpty(text))
			{
				text = editor.Option.Name;
			}
			Type type = editor.Option.Type;
			if (type == typeof(bool))
			{
				var checkBox = new CheckBox { Name = editor.Option.Id, Text = text, AutoSize = true };
				checkBox.CheckedChanged += (s, e) => OnEditorChanged(editor, checkBox.Checked);
				editor.Control = checkBox;
				tlpOptions.Controls.Add(checkBox, 0, row);
				tlpOptions.SetColumnSpan(checkBox, 3);
			}
			else
			{
				editor.Label = new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
				tlpOptions.Controls.Add(editor.Label, 0, row);
				if (type.IsEnum)
				{
					var comboBox = new ComboBox { Name = editor.Option.Id, DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
					comboBox.Items.AddRange(Enum.GetValues(type).Cast<object>().ToArray());
					comboBox.SelectedIndexChanged += (s, e) => OnEditorChanged(editor, comboBox.SelectedItem);
					editor.Control = comboBox;
				}
				else
				{
					var textBox = new TextBox { Name = editor.Option.Id, Dock = DockStyle.Fill };
					textBox.Validated += (s, e) => OnEditorChanged(editor, ConvertText(textBox.Text, type));
					editor.Control = textBox;
				}
				tlpOptions.Controls.Add(editor.Control, 1, row);
			}
			if (controller != null && controller.HasSpecialEditor(context, group, editor.Option.Id))
			{
				editor.EditButton = new Button { Text = CompareSR.BrowseButton, AutoSize = true };
				editor.EditButton.Click += (s, e) => EditOption(editor);
				if (editor.Control is TextBox textBox)
				{
					textBox.ReadOnly = true;
				}
				else if (editor.Control is CheckBox)
				{
					tlpOptions.SetColumnSpan(editor.Control, 2);
				}
				tlpOptions.Controls.Add(editor.EditButton, 2, row);
			}
			editor.Control.Enter += (s, e) => lbDescription.Text = controller?.GetDescription(context, group, editor.Option.Id) ?? editor.Option.Description;
		}

		private void UpdateEditor(OptionEditor editor)
		{
			string id = editor.Option.Id;
			bool visible = controller?.IsVisible(context, group, id) ?? group.IsOptionSupported(id);
			bool enabled = controller?.IsEnabled(context, group, id) ?? true;
			object value = controller != null ? controller.GetValue(context, group, id) : group.GetValue(id);
			editor.Control.Visible = visible;
			editor.Control.Enabled = enabled;
			if (editor.Label != null)
			{
				editor.Label.Visible = visible;
				editor.Label.Enabled = enabled;
			}
			if (editor.EditButton != null)
			{
				editor.EditButton.Visible = visible;
				editor.EditButton.Enabled = enabled;
			}
			switch (editor.Control)
			{
				case CheckBox checkBox:
					checkBox.Checked = value is bool b && b;
					break;
				case ComboBox comboBox:
					comboBox.SelectedItem = value;
					break;
				case TextBox textBox:
					textBox.Text = Convert.ToString(value);
					break;
			}
		}

		private void OnEditorChanged(OptionEditor editor, object value)
		{
			if (updating)
			{
				return;
			}
			string id = editor.Option.Id;
			if (value == null || Equals(value, group.GetValue(id)))
			{
				return;
			}
			var optionsToRefresh = new List<string>();
			if (controller != null)
			{
				if (!controller.OnValueChanging(context, group, id, value, optionsToRefresh)
					|| !controller.SetValue(context, group, id, value, optionsToRefresh))
				{
					UpdateOptions();
					return;
				}
			}
			else
			{
				group.SetValue(id, value);
			}
			UpdateOptions();
			OptionChanged?.Invoke(this, new EventArgs<string>(id));
		}

		private void EditOption(OptionEditor editor)
		{
			var optionsToRefresh = new List<string>();
			if (controller.Edit(context, group, editor.Option.Id, optionsToRefresh))
			{
				UpdateOptions();
				OptionChanged?.Invoke(this, new EventArgs<string>(editor.Option.Id));
			}
		}

		/// <summary>
		/// The text as the option's type; null (no change) when it isn't one.
		/// </summary>
		private static object ConvertText(string text, Type type)
		{
			try
			{
				return Convert.ChangeType(text, type);
			}
			catch (FormatException)
			{
				return null;
			}
			catch (OverflowException)
			{
				return null;
			}
			catch (InvalidCastException)
			{
				return null;
			}
		}

		private class OptionEditor
		{
			public OptionEditor(OptionInfo option)
			{
				Option = option;
			}

			public OptionInfo Option { get; }

			public Control Control { get; set; }

			public Label Label { get; set; }

			public Button EditButton { get; set; }
		}
	}
}
