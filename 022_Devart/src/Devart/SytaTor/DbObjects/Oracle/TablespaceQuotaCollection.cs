using System.Collections;
using System.Collections.Generic;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A user's quotas, one a tablespace.
  /// </summary>
  public class TablespaceQuotaCollection : IEnumerable<TablespaceQuota>
  {
    private readonly List<TablespaceQuota> quotas = new List<TablespaceQuota>();

    /// <summary>
    /// The quota on that tablespace; null when the user has none there.
    /// </summary>
    public TablespaceQuota this[string tablespace] => quotas.Find(quota => quota.Tablespace == tablespace);

    public int Count => quotas.Count;

    public void Add(TablespaceQuota quota)
    {
      quotas.Add(quota);
    }

    public IEnumerator<TablespaceQuota> GetEnumerator() => quotas.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    internal void Clear()
    {
      quotas.Clear();
    }

    /// <summary>
    /// A copy whose quotas are copies too.
    /// </summary>
    internal TablespaceQuotaCollection Clone()
    {
      var clone = new TablespaceQuotaCollection();
      foreach (TablespaceQuota quota in quotas)
      {
        clone.Add(new TablespaceQuota(quota.Tablespace, quota.Quota));
      }
      return clone;
    }
  }
}
