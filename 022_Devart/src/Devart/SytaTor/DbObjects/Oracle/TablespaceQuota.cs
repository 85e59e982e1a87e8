namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A user's quota on a tablespace: -1 unlimited, 0 none, else bytes.
  /// </summary>
  public class TablespaceQuota
  {
    public TablespaceQuota(string tablespace, decimal quota)
    {
      Tablespace = tablespace;
      Quota = quota;
    }

    public string Tablespace { get; }

    public decimal Quota { get; set; }
  }
}
