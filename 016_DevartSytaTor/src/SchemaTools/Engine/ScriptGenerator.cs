using System.Collections.Generic;
using Devart.SytaTor.DbObjectControllers.Oracle;
using Devart.SytaTor.DbObjects;

namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// Generate Script As: an object's DDL, read from the catalog, as the options have it.
	/// </summary>
	public static class ScriptGenerator
	{
		/// <summary>
		/// The script of the object (a DDL object, or an object node of a connection): Create (a
		/// table's foreign keys after it), Drop, or Drop and then Create. A MessageException when
		/// the catalog has no such object.
		/// </summary>
		public static string Generate(IDbObject dbObject, GeneateScriptType scriptType, ISchemaComparisonOptions options)
		{
			DbObject ddlObject = OracleDbObjectController.Describe(dbObject);
			var statements = new List<string>();
			if (scriptType != GeneateScriptType.Create)
			{
				statements.AddRange(ddlObject.GetDropStatements(options));
			}
			if (scriptType != GeneateScriptType.Drop)
			{
				statements.AddRange(ddlObject.GetCreateStatements(options));
				if (ddlObject is DbTable table)
				{
					statements.AddRange(table.GetForeignKeyStatements(options));
				}
			}
			return DbObject.Join(statements);
		}
	}
}
