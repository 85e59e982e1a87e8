namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A comparison whose source schemas are mapped to target schemas.
	/// </summary>
	public interface ISchemaMappingProvider
	{
		ISchemaMapping SchemaMapping { get; set; }
	}
}
