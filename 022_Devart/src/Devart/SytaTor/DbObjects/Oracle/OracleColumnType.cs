using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle column's data type as the catalog gives it (ALL_TAB_COLS: DATA_TYPE, its lengths,
  /// precision and scale), written as DDL names it; and Oracle's names of the provider's column
  /// type codes (a result's schema table ProviderType).
  /// </summary>
  public class OracleColumnType : IDbDataType
  {
    private static readonly HashSet<string> KnownTypes = new HashSet<string>
    {
      "NUMBER", "FLOAT", "BINARY_FLOAT", "BINARY_DOUBLE", "CHAR", "NCHAR", "VARCHAR2", "NVARCHAR2", "VARCHAR", "RAW", "LONG", "LONG RAW",
      "DATE", "TIMESTAMP", "TIMESTAMP WITH TIME ZONE", "TIMESTAMP WITH LOCAL TIME ZONE", "INTERVAL YEAR TO MONTH", "INTERVAL DAY TO SECOND",
      "CLOB", "NCLOB", "BLOB", "BFILE", "ROWID", "UROWID"
    };

    private static readonly Regex Precisions = new Regex(@"\s*\(\s*\d+\s*\)");

    private readonly string typeText;

    /// <summary>
    /// The type of a catalog row: DATA_TYPE ("TIMESTAMP(6) WITH TIME ZONE" gives the name
    /// "TIMESTAMP WITH TIME ZONE" of precision 6), its owner for a user-defined type, DATA_LENGTH,
    /// DATA_PRECISION, DATA_SCALE, CHAR_LENGTH and CHAR_USED ("C" for character semantics).
    /// </summary>
    public OracleColumnType(string dataType, string owner, int dataLength, int? precision, int? scale, int charLength, string charUsed)
    {
      Name = Precisions.Replace(dataType ?? string.Empty, string.Empty);
      Owner = owner;
      DataLength = dataLength;
      CharUsed = charUsed == "C";
      Length = CharUsed || Name == "NCHAR" || Name == "NVARCHAR2" ? charLength : dataLength;
      Scale = scale;
      Match fraction = Regex.Match(dataType ?? string.Empty, @"\((\d+)\)");
      // A TIMESTAMP's or INTERVAL's precision is in its name (the catalog keeps its fraction as the
      // scale); a FLOAT's and NUMBER's is DATA_PRECISION.
      Precision = Name.StartsWith("TIMESTAMP") || Name.StartsWith("INTERVAL")
        ? (fraction.Success ? int.Parse(fraction.Groups[1].Value, CultureInfo.InvariantCulture) : precision)
        : precision;
      typeText = dataType;
    }

    public string Name { get; }

    /// <summary>
    /// The owner of a user-defined type; null for Oracle's own.
    /// </summary>
    public string Owner { get; }

    /// <summary>
    /// The length in the column's semantics: characters for character semantics and the national
    /// types, bytes otherwise.
    /// </summary>
    public int Length { get; set; }

    /// <summary>
    /// The length in bytes; -1 when the catalog gives none.
    /// </summary>
    public int DataLength { get; }

    public int? Precision { get; set; }

    public int? Scale { get; set; }

    public bool CharUsed { get; }

    /// <summary>
    /// One of Oracle's own types.
    /// </summary>
    public bool IsKnownType => Owner == null && KnownTypes.Contains(Name);

    public bool IsNumeric => Name == "NUMBER" || Name == "FLOAT" || Name == "BINARY_FLOAT" || Name == "BINARY_DOUBLE";

    public bool IsBinary => Name == "RAW" || Name == "LONG RAW" || Name == "BLOB";

    public bool IsText => Name == "CLOB" || Name == "NCLOB" || Name == "LONG";

    public bool IsString => Name == "CHAR" || Name == "NCHAR" || Name == "VARCHAR2" || Name == "NVARCHAR2" || Name == "VARCHAR";

    public bool IsBlob => Name == "BLOB" || Name == "CLOB" || Name == "NCLOB" || Name == "BFILE";

    /// <summary>
    /// A whole number: INTEGER, or a NUMBER of scale 0.
    /// </summary>
    public bool IsInteger => Name == "INTEGER" || Name == "NUMBER" && Scale == 0;

    public bool IsFloat => Name == "FLOAT" || Name == "BINARY_FLOAT" || Name == "BINARY_DOUBLE";

    /// <summary>
    /// A date and time without a zone: DATE, TIMESTAMP and TIMESTAMP WITH LOCAL TIME ZONE (shown in
    /// the session's zone).
    /// </summary>
    public bool IsDateTime => Name == "DATE" || Name == "TIMESTAMP" || Name == "TIMESTAMP WITH LOCAL TIME ZONE";

    public bool IsDateTimeOffset => Name == "TIMESTAMP WITH TIME ZONE";

    public bool IsTimeSpan => Name == "INTERVAL DAY TO SECOND" || Name == "INTERVAL YEAR TO MONTH";

    public bool IsLogical => Name == "BOOLEAN";

    public static explicit operator string(OracleColumnType type)
    {
      return type?.Name;
    }

    /// <summary>
    /// The type of a name alone (no owner, lengths, precision or scale).
    /// </summary>
    public static explicit operator OracleColumnType(string name)
    {
      return name == null ? null : new OracleColumnType(name, null, 0, null, null, 0, null);
    }

    /// <summary>
    /// The type as a column's definition writes it (ToString).
    /// </summary>
    public string GetTypeString() => ToString();

    /// <summary>
    /// The type as a column's definition writes it: "NUMBER(8,2)", "VARCHAR2(30)", "VARCHAR2(10
    /// CHAR)", "TIMESTAMP(6) WITH TIME ZONE"; a user-defined type by its name (owner given
    /// apart).
    /// </summary>
    public override string ToString()
    {
      string p = Precision?.ToString(CultureInfo.InvariantCulture);
      switch (Name)
      {
        case "NUMBER":
          if (Precision == null)
          {
            return Scale == 0 ? "NUMBER(*,0)" : "NUMBER";
          }
          return Scale == null || Scale == 0 ? "NUMBER(" + p + ")" : "NUMBER(" + p + "," + Scale.Value.ToString(CultureInfo.InvariantCulture) + ")";
        case "FLOAT":
          return Precision == null ? "FLOAT" : "FLOAT(" + p + ")";
        case "CHAR":
        case "VARCHAR2":
        case "VARCHAR":
          return Name + "(" + Length.ToString(CultureInfo.InvariantCulture) + (CharUsed ? " CHAR)" : ")");
        case "NCHAR":
        case "NVARCHAR2":
        case "RAW":
        case "UROWID":
          return Name + "(" + Length.ToString(CultureInfo.InvariantCulture) + ")";
        case "TIMESTAMP":
        case "TIMESTAMP WITH TIME ZONE":
        case "TIMESTAMP WITH LOCAL TIME ZONE":
          return Precision == null ? Name : "TIMESTAMP(" + p + ")" + Name.Substring("TIMESTAMP".Length);
        case "INTERVAL YEAR TO MONTH":
        case "INTERVAL DAY TO SECOND":
          return typeText;
        default:
          return Name;
      }
    }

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
