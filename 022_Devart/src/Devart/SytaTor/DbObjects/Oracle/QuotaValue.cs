namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// The kind of a tablespace quota, in the order of the quota page's choices.
  /// </summary>
  public enum QuotaValue
  {
    None,
    Unlimited,
    Value
  }
}
