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

    /// <summary>
    /// One of the server's own types (not a user-defined one).
    /// </summary>
    bool IsKnownType { get; }

    bool IsInteger { get; }

    bool IsFloat { get; }

    bool IsDateTime { get; }

    /// <summary>
    /// A date and time with its zone.
    /// </summary>
    bool IsDateTimeOffset { get; }

    /// <summary>
    /// An interval.
    /// </summary>
    bool IsTimeSpan { get; }

    bool IsLogical { get; }
  }
}
