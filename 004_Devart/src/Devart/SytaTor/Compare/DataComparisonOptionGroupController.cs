namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The controller of a data comparison's options.
	/// </summary>
	public class DataComparisonOptionGroupController : CompareOptionGroupController
	{
	}
}
