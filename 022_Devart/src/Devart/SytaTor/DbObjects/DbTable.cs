using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A table with its columns and constraints.
  /// </summary>
  public abstract class DbTable : DbObject, IDbTable
  {
    protected DbTable(IIocContainer container, string owner, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
      Owner = owner;
    }

    public override string ObjectType => "Table";

    public override string FullName => Owner == null ? Name : Owner + "." + Name;

    public abstract IList<IDbColumn> Columns { get; }

    public List<DbConstraint> Constraints { get; protected set; } = new List<DbConstraint>();

    public abstract DbObject CloneTo(DbDatabase database);

    /// <summary>
    /// The tables (owner and name) this one's foreign keys refer to, itself left out.
    /// </summary>
    public virtual IEnumerable<(string Owner, string Name)> ReferencedTables => new (string, string)[0];

    /// <summary>
    /// The statements that add the foreign keys, which a script writes once the tables they refer
    /// to are made; none when CREATE TABLE makes them.
    /// </summary>
    public virtual IList<string> GetForeignKeyStatements(IOptionGroup options)
    {
      return new List<string>();
    }

    public override DbObject Clone()
    {
      return CloneTo(null);
    }
  }
}
