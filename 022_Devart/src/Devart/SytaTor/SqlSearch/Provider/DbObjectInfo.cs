namespace Devart.SytaTor.SqlSearch.Provider
{
  /// <summary>
  /// A found object: its schema, its parent (the table of a column, the package of a routine), its
  /// name and type, the parent's type, and where the match is (a source line, a row's values).
  /// </summary>
  public class DbObjectInfo
  {
    private readonly ISchemaObjectNameConverter nameConverter;

    public DbObjectInfo(string schema, string parent, string name, string type, string ownerType, string details, ISchemaObjectNameConverter nameConverter)
    {
      Schema = schema;
      Parent = parent;
      Name = name;
      Type = type;
      OwnerType = ownerType;
      Details = details;
      this.nameConverter = nameConverter;
    }

    public string Schema { get; }

    public string Parent { get; }

    public string Name { get; }

    public string Type { get; }

    public string OwnerType { get; }

    public string Details { get; }

    /// <summary>
    /// The qualified name, quoted where needed: schema, parent, name.
    /// </summary>
    public string FullName => nameConverter.Build(Schema, Parent, Name);
  }
}
