namespace Devart.Shell
{
    /// <summary>
    /// The shortcut keys of the shell's commands (CommandService).
    /// </summary>
    public interface IShortcutManager
    {
    }
}
