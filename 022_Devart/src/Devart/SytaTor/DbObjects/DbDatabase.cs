using System.Collections.Generic;
using Devart.Shell;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A database (an Oracle schema): the objects in it, by group (the object type: "Table",
  /// "View", …).
  /// </summary>
  public abstract class DbDatabase : DbObject, IDatabase
  {
    protected DbDatabase(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }

    /// <summary>
    /// The objects of the group in the database, read from the catalog, in name order.
    /// </summary>
    public abstract IList<IDbObject> DescribeGroup(string groupName);

    /// <summary>
    /// The object of that type and name in the database, read from the catalog; null when it has
    /// none.
    /// </summary>
    public abstract DbObject DescribeObject(string objectType, string name);
  }
}
