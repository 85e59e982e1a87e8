namespace Devart.Shell.Core.Interfaces.Services.Command
{
    /// <summary>
    /// A command as its handlers see it; an update handler sets its state before it is shown.
    /// </summary>
    public interface ICommand
    {
        string Name { get; }
        string Group { get; }
        string Text { get; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        bool Checked { get; set; }
    }

    /// <summary>
    /// Unhandled: no handler of the target took the command.
    /// </summary>
    public enum CommandStatus
    {
        Unhandled,
        Handled
    }

    /// <summary>
    /// instance is what the command was invoked on (an explorer node, a document), or null.
    /// </summary>
    public delegate void CommandHandler(ICommand command, ref CommandStatus status, object instance);

    public interface ICommandTarget
    {
        CommandStatus UpdateCommand(ICommand command, object target);
        CommandStatus InvokeCommand(ICommand command, object target);
    }
}
