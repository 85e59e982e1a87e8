namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A column's data type: its name and the kind of values it holds.
  /// </summary>
  public interface IDbDataType
  {
    string Name { get; }

    bool IsNumeric { get; }

    /// <summary>
    /// Raw bytes (RAW, LONG RAW, BLOB).
    /// </summary>
    bool IsBinary { get; }

    /// <summary>
    /// Character large objects (CLOB, NCLOB, LONG).
    /// </summary>
    bool IsText { get; }

    /// <summary>
    /// Character strings (CHAR, VARCHAR2 and their national twins).
    /// </summary>
    bool IsString { get; }

    /// <summary>
    /// Large objects (BLOB, CLOB, NCLOB, BFILE).
    /// </summary>
    bool IsBlob { get; }
  }
}
