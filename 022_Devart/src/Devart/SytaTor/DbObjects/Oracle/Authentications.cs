namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// How a user or role is authenticated; the models keep the member's name. The editors cast
  /// combo indexes to it, so the values are fixed: 0 not identified, 1 by password (also named
  /// Database and internal), 2 external, 3 global.
  /// </summary>
  public enum Authentications
  {
    NotAuthenticated = 0,
    // Mono names a value that several members share by a binary search over the members sorted
    // by value: with these seven members it finds the third of the three below, so ToString()
    // stays "Password" (as 011 writes it into documents) only in this order.
    Database = 1,
    @internal = 1,
    Password = 1,
    External = 2,
    Global = 3,
    OracleDatabase = 4
  }
}
