namespace Devart.Shell
{
    /// <summary>
    /// The shell's commands (CommandService).
    /// </summary>
    public interface ICommandService
    {
    }
}
