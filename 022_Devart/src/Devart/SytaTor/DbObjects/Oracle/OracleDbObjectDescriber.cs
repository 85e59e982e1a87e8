/*
 * Fetches the stored source text of one Oracle object through the connection. The object's type
 * name picks the path: a view's query comes back as a single scalar, while a stored code unit's
 * text is rebuilt by joining its ALL_SOURCE rows in LINE order. Types missing from the map yield
 * null, so callers can treat them as having no text.
 */
using System.Collections.Generic;
using System.Text;
using Devart.SytaTor.SqlSearch.Provider;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The source text of Oracle objects: a view's query (ALL_VIEWS), a code unit's lines
  /// (ALL_SOURCE); other objects have none.
  /// </summary>
  internal class OracleDbObjectDescriber : IDbObjectDescriber
  {
    /// <summary>
    /// Maps object type names to the TYPE values used by ALL_SOURCE. ObjectType, ArrayType and
    /// TableType all map to the catalog's TYPE, so each kind's spec is read the same way.
    /// </summary>
    private static readonly Dictionary<string, string> SourceTypes = new Dictionary<string, string>
    {
      { "Procedure", "PROCEDURE" }, { "Function", "FUNCTION" }, { "Trigger", "TRIGGER" }, { "Package", "PACKAGE" },
      { "PackageBody", "PACKAGE BODY" }, { "ObjectType", "TYPE" }, { "ArrayType", "TYPE" }, { "TableType", "TYPE" }, { "TypeBody", "TYPE BODY" }
    };

    private readonly IDataConnectionSupport connection;

    public OracleDbObjectDescriber(IDataConnectionSupport connection)
    {
      this.connection = connection;
    }

    public string GroupName { get; set; }

    public IList<IDbObject> DescribedObjects { get; } = new List<IDbObject>();

    public string GetText(IDbObject dbObject)
    {
      OracleDbObject oracleObject = (OracleDbObject)dbObject;
      if (oracleObject.ObjectType == "View")
      {
        return QueryHelper.ExecuteScalar(connection, "SELECT TEXT FROM ALL_VIEWS WHERE OWNER = :owner AND VIEW_NAME = :name", null,
          ("owner", oracleObject.Owner), ("name", oracleObject.Name)) as string;
      }
      if (!SourceTypes.TryGetValue(oracleObject.ObjectType, out string type))
      {
        return null;
      }
      // Rows are appended exactly as stored, with nothing added between them, so the text keeps
      // whatever line endings the catalog holds.
      StringBuilder text = new StringBuilder();
      QueryHelper.ExecuteReader(connection, "SELECT TEXT FROM ALL_SOURCE WHERE OWNER = :owner AND NAME = :name AND TYPE = :type ORDER BY LINE", reader =>
      {
        while (reader.Read())
        {
          text.Append(reader.GetString(0));
        }
      }, null, ("owner", oracleObject.Owner), ("name", oracleObject.Name), ("type", type));
      // No rows gives null rather than an empty string, the same result as an unsupported type.
      return text.Length == 0 ? null : text.ToString();
    }
  }
}
