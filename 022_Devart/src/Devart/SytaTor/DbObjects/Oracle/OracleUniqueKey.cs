/*
 * Included as the options' PrimaryKeys or UniqueConstraints says, its body is PRIMARY KEY or
 * UNIQUE followed by its column list.
 */
namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A primary key (P) or unique constraint (U).
  /// </summary>
  public class OracleUniqueKey : OracleConstraint
  {
    public OracleUniqueKey(string name, bool isPrimaryKey)
      : base(name)
    {
      IsPrimaryKey = isPrimaryKey;
    }

    public bool IsPrimaryKey { get; }

    public override bool IsIncluded(OracleDdlOptions options)
    {
      return IsPrimaryKey ? options.PrimaryKeys : options.UniqueConstraints;
    }

    public override string GetBody(OracleDdlOptions options)
    {
      return (IsPrimaryKey ? "PRIMARY KEY " : "UNIQUE ") + ColumnList(options);
    }
  }
}
