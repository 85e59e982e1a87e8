using System.Drawing;
using Devart.Shell;

namespace Devart.SytaTor.UI.CommandLineSettingsEditor
{
	/// <summary>
	/// The command line editor of a wizard: the model's attributes, under the wizard's caption and
	/// its command's image.
	/// </summary>
	internal class CmdSettingsEditorForm : CmdEditorForm
	{
		public CmdSettingsEditorForm(CmdEditorModel model, int imageId, string caption)
			: base(model.Builder, model.Attributes)
		{
			Text = caption;
			if (ServiceManager.Images.GetImage(imageId) is Bitmap image)
			{
				Icon = Icon.FromHandle(image.GetHicon());
			}
		}
	}
}
