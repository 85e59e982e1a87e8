using System.Windows.Forms;

namespace Devart.Shell.Compare
{
	public static class DialogHelper
	{
		/// <summary>
		/// Shows the form as a modal dialog owned by the application's active form, if there is one,
		/// so the dialog stays above it.
		/// </summary>
		public static DialogResult ShowDialog(Form form)
		{
			Form owner = Form.ActiveForm;
			if (owner != null && owner != form)
				return form.ShowDialog(owner);
			return form.ShowDialog();
		}
	}
}
