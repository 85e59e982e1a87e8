using Devart.SytaTor.Security;

namespace Devart.SytaTor.DbObjects.Oracle
{
  /// <summary>
  /// A role granted to several principals edited at once: the default option has no value while
  /// they differ, until it is set.
  /// </summary>
  public class OracleGroupPrivilege : Privilege
  {
    private bool defaultOption;

    public OracleGroupPrivilege(Privilege privilege, bool defaultOptionHasValue, bool defaultOption, bool adminOption)
      : base(privilege.Name, privilege.Group, privilege.DbObject, adminOption)
    {
      DefaultOptionHasValue = defaultOptionHasValue;
      this.defaultOption = defaultOption;
    }

    public bool DefaultOptionHasValue { get; private set; }

    public bool DefaultOption
    {
      get { return defaultOption; }
      set
      {
        defaultOption = value;
        DefaultOptionHasValue = true;
      }
    }

    public override bool IsDefault
    {
      get { return DefaultOption; }
      set { DefaultOption = value; }
    }
  }
}
