namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A check constraint (C), its condition as the catalog keeps it; a column's NOT NULL is one
  /// (IsNotNull), which its column's definition writes.
  /// </summary>
  public class OracleCheckConstraint : OracleConstraint
  {
    public OracleCheckConstraint(string name, string condition)
      : base(name)
    {
      Condition = condition;
    }

    public string Condition { get; }

    /// <summary>
    /// The condition is only a column's "IS NOT NULL".
    /// </summary>
    public bool IsNotNull => Columns.Count == 1 && System.Text.RegularExpressions.Regex.IsMatch(Condition ?? string.Empty,
      @"^\s*""?" + System.Text.RegularExpressions.Regex.Escape(Columns[0]) + @"""?\s+IS\s+NOT\s+NULL\s*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

    public override bool IsIncluded(OracleDdlOptions options)
    {
      return IsNotNull ? options.NotNullConstraints : options.CheckConstraints;
    }

    public override string GetBody(OracleDdlOptions options)
    {
      return "CHECK (" + Condition?.Trim() + ")";
    }
  }
}
