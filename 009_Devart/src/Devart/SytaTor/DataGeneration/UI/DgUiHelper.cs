using Devart.SytaTor.DataGeneration.Interfaces;

namespace Devart.SytaTor.DataGeneration.UI
{
	/// <summary>
	/// The texts of the data generator's wizards.
	/// </summary>
	internal class DgUiHelper : IDgUiHelper
	{
		public string OptionsPageDescription => DataGeneratorSR.DataPopulationOptionsPageDescription;
	}
}
