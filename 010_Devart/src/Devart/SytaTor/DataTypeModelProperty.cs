namespace Devart.SytaTor
{
	/// <summary>
	/// The properties a data type is described by in the catalog.
	/// </summary>
	public enum DataTypeModelProperty
	{
		Name
	}
}
