namespace Devart.SytaTor.DataGeneration.Interfaces
{
	/// <summary>
	/// The provider's texts of the data generator's wizards.
	/// </summary>
	public interface IDgUiHelper
	{
		/// <summary>
		/// The description of the data population wizard's options page.
		/// </summary>
		string OptionsPageDescription { get; }
	}
}
