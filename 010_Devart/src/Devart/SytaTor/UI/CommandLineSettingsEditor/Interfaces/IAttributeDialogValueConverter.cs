namespace Devart.SytaTor.UI.CommandLineSettingsEditor.Interfaces
{
	/// <summary>
	/// Carries an attribute's value between a command line editor's model and the dialog that
	/// edits it.
	/// </summary>
	public interface IAttributeDialogValueConverter
	{
		object GetValueFromModel(CmdEditorBuilderModel model);

		void SetValueToModel(CmdEditorBuilderModel model, object value);

		bool GetDialogValue(out object newValue, CmdEditorBuilderModel model);
	}
}
