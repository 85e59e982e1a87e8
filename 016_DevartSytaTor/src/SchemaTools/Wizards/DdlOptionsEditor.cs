using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Devart.Shell.Common.OptionGroup;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// The shown options of an option group (the yes/no options its StringResource names), each
	/// checked as the group holds it; its FullDescription is the item's tooltip.
	/// </summary>
	internal class DdlOptionsEditor : CheckedListBox
	{
		private readonly ToolTip toolTip = new ToolTip();
		private List<OptionInfo> options = new List<OptionInfo>();
		private IOptionGroup group;

		public DdlOptionsEditor()
		{
			CheckOnClick = true;
			IntegralHeight = false;
			MouseMove += (sender, e) =>
			{
				int index = IndexFromPoint(e.Location);
				string description = index >= 0 ? options[index].Description : string.Empty;
				if (toolTip.GetToolTip(this) != description)
				{
					toolTip.SetToolTip(this, description);
				}
			};
		}

		/// <summary>
		/// Shows the group's options.
		/// </summary>
		public void LoadFrom(IOptionGroup optionGroup)
		{
			group = optionGroup;
			options = OptionGroupInfo.FromType(optionGroup.GetType()).Options.Where(o => o.Type == typeof(bool) && o.Name != o.Id).ToList();
			Items.Clear();
			foreach (OptionInfo option in options)
			{
				Items.Add(option.Name, optionGroup.GetValue<bool>(option.Id));
			}
		}

		/// <summary>
		/// Gives the group the values checked.
		/// </summary>
		public void SaveTo()
		{
			for (int i = 0; i < options.Count; i++)
			{
				group.SetValue(options[i].Id, GetItemChecked(i));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
