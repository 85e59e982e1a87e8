using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Devart.Shell;
using Devart.SytaTor.Utils;

namespace Devart.SytaTor.SqlSearch.Provider
{
  /// <summary>
  /// The search behind the Search window. The provider's class runs the queries of a search
  /// (SearchOperation) through ExecuteFind-like code of its own; this base keeps the search's state
  /// and does what is the same for every provider: name matching (* and ? wildcards, else a part of
  /// the name), the full-text search over the objects' source, and the data search of a table's or
  /// view's rows.
  /// </summary>
  public abstract class DbObjectFindProvider : IDbObjectFindProvider
  {
    private const int MaxDataRows = 500;

    protected ObjectSearchOperation operation;
    protected string objectSearchPattern;
    protected ISchemaObjectNameConverter nameConverter;

    protected DbObjectFindProvider(IIocContainer container)
    {
      Container = container;
    }

    public IIocContainer Container { get; }

    public IDataConnectionSupport ConnectionSupport { get; set; }

    public FindOptions FindOptions { get; } = new FindOptions();

    protected List<string> FindTypes => operation.Types;

    protected string[] OwnerObjects => operation.Databases.ToArray();

    protected Dictionary<string, HashSet<string>> FindObjects => operation.FindObjects;

    private List<DbObjectInfo> results;

    public abstract List<string> GetSearchObjectTypes(ObjectSearchMode searchMode);

    public abstract bool IsSystemDatabase(string database);

    public abstract bool GetObjectsForDataSearch(string currentDatabase, IAsyncOperation operation, out IEnumerable<string> tables, out IEnumerable<string> views);

    public abstract string GetTypeGroupName(string type);

    public abstract IEnumerable<string> GetAvailableDatabases();

    public IList<DbObjectInfo> Search(ObjectSearchOperation searchOperation)
    {
      operation = searchOperation;
      // The pattern filters the names in a name search; the other searches look for it in the
      // source text or the rows of every object of the chosen types.
      objectSearchPattern = searchOperation.SearchMode == ObjectSearchMode.SearchModeExtended ? searchOperation.Pattern : string.Empty;
      nameConverter = ServiceManager.GetContainer(ConnectionSupport.Provider).Resolve<ISchemaObjectNameConverter>();
      results = new List<DbObjectInfo>();
      if (!ConnectionSupport.IsOpen)
      {
        ConnectionSupport.Open();
      }
      SearchOperation();
      return results;
    }

    /// <summary>
    /// Whether a column of the provider's type (code) can be searched for text.
    /// </summary>
    protected abstract bool CheckColumnType(int type);

    /// <summary>
    /// The condition on a column of the type: {0} the column, {1} the pattern.
    /// </summary>
    protected abstract string GetSubCondition(int type);

    protected abstract string GetLookForDataQuery(string tableName, DataRowCollection columns, int maxRowsCount, string whereClause);

    protected virtual void SearchOperation()
    {
      operation.StatusText = string.Empty;
    }

    protected virtual void TuneDescriber(IDbObjectDescriber describer)
    {
    }

    /// <summary>
    /// Reads the describer's objects' source text into documents (schema → group → name and text)
    /// and lists the objects.
    /// </summary>
    protected virtual void CopyToDescribedObjects(SortedList<string, SortedList<string, IList<KeyValuePair<string, string>>>> documents,
      List<IDbObject> objs, IDbObjectDescriber describer, string groupName, string schemaName)
    {
      if (!documents.TryGetValue(schemaName, out SortedList<string, IList<KeyValuePair<string, string>>> groups))
      {
        documents.Add(schemaName, groups = new SortedList<string, IList<KeyValuePair<string, string>>>());
      }
      if (!groups.TryGetValue(describer.GroupName, out IList<KeyValuePair<string, string>> texts))
      {
        groups.Add(describer.GroupName, texts = new List<KeyValuePair<string, string>>());
      }
      foreach (IDbObject dbObject in describer.DescribedObjects)
      {
        texts.Add(new KeyValuePair<string, string>(dbObject.Name, describer.GetText(dbObject)));
        objs.Add(dbObject);
      }
    }

    /// <summary>
    /// "column IN ('A', 'B')" for the schemas, or empty for none.
    /// </summary>
    protected string GetSchemaSearchString(string column, string[] schemas)
    {
      if (schemas == null || schemas.Length == 0)
      {
        return string.Empty;
      }
      return string.Format(" {0} IN ({1})", column, string.Join(", ", schemas.Select(s => "'" + nameConverter.DoubleStringQuote(s) + "'")));
    }

    /// <summary>
    /// The first call opens the list "(column = value", the next ones add "or column = value"; the
    /// caller closes it.
    /// </summary>
    protected string GetObjectSearchString(ref bool isCondition, string column, string value)
    {
      string condition = (isCondition ? " or" : " (") + column + " = " + value;
      isCondition = true;
      return condition;
    }

    /// <summary>
    /// Whether the name matches the pattern: * and % stand for any text, ? and _ for a character;
    /// a pattern without them matches a part of the name.
    /// </summary>
    protected bool IsMatch(string name, string pattern, bool matchCase)
    {
      RegexOptions options = matchCase ? RegexOptions.None : RegexOptions.IgnoreCase;
      if (pattern.IndexOfAny(new[] { '*', '%', '?', '_' }) < 0)
      {
        return Contains(name, pattern, matchCase);
      }
      string expression = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("%", ".*").Replace("\\?", ".").Replace("_", ".") + "$";
      return Regex.IsMatch(name, expression, options);
    }

    private static bool Contains(string text, string part, bool matchCase)
    {
      return text.IndexOf(part, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// Whether the text (a source line, a value) holds the search's pattern.
    /// </summary>
    private bool HoldsPattern(string text)
    {
      return Contains(text, operation.Pattern, FindOptions.MatchCase);
    }

    protected void AddResult(string schema, string parent, string ownerType, string name, string type)
    {
      results.Add(new DbObjectInfo(schema, parent, name, type, ownerType, null, nameConverter));
    }

    /// <summary>
    /// Finds the pattern in the source text of the objects found, by type: each line that holds it
    /// is a result.
    /// </summary>
    protected void FullTextSearch(List<DbObjectInfo> searchResults)
    {
      var documents = new SortedList<string, SortedList<string, IList<KeyValuePair<string, string>>>>();
      IDbObjectManager manager = ServiceManager.GetContainer(ConnectionSupport.Provider).Resolve<IDbObjectCache>().GetManager(ConnectionSupport);
      foreach (var group in searchResults.GroupBy(r => (r.Schema, r.Type)))
      {
        if (operation.CancelRequested)
        {
          return;
        }
        IDbObjectDescriber describer = ServiceManager.GetContainer(ConnectionSupport.Provider).Resolve<IDbObjectDescriber>(ConnectionSupport);
        describer.GroupName = group.Key.Type;
        TuneDescriber(describer);
        foreach (DbObjectInfo info in group.GroupBy(r => r.Name).Select(g => g.First()))
        {
          describer.DescribedObjects.Add(manager.CreateObjectByType(nameConverter.Build(info.Schema, info.Name), false, false, false, describer.GroupName));
        }
        CopyToDescribedObjects(documents, new List<IDbObject>(), describer, group.Key.Type, group.Key.Schema);
      }

      foreach (var schema in documents)
      {
        foreach (var group in schema.Value)
        {
          foreach (KeyValuePair<string, string> document in group.Value.Where(d => d.Value != null))
          {
            string[] lines = document.Value.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
              if (HoldsPattern(lines[i]))
              {
                operation.StatusBarText(schema.Key, document.Key, true);
                results.Add(new DbObjectInfo(schema.Key, null, document.Key, group.Key, null, string.Format(CommonServicesSR.SqlSearchLine, i + 1, lines[i].Trim()), nameConverter));
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Finds the pattern in the text columns of the table's or view's rows (the first 500 that
    /// match), in the object's schema: each row is a result, with the columns that hold it.
    /// </summary>
    protected void LookForData(DbObjectInfo objectInfo, string database)
    {
      string tableName = nameConverter.Build(objectInfo.Name);
      IDbCommand command = operation.GetCommand(objectInfo.Schema ?? database);
      command.CommandText = "SELECT * FROM " + tableName + " WHERE 1 = 0";
      DataTable schema;
      using (IDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
      {
        schema = reader.GetSchemaTable();
      }

      List<string> columns = new List<string>();
      List<string> conditions = new List<string>();
      string pattern = "%" + nameConverter.DoubleStringQuote(operation.Pattern.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_")) + "%";
      foreach (DataRow column in schema.Rows)
      {
        int type = Convert.ToInt32(column[SchemaTableColumn.ProviderType]);
        if (CheckColumnType(type))
        {
          string columnName = (string)column[SchemaTableColumn.ColumnName];
          columns.Add(columnName);
          conditions.Add(string.Format(GetSubCondition(type), nameConverter.Build(columnName), FindOptions.MatchCase ? pattern : pattern.ToUpperInvariant()));
        }
      }
      if (conditions.Count == 0)
      {
        return;
      }

      command.CommandText = GetLookForDataQuery(tableName, schema.Rows, MaxDataRows, "WHERE (" + string.Join(" OR ", conditions) + ")");
      using (IDataReader reader = command.ExecuteReader())
      {
        while (reader.Read() && !operation.CancelRequested)
        {
          IEnumerable<string> matches = columns.Where(c => !reader.IsDBNull(reader.GetOrdinal(c)) && HoldsPattern(Convert.ToString(reader.GetValue(reader.GetOrdinal(c)))))
            .Select(c => c + " = " + Convert.ToString(reader.GetValue(reader.GetOrdinal(c))));
          results.Add(new DbObjectInfo(objectInfo.Schema, null, objectInfo.Name, objectInfo.Type, null, string.Join(", ", matches), nameConverter));
        }
      }
    }
  }
}
