using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A table: its columns, a copy of it to change, and the DDL that turns another state of it into
  /// this one.
  /// </summary>
  public interface IDbTable : IDbObject
  {
    IList<IDbColumn> Columns { get; }

    /// <summary>
    /// A copy of the table in database (its own when null); what the copy's constraints and
    /// columns are changed to leaves this table as it is.
    /// </summary>
    DbObject CloneTo(DbDatabase database);

    string GetAlterText(IDbObject original, IOptionGroup options);
  }
}
