using System.Text.RegularExpressions;
using Devart.Shell;
using Devart.SytaTor.Compare.Oracle;

namespace Devart.SytaTor.Compare
{
	/// <summary>
	/// The Oracle schema comparison: the object types it compares, and DDL compared without the
	/// schema's name before the objects' names (so objects of two differently named schemas
	/// compare equal when they are). Its options are the defaults of its option group.
	/// </summary>
	public class OracleSchemaComparison : SchemaComparison
	{
		public OracleSchemaComparison(IIocContainer container) : base(container)
		{
			SchemaMapping = new OracleSchemaMapping<SchemaComparisonObject>(container) { DatabaseComparison = this };
			var options = new OracleSchemaComparisonOptionGroup();
			options.SetDefaults();
			Options = options;
		}

		public override string[] SupportedObjectTypes => new[] { "Table", "View", "Sequence", "Synonym", "Function", "Procedure", "Package", "Trigger", "ObjectType", "MaterializedViewLog" };

		protected override string NormalizeDdl(string ddl, string schema)
		{
			string text = base.NormalizeDdl(ddl, schema);
			return string.IsNullOrEmpty(schema) ? text : Regex.Replace(text, "(?<![\\w$#\"])(\"" + Regex.Escape(schema) + "\"|" + Regex.Escape(schema) + "(?![\\w$#]))\\.", string.Empty);
		}
	}
}
