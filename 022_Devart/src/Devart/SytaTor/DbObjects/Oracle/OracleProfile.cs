using System.Globalization;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle profile's limits as the catalog gives them.
  /// </summary>
  public class OracleProfile
  {
    /// <summary>
    /// A password limit in days: a number as written with no trailing zeros ("0.5" for
    /// ".500000000"); UNLIMITED, DEFAULT and the like as they are.
    /// </summary>
    public static string GetCorrectPasswordValue(IServerInformation serverInformation, string value)
    {
      if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal days))
      {
        return value;
      }
      return (days / 1.000000000000000000000000000000000m).ToString(CultureInfo.InvariantCulture);
    }
  }
}
