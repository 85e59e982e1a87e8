/*
 * An abstract principal that adds nothing of its own; its constructor passes the container, name,
 * connection support and server information straight to DbPrincipal.
 */
using Devart.Shell;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// Several principals edited at once.
  /// </summary>
  public abstract class DbPrincipalGroup : DbPrincipal
  {
    protected DbPrincipalGroup(IIocContainer container, string name, IDataConnectionSupport connectionSupport, IServerInformation serverInformation)
      : base(container, name, connectionSupport, serverInformation)
    {
    }
  }
}
