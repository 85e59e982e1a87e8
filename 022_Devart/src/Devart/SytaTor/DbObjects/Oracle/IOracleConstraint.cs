namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// An Oracle constraint: whether it is enabled (ENABLE, DISABLE).
  /// </summary>
  public interface IOracleConstraint
  {
    string Name { get; }

    bool Enabled { get; set; }
  }
}
