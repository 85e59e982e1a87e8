using System.Collections.Generic;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An index of a table (ALL_INDEXES), its columns or expressions in order (ALL_IND_COLUMNS,
  /// ALL_IND_EXPRESSIONS), each with DESC when descending.
  /// </summary>
  public class OracleIndex
  {
    private readonly List<(bool IsExpression, bool Descending)> columnKinds = new List<(bool IsExpression, bool Descending)>();

    public OracleIndex(string owner, string name, bool isUnique, bool isBitmap, string tablespace)
    {
      Owner = owner;
      Name = name;
      IsUnique = isUnique;
      IsBitmap = isBitmap;
      Tablespace = tablespace;
    }

    public string Owner { get; }

    public string Name { get; }

    public bool IsUnique { get; }

    public bool IsBitmap { get; }

    public string Tablespace { get; }

    /// <summary>
    /// The columns' names in order (an expression's text for a function-based one).
    /// </summary>
    public List<string> Columns { get; } = new List<string>();

    public void AddColumn(string column, bool isExpression, bool descending)
    {
      Columns.Add(column);
      columnKinds.Add((isExpression, descending));
    }

    /// <summary>
    /// CREATE INDEX on the table, as the options have it.
    /// </summary>
    public string GetCreateStatement(OracleTable table, OracleDdlOptions options)
    {
      return "CREATE " + (IsUnique ? "UNIQUE " : IsBitmap ? "BITMAP " : string.Empty) + "INDEX " + options.Name(Owner, Name)
        + " ON " + options.Name(table.Owner, table.Name) + " (" + string.Join(", ", ColumnTexts(options)) + ")"
        + (options.Tablespaces && !string.IsNullOrEmpty(Tablespace) ? " TABLESPACE " + options.Identifier(Tablespace) : string.Empty);
    }

    private IEnumerable<string> ColumnTexts(OracleDdlOptions options)
    {
      for (int i = 0; i < Columns.Count; i++)
      {
        yield return (columnKinds[i].IsExpression ? Columns[i].Trim() : options.Identifier(Columns[i])) + (columnKinds[i].Descending ? " DESC" : string.Empty);
      }
    }
  }
}
