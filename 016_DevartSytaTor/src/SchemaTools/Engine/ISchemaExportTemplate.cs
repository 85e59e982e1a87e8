using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// What a schema export writes: the schema (Database) of the connection, its objects (all when
	/// none are given), their rows (IncludeData), with the options.
	/// </summary>
	public interface ISchemaExportTemplate
	{
		IOptionGroup Options { get; set; }

		string Database { get; set; }

		DataConnectionModel DataConnectionModel { get; set; }

		IList<IDbObject> Objects { get; set; }

		bool IncludeData { get; set; }
	}
}
