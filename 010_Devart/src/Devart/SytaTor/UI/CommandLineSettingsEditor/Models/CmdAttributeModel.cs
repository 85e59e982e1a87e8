namespace Devart.SytaTor.UI.CommandLineSettingsEditor.Models
{
	/// <summary>
	/// An attribute of the command line editor: its key, its name shown, whether it is written.
	/// </summary>
	public class CmdAttributeModel
	{
		public CmdAttributeModel(string attributeKey, string name, bool enabled)
		{
			AttributeKey = attributeKey;
			Name = name;
			Enabled = enabled;
		}

		public string AttributeKey { get; }

		public string Name { get; }

		public bool Enabled { get; set; }

		/// <summary>
		/// The attribute's tooltip in the editor, when a command gives one.
		/// </summary>
		public string CustomAttributeToolTip { get; set; }

		public override string ToString() => Name;
	}
}
