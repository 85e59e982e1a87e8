namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// What Generate Script As writes of an object.
	/// </summary>
	public enum GeneateScriptType
	{
		Create,
		Drop,
		DropAndCreate
	}
}
