using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The editor of a constant given as text.
	/// </summary>
	public class ConstantTextEdit : BaseEdit
	{
		public ConstantTextEdit()
			: base(new TextBox())
		{
			Editor.TextChanged += (sender, e) => OnEditValueChanged();
		}

		public override object EditValue
		{
			get => Editor.Text;
			set => Editor.Text = System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
