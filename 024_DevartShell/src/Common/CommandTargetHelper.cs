namespace Devart.Shell.Common
{
    /// <summary>
    /// The command handlers of one control, keyed by group and name.
    /// </summary>
    public class CommandTargetHelper : CommandTarget
    {
    }
}
