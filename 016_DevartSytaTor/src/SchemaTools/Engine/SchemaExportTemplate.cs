using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// What a schema export writes: the schema (Database) of the connection (DataConnectionModel),
	/// the objects chosen (a schema object for all of its objects; all of Database's when none are
	/// given), their rows (IncludeData), with the options (an option group of the export's).
	/// </summary>
	public class SchemaExportTemplate : ISchemaExportTemplate
	{
		public IOptionGroup Options { get; set; }

		public string Database { get; set; }

		public DataConnectionModel DataConnectionModel { get; set; }

		public IList<IDbObject> Objects { get; set; } = new List<IDbObject>();

		public bool IncludeData { get; set; } = true;
	}
}
