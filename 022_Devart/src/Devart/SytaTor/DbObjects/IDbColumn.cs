namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A table's or view's column.
  /// </summary>
  public interface IDbColumn
  {
    string Name { get; }

    IDbDataType DataType { get; }

    bool Nullable { get; }

    /// <summary>
    /// The default's expression as the catalog keeps it; null with none.
    /// </summary>
    string DefaultValue { get; }

    /// <summary>
    /// The server computes the column's values: a row is given none.
    /// </summary>
    bool IsComputed { get; }
  }
}
