namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The unit a quota is shown in, in the order of the quota page's choices.
  /// </summary>
  public enum QuotaUnits
  {
    Bytes,
    KBytes,
    MBytes
  }
}
