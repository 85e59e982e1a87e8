using Devart.Shell.Common.OptionGroup;

namespace Devart.Shell
{
    /// <summary>
    /// How server objects are described. Oracle has no uncommitted reads, so the group holds no
    /// AllowUncommittedObjectsDiscovery and Environment › General leaves that box hidden.
    /// </summary>
    [OptionGroup(Name = "ServerDescribing")]
    public class ServerDescribingOptionGroup : OptionGroupBase
    {
    }
}
