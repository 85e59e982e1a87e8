using Devart.Shell;

namespace Devart.SytaTor.DbObjects
{
  /// <summary>
  /// Published when the object chosen in a Security Manager page changes; its value is the object.
  /// </summary>
  public class SecurityManagerSelectedDbObjectChanged : CompositeEvent<EventArgs<IDbObject>>
  {
  }
}
