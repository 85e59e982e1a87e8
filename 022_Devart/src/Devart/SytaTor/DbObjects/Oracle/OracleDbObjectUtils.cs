using System;
using System.Data;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// What the Security Manager's objects share: the collations a user's default can be, names as
  /// DDL writes them, and catalog columns read by name.
  /// </summary>
  public static class OracleDbObjectUtils
  {
    private static readonly object[] Collations =
    {
      "USING_NLS_COMP", "BINARY", "BINARY_CI", "BINARY_AI", "GENERIC_M", "GENERIC_M_CI", "GENERIC_M_AI"
    };

    /// <summary>
    /// The collations a user's default collation can be set to (12.2 on).
    /// </summary>
    public static object[] GetCollations()
    {
      return (object[])Collations.Clone();
    }

    /// <summary>
    /// The names as a dotted name in DDL, each quoted unless it is a regular (upper-case) one.
    /// </summary>
    internal static string Quote(IIocContainer container, params string[] names)
    {
      return container.Resolve<ISchemaObjectNameConverter>().Build(names);
    }

    /// <summary>
    /// The text of the record's column of that name; null when the column is NULL or the server's
    /// view has no such column.
    /// </summary>
    internal static string GetString(IDataRecord record, string column)
    {
      object value = GetValue(record, column);
      return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    internal static object GetValue(IDataRecord record, string column)
    {
      for (int i = 0; i < record.FieldCount; i++)
      {
        if (string.Equals(record.GetName(i), column, StringComparison.OrdinalIgnoreCase))
        {
          return record.IsDBNull(i) ? null : record.GetValue(i);
        }
      }
      return null;
    }
  }
}
