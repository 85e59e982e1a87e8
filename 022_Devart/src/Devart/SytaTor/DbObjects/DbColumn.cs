namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A column as a comparison keeps it: its name, type (DataType, and TypeText as a column's
  /// definition writes it: "NUMBER(8,2)"), length, precision, scale, whether it takes NULL and its
  /// default.
  /// </summary>
  public class DbColumn
  {
    public string Name { get; set; }

    public IDbDataType DataType { get; set; }

    public string TypeText { get; set; }

    public int Length { get; set; }

    public int Precision { get; set; }

    public int Scale { get; set; }

    public bool Nullable { get; set; } = true;

    public string DefaultValue { get; set; }
  }
}
