using System.Linq;

namespace Devart.SytaTor.SqlSearch.Provider
{
  /// <summary>
  /// The Database Explorer's node of a found object (a column's, index's or constraint's table).
  /// </summary>
  public interface IDbObjectProvider
  {
    IDbObject GetObject(IDataConnectionSupport connection, DbObjectInfo info);
  }

  internal class DbObjectProvider : IDbObjectProvider
  {
    private static readonly string[] Members = { "Column", "Index", "CheckConstraint", "UniqueKey", "Primary", "ForeignKey" };

    public IDbObject GetObject(IDataConnectionSupport connection, DbObjectInfo info)
    {
      bool member = Members.Contains(info.Type) || info.Parent != null;
      return new ExplorerItem
      {
        Connection = connection.DataConnection,
        Owner = info.Schema,
        ObjectType = ToObjectType(member ? info.OwnerType ?? "Package" : info.Type),
        Name = member ? info.Parent : info.Name
      };
    }

    /// <summary>
    /// The explorer folder's ALL_OBJECTS type: "MaterializedView" gives "MATERIALIZED VIEW"; types
    /// and bodies go to their spec's folder.
    /// </summary>
    private static string ToObjectType(string type)
    {
      switch (type)
      {
        case "PackageBody":
          return "PACKAGE";
        case "ObjectType":
        case "ArrayType":
        case "TableType":
        case "TypeBody":
          return "TYPE";
        default:
          return string.Concat(type.Select((c, i) => i > 0 && char.IsUpper(c) ? " " + c : c.ToString())).ToUpperInvariant();
      }
    }
  }
}
