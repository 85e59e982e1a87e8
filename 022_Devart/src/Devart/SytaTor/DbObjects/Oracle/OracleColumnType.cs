using System.Data;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// Oracle's names of the provider's column type codes (a result's schema table ProviderType).
  /// </summary>
  public static class OracleColumnType
  {
    /// <summary>
    /// The type's name, the given name for a code that has none ("" by default).
    /// </summary>
    public static string GetTypeName(string defaultName, int type)
    {
      switch ((DbType)type)
      {
        case DbType.String:
        case DbType.AnsiString:
          return "VARCHAR2";
        case DbType.StringFixedLength:
        case DbType.AnsiStringFixedLength:
          return "CHAR";
        case DbType.Decimal:
        case DbType.Double:
        case DbType.Single:
        case DbType.Int16:
        case DbType.Int32:
        case DbType.Int64:
          return "NUMBER";
        case DbType.Date:
        case DbType.DateTime:
          return "DATE";
        case DbType.Binary:
          return "BLOB";
        default:
          return defaultName;
      }
    }
  }
}
