using Devart.Shell;
using Devart.SytaTor.Security;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// A user or role: what privileges are granted to it.
  /// </summary>
  public abstract class DbPrincipal : DbObject
  {
    protected DbPrincipal(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }

    /// <summary>
    /// The new password; null when it is not changed.
    /// </summary>
    public string Password { get; set; }

    /// <summary>
    /// The system privileges granted (Name as "CREATE SESSION").
    /// </summary>
    public abstract PrivilegeCollection SystemPrivileges { get; }

    /// <summary>
    /// The object and column privileges granted, each on a DbObjectReference.
    /// </summary>
    public abstract PrivilegeCollection ObjectPrivileges { get; }
  }
}
