using Devart.SytaTor.Security;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A user or role (or several at once) as the roles page edits it.
  /// </summary>
  public interface IOraclePrivilegeGroup
  {
    /// <summary>
    /// The roles granted.
    /// </summary>
    PrivilegeCollection RolePrivileges { get; }

    /// <summary>
    /// Whether a granted role can be made a default role (users' roles can, roles' can't).
    /// </summary>
    bool CanRolesBeDefault { get; }
  }
}
