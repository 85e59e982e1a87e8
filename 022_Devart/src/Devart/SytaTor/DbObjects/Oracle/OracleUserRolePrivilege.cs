using Devart.SytaTor.Security;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A role granted to a user; IsDefault tells whether it is one of the user's default roles.
  /// </summary>
  public class OracleUserRolePrivilege : Privilege
  {
    public OracleUserRolePrivilege(string name, string group, bool adminOption)
      : base(name, group, adminOption)
    {
    }
  }
}
