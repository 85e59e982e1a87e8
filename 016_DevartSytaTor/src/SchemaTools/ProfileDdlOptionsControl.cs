using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The Options dialog's page of the DDL options: the option groups (profiles) of the tools that
	/// write DDL, one chosen at a time, and its options. Each group is edited on the option
	/// service's copy, applied or discarded with the dialog.
	/// </summary>
	public class ProfileDdlOptionsControl : BaseOptionsControl
	{
		/// <summary>
		/// The option groups offered, in the order shown.
		/// </summary>
		protected string[] optionGroupNames;

		private readonly ComboBox cbProfile = new ComboBox { Name = "cbProfile", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly DdlOptionsEditor options = new DdlOptionsEditor { Name = "options", Dock = DockStyle.Fill };
		private int shownProfile = -1;

		public ProfileDdlOptionsControl(string[] optionGroupNames)
		{
			this.optionGroupNames = optionGroupNames;
			Controls.Add(options);
			Controls.Add(cbProfile);
			cbProfile.SelectedIndexChanged += (sender, e) => ShowProfile();
		}

		public override void LoadToControls()
		{
			cbProfile.Items.Clear();
			foreach (string name in optionGroupNames)
			{
				cbProfile.Items.Add(new ProfileItem(name));
			}
			if (cbProfile.Items.Count > 0)
			{
				cbProfile.SelectedIndex = 0;
			}
		}

		public override void ApplyChanges()
		{
			options.SaveTo();
			foreach (string name in optionGroupNames)
			{
				ServiceManager.Options.FinishEditGroup(name, true);
			}
		}

		public override void DiscardChanges()
		{
			foreach (string name in optionGroupNames)
			{
				ServiceManager.Options.FinishEditGroup(name, false);
			}
		}

		/// <summary>
		/// The profile shown keeps its checks before the next is shown; the option service gives
		/// each group one copy while it is edited.
		/// </summary>
		private void ShowProfile()
		{
			if (shownProfile >= 0)
			{
				options.SaveTo();
			}
			shownProfile = cbProfile.SelectedIndex;
			options.LoadFrom(ServiceManager.Options.StartEditGroup(optionGroupNames[shownProfile]));
		}

		/// <summary>
		/// A group by the caption its user settings option gives it.
		/// </summary>
		private class ProfileItem
		{
			private readonly string name;

			public ProfileItem(string name)
			{
				this.name = name;
			}

			public override string ToString()
			{
				UserSettingsOptionAttribute option = ServiceManager.Exports.SelectMany(t => t.GetCustomAttributes<UserSettingsOptionAttribute>()).FirstOrDefault(a => a.Key == name);
				return option == null ? name : ResourceText.Get(option.Resource, option.Name);
			}
		}
	}
}
