namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A constraint of an Oracle table (ALL_CONSTRAINTS, its columns ALL_CONS_COLUMNS), as DDL
  /// defines it.
  /// </summary>
  public abstract class OracleConstraint : DbConstraint, IOracleConstraint
  {
    protected OracleConstraint(string name)
      : base(name)
    {
    }

    /// <summary>
    /// The name is the server's (SYS_C…): DDL leaves it out.
    /// </summary>
    public bool IsGenerated { get; set; }

    /// <summary>
    /// Whether the options script constraints of this kind.
    /// </summary>
    public abstract bool IsIncluded(OracleDdlOptions options);

    /// <summary>
    /// The constraint's clause after its name: "PRIMARY KEY (ID)", "CHECK (…)", ….
    /// </summary>
    public abstract string GetBody(OracleDdlOptions options);

    /// <summary>
    /// The constraint as a table's definition or ALTER TABLE … ADD write it: CONSTRAINT name,
    /// its clause, DISABLE for a disabled one.
    /// </summary>
    public string GetDefinition(OracleDdlOptions options)
    {
      return (IsGenerated ? string.Empty : "CONSTRAINT " + options.Identifier(Name) + " ") + GetBody(options) + (Enabled ? string.Empty : " DISABLE");
    }

    protected string ColumnList(OracleDdlOptions options)
    {
      return "(" + string.Join(", ", Columns.ConvertAll(options.Identifier)) + ")";
    }
  }
}
