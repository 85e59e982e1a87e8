using System.Collections.Generic;

namespace Devart.SytaTor.SqlSearch.Provider
{
  /// <summary>
  /// What a search looks at: object names (Extended), the objects' source text (FullText), or the
  /// rows of tables and views (BySchemaName, the data search).
  /// </summary>
  public enum ObjectSearchMode
  {
    SearchModeExtended,
    SearchModeFullText,
    SearchModeBySchemaName
  }

  /// <summary>
  /// A schema's tables and views that a data search reads.
  /// </summary>
  public delegate void ObjectsForDataSearchHandler(string database, IEnumerable<string> tables, IEnumerable<string> views);

  public class FindOptions
  {
    public bool MatchCase { get; set; }
  }
}
