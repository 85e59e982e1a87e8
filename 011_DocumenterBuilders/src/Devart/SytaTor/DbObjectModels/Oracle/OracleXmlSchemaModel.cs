namespace Devart.SytaTor.DbObjectModels.Oracle
{
	/// <summary>
	/// A registered XML schema; its document is kept in the text cache.
	/// </summary>
	public class OracleXmlSchemaModel : DbObjectModel
	{
		public OracleXmlSchemaModel(ObjectModelName name, ILocation location)
			: base(name, location, DbObjectType.XmlSchema)
		{
		}

		public string SchemaUrl { get; set; }

		public bool IsLocal { get; set; }

		public bool IsGentypes { get; set; }

		public bool IsGenbean { get; set; }

		public bool IsGentables { get; set; }

		public bool IsForce { get; set; }

		public string Document { get; set; }
	}
}
