using System.Text.RegularExpressions;
using Devart.SytaTor.DbObjectModels.Oracle;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// Turns the texts of Oracle's catalog (case ignored, words one space apart) into the settings
  /// of the table models; a text not known gives the enum's default (unspecified) member.
  /// </summary>
  public static class OracleTableUtils
  {
    private static readonly Regex Spaces = new Regex(@"\s+", RegexOptions.Compiled);

    /// <summary>
    /// The target word of an INMEMORY_COMPRESSION text (its second word: DML, QUERY, CAPACITY,
    /// MEMCOMPRESS of NO MEMCOMPRESS, …); None for any other.
    /// </summary>
    public static InMemoryCompressionTargetType ParseInMemoryCompressionTarget(string text)
    {
      switch (Normalize(text))
      {
        case "DEFAULT":
        case "UNSPECIFIED":
          return InMemoryCompressionTargetType.Default;
        case "MEMCOMPRESS":
        case "NO MEMCOMPRESS":
          return InMemoryCompressionTargetType.NoMemCompress;
        case "DML":
          return InMemoryCompressionTargetType.Dml;
        case "QUERY":
          return InMemoryCompressionTargetType.Query;
        case "CAPACITY":
          return InMemoryCompressionTargetType.Capacity;
        case "AUTO":
          return InMemoryCompressionTargetType.Auto;
        case "BASIC":
          return InMemoryCompressionTargetType.Basic;
        default:
          return InMemoryCompressionTargetType.None;
      }
    }

    /// <summary>
    /// The level word of an INMEMORY_COMPRESSION text (its third word: LOW or HIGH); Unspecified
    /// for any other.
    /// </summary>
    public static InMemoryCompressionLevelType ParseInMemoryCompressionLevel(string text)
    {
      switch (Normalize(text))
      {
        case "LOW":
          return InMemoryCompressionLevelType.Low;
        case "HIGH":
          return InMemoryCompressionLevelType.High;
        default:
          return InMemoryCompressionLevelType.Unspecified;
      }
    }

    /// <summary>
    /// An INMEMORY_PRIORITY text: NONE, LOW, MEDIUM, HIGH or CRITICAL; Unspecified for any other.
    /// </summary>
    public static InMemoryPriorityType ParseInMemoryPriority(string text)
    {
      switch (Normalize(text))
      {
        case "NONE":
          return InMemoryPriorityType.None;
        case "LOW":
          return InMemoryPriorityType.Low;
        case "MEDIUM":
          return InMemoryPriorityType.Medium;
        case "HIGH":
          return InMemoryPriorityType.High;
        case "CRITICAL":
          return InMemoryPriorityType.Critical;
        default:
          return InMemoryPriorityType.Unspecified;
      }
    }

    /// <summary>
    /// An INMEMORY_DISTRIBUTE text: AUTO (or AUTO DISTRIBUTE), BY ROWID RANGE, BY PARTITION or
    /// BY SUBPARTITION; Unspecified for any other.
    /// </summary>
    public static InMemoryDistributeType ParseInMemoryDistribute(string text)
    {
      switch (Normalize(text))
      {
        case "AUTO":
        case "AUTO DISTRIBUTE":
          return InMemoryDistributeType.Auto;
        case "BY ROWID RANGE":
          return InMemoryDistributeType.ByRowIdRange;
        case "BY PARTITION":
          return InMemoryDistributeType.ByPartition;
        case "BY SUBPARTITION":
          return InMemoryDistributeType.BySubpartition;
        default:
          return InMemoryDistributeType.Unspecified;
      }
    }

    /// <summary>
    /// An INMEMORY_DUPLICATE text: NO DUPLICATE, DUPLICATE or DUPLICATE ALL; Unspecified for any
    /// other.
    /// </summary>
    public static InMemoryDuplicateType ParseInMemoryDuplicateType(string text)
    {
      switch (Normalize(text))
      {
        case "NO DUPLICATE":
          return InMemoryDuplicateType.NoDuplicate;
        case "DUPLICATE":
          return InMemoryDuplicateType.Duplicate;
        case "DUPLICATE ALL":
          return InMemoryDuplicateType.DuplicateAll;
        default:
          return InMemoryDuplicateType.Unspecified;
      }
    }

    /// <summary>
    /// The text in upper case with its words one space apart; "" for null.
    /// </summary>
    private static string Normalize(string text)
    {
      return text == null ? string.Empty : Spaces.Replace(text, " ").Trim().ToUpperInvariant();
    }
  }
}
