/*
 * Maps an object type name to the file name of its SVG icon for HTML output, with several related
 * types sharing one icon.
 */
namespace Devart.SytaTor.Documenter
{
	public class HtmlImageProvider : IImageProvider
	{
		public virtual string GetImage(string objectType)
		{
			// Matching is exact and case-sensitive, so a name in other casing gets the folder
			// icon.
			switch (objectType)
			{
				case "CoverPage":
					return "coverpage.svg";
				case "Servers":
					return "servers.svg";
				case "Server":
					return "server.svg";
				case "Database":
				// Schema shares the database icon.
				case "Schema":
					return "database.svg";
				case "Table":
					return "table.svg";
				case "View":
					return "view.svg";
				case "Procedure":
					return "procedure.svg";
				case "Trigger":
					return "trigger.svg";
				case "Functions":
				case "Function":
				case "UdfFull":
				case "Udf":
					return "function.svg";
				case "Synonym":
					return "synonym.svg";
				case "Sequence":
					return "sequence.svg";
				case "Package":
					return "package.svg";
				case "Cluster":
					return "cluster.svg";
				case "DatabaseLink":
					return "DbLink.svg";
				case "XmlSchema":
					return "xmlschema.svg";
				case "UserTableType":
					return "usertabletype.svg";
				case "UniqueKey":
					return "uniquekey.svg";
				case "Primary":
					return "primarykey.svg";
				case "ForeignKey":
					return "foreignkey.svg";
				case "Constraint":
				case "CheckConstraint":
					return "checkconstraint.svg";
				case "Index":
				case "SpatialIndex":
					return "index.svg";
				case "Event":
					return "event.svg";
				case "User":
					return "user.svg";
				case "Roles":
				case "Role":
					return "roles.svg";
			}
			// Any unmatched type, including null, ends here and gets the generic folder icon.
			return "folder.svg";
		}
	}
}
