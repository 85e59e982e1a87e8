namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The controller of a schema comparison's options.
	/// </summary>
	public class SchemaComparisonOptionGroupController : CompareOptionGroupController
	{
	}
}
