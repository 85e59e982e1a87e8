namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// How a user or role is authenticated; the models keep the member's name.
  /// </summary>
  public enum Authentications
  {
    Password,
    External,
    Global,
    NotAuthenticated,
    OracleDatabase
  }
}
