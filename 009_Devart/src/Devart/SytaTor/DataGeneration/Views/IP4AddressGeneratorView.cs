using System.Windows.Forms;

namespace Devart.SytaTor.DataGeneration.Views
{
	/// <summary>
	/// The options of an IPv4 address generator: the first and the last address.
	/// </summary>
	public class IP4AddressGeneratorView : GeneratorOptionsView
	{
		protected override void AddFields()
		{
			AddField(DataGeneratorSR.From, new TextBox { Name = "edMinAddress" }, "Text", nameof(IP4AddressOptionsViewModel.MinAddress));
			AddField(DataGeneratorSR.To, new TextBox { Name = "edMaxAddress" }, "Text", nameof(IP4AddressOptionsViewModel.MaxAddress));
		}
	}
}
