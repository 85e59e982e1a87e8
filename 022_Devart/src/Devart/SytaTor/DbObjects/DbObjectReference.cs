namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A schema object (or a column of one) that a privilege is granted on.
  /// </summary>
  public class DbObjectReference : IDbObject
  {
    public DbObjectReference(string schema, string name, string column, string objectType, string ownerObjectType)
    {
      Schema = schema;
      Name = name;
      Column = column;
      ObjectType = objectType;
      OwnerObjectType = ownerObjectType;
    }

    public string Schema { get; }

    string IDbObject.Owner => Schema;

    IDataConnectionSupport IDbObject.ConnectionSupport => null;

    public string Name { get; }

    /// <summary>
    /// The column's name for a column, else null.
    /// </summary>
    public string Column { get; }

    /// <summary>
    /// "Table", "View", … as the object nodes name it; "Column" for a column.
    /// </summary>
    public string ObjectType { get; }

    /// <summary>
    /// For a column, its table's (or view's) type.
    /// </summary>
    public string OwnerObjectType { get; }

    public string FullName => Column == null ? Schema + "." + Name : Schema + "." + Name + "." + Column;

    public IDbObjectModel ModelInfo => null;

    public IServerInformation ServerInformation => null;

    public string GetDdlText(ISchemaComparisonOptions options) => string.Empty;
  }
}
