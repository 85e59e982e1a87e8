using System.Collections.Generic;

namespace Devart.SytaTor.SqlSearch.Provider
{
  /// <summary>
  /// A provider's object search: the types and schemas offered, and the search itself.
  /// </summary>
  public interface IDbObjectFindProvider
  {
    IDataConnectionSupport ConnectionSupport { get; set; }

    FindOptions FindOptions { get; }

    List<string> GetSearchObjectTypes(ObjectSearchMode searchMode);

    bool IsSystemDatabase(string database);

    IEnumerable<string> GetAvailableDatabases();

    /// <summary>
    /// The schema's tables and views; false when it has none.
    /// </summary>
    bool GetObjectsForDataSearch(string currentDatabase, IAsyncOperation operation, out IEnumerable<string> tables, out IEnumerable<string> views);

    /// <summary>
    /// Runs the operation's search; gives what it found.
    /// </summary>
    IList<DbObjectInfo> Search(ObjectSearchOperation operation);
  }

  /// <summary>
  /// How a provider names its result's properties in the results list.
  /// </summary>
  public interface ISearchResultItemProvider
  {
    string GetPropertyDisplayName(string name);

    bool IsBindableProperty(string name);
  }

  /// <summary>
  /// The source text of a group of objects (their type's, or the spec's for bodies).
  /// </summary>
  public interface IDbObjectDescriber
  {
    string GroupName { get; set; }

    IList<IDbObject> DescribedObjects { get; }

    /// <summary>
    /// The object's source text, or null for an object without one.
    /// </summary>
    string GetText(IDbObject dbObject);
  }
}
