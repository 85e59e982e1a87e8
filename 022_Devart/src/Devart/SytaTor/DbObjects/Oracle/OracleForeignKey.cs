using System.Collections.Generic;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A foreign key (R): the columns it refers to of a table's primary or unique key, and what a
  /// deleted row does to its rows (DELETE_RULE: NO ACTION, CASCADE, SET NULL).
  /// </summary>
  public class OracleForeignKey : OracleConstraint
  {
    public OracleForeignKey(string name, string referencedOwner, string referencedTable, string deleteRule)
      : base(name)
    {
      ReferencedOwner = referencedOwner;
      ReferencedTable = referencedTable;
      DeleteRule = deleteRule;
    }

    public string ReferencedOwner { get; }

    public string ReferencedTable { get; }

    public List<string> ReferencedColumns { get; } = new List<string>();

    public string DeleteRule { get; }

    public override bool IsIncluded(OracleDdlOptions options)
    {
      return options.ForeignKeys;
    }

    public override string GetBody(OracleDdlOptions options)
    {
      string text = "FOREIGN KEY " + ColumnList(options) + " REFERENCES " + options.Name(ReferencedOwner, ReferencedTable)
        + " (" + string.Join(", ", ReferencedColumns.ConvertAll(options.Identifier)) + ")";
      return DeleteRule == "CASCADE" || DeleteRule == "SET NULL" ? text + " ON DELETE " + DeleteRule : text;
    }
  }
}
