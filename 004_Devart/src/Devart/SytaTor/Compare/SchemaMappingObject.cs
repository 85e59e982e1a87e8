namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// A source schema mapped to a target schema; Included tells whether the comparison takes the
	/// pair.
	/// </summary>
	public class SchemaMappingObject
	{
		public SchemaMappingObject()
		{
		}

		public SchemaMappingObject(string sourceSchema, string targetSchema)
		{
			SourceSchema = sourceSchema;
			TargetSchema = targetSchema;
			Included = true;
		}

		public string SourceSchema { get; set; }

		public string TargetSchema { get; set; }

		public bool Included { get; set; }

		public SchemaMappingObject Clone()
		{
			return new SchemaMappingObject(SourceSchema, TargetSchema) { Included = Included };
		}
	}
}
