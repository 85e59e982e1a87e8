using Devart.SytaTor.UI.CommandLineSettingsEditor.Interfaces;

namespace Devart.SytaTor.UI.CommandLineSettingsEditor.Models
{
	/// <summary>
	/// An attribute's value edited in a dialog (the converter's), which the value's button opens.
	/// </summary>
	public class CmdAttributeButtonEditValueModel : CmdAttributeValueModel
	{
		private readonly IAttributeDialogValueConverter converter;

		public CmdAttributeButtonEditValueModel(CmdEditorBuilderModel model, IAttributeDialogValueConverter converter)
			: base(model)
		{
			this.converter = converter;
		}

		public override object Value => converter.GetValueFromModel(Model);

		/// <summary>
		/// Opens the dialog; its value goes to the model unless it is cancelled.
		/// </summary>
		public bool Edit()
		{
			if (!converter.GetDialogValue(out object value, Model))
			{
				return false;
			}
			converter.SetValueToModel(Model, value);
			return true;
		}
	}
}
