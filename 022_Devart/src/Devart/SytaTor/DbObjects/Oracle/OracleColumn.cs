namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A column of an Oracle table or view (ALL_TAB_COLS), with its comment.
  /// </summary>
  public class OracleColumn : IDbColumn
  {
    public OracleColumn(string name, OracleColumnType dataType)
    {
      Name = name;
      DataType = dataType;
    }

    public string Name { get; }

    public OracleColumnType DataType { get; }

    IDbDataType IDbColumn.DataType => DataType;

    public bool Nullable { get; set; } = true;

    public string DefaultValue { get; set; }

    /// <summary>
    /// An INVISIBLE column: a query names it to read it.
    /// </summary>
    public bool IsHidden { get; set; }

    /// <summary>
    /// A virtual column: its default is the expression it is computed by.
    /// </summary>
    public bool IsVirtual { get; set; }

    bool IDbColumn.IsComputed => IsVirtual;

    /// <summary>
    /// The identity column's generation; null for another column.
    /// </summary>
    public OracleIdentityInfo IdentityInfo { get; set; }

    public string Comment { get; set; }

    /// <summary>
    /// The column as CREATE TABLE defines it: its name, type, INVISIBLE, default (or computation,
    /// or identity) and NOT NULL (named as notNull is, when it is not the server's name; left to a
    /// primary key column's key when it has none), as the options have them.
    /// </summary>
    public string GetDefinition(OracleDdlOptions options, OracleCheckConstraint notNull, bool isKeyColumn)
    {
      string text = options.Identifier(Name) + " " + (DataType.Owner == null ? DataType.ToString() : options.Name(DataType.Owner, DataType.Name))
        + (IsHidden ? " INVISIBLE" : string.Empty);
      if (IsVirtual)
      {
        return text + " GENERATED ALWAYS AS (" + DefaultValue?.Trim() + ") VIRTUAL";
      }
      if (IdentityInfo != null)
      {
        text += " " + IdentityInfo;
      }
      else if (!string.IsNullOrWhiteSpace(DefaultValue) && options.ColumnDefaults)
      {
        text += " DEFAULT " + DefaultValue.Trim();
      }
      if (notNull != null ? options.NotNullConstraints : !Nullable && !isKeyColumn && IdentityInfo == null && options.NotNullConstraints)
      {
        text += (notNull == null || notNull.IsGenerated ? string.Empty : " CONSTRAINT " + options.Identifier(notNull.Name)) + " NOT NULL"
          + (notNull == null || notNull.Enabled ? string.Empty : " DISABLE");
      }
      return text;
    }
  }
}
