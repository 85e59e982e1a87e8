namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The source text of stored code as the catalog gives it, line by line.
  /// </summary>
  public static class OracleSourceObjectUtils
  {
    /// <summary>
    /// A line of source with its line break as "\n" (ALL_SOURCE keeps "\n"; CR LF becomes it too).
    /// </summary>
    public static string NormalizeSources(string text)
    {
      return text?.Replace("\r\n", "\n").Replace('\r', '\n');
    }
  }
}
