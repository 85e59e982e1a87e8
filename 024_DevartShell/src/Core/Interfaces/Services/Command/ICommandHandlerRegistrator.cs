namespace Devart.Shell.Core.Interfaces.Services.Command
{
    /// <summary>
    /// Takes the handlers of commands, by name and group.
    /// </summary>
    public interface ICommandHandlerRegistrator
    {
        void RegisterCommandHandlers(string name, string group, CommandHandler invokeHandler, CommandHandler updateHandler);

        void UnregisterCommandHandlers(string name, string group);
    }

    public interface ICommandHandler
    {
    }

    /// <summary>
    /// A command a context menu shows.
    /// </summary>
    public class CommandInfo
    {
        public ICommand Command { get; set; }
    }
}
