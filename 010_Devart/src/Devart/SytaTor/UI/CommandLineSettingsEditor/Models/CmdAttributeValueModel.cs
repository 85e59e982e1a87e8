namespace Devart.SytaTor.UI.CommandLineSettingsEditor.Models
{
	/// <summary>
	/// The value editor of a command line attribute: its text as the line writes it.
	/// </summary>
	public abstract class CmdAttributeValueModel
	{
		protected CmdAttributeValueModel(CmdEditorBuilderModel model)
		{
			Model = model;
		}

		public CmdEditorBuilderModel Model { get; }

		public abstract object Value { get; }
	}
}
