using Devart.SytaTor.DataGeneration.Interfaces;
using Devart.SytaTor.DataGeneration.Oracle.EditingControls;

namespace Devart.SytaTor.DataGeneration.Oracle.Views
{
	/// <summary>
	/// The view model of INTERVAL DAY TO SECOND columns' generator options (DSIntervalOptionsViewModel).
	/// </summary>
	internal class DSIntervalGeneratorViewModel : DSIntervalOptionsViewModel
	{
		public DSIntervalGeneratorViewModel(IGeneratorOptions options)
			: base(options)
		{
		}
	}
}
