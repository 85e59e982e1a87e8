/*
 * Maps a command's group and name to an invoke handler and an optional update handler, and runs
 * the matching one when the command is updated or invoked; a command with no registration reports
 * Unhandled.
 */
using System.Collections.Generic;
using Devart.Shell.Core.Interfaces.Services.Command;

namespace Devart.Shell
{
    /// <summary>
    /// A module's command handlers, keyed by group and name.
    /// </summary>
    public class CommandTarget : ICommandTarget, ICommandHandlerRegistrator
    {
        private readonly Dictionary<(string, string), (CommandHandler Invoke, CommandHandler Update)> _handlers =
            new Dictionary<(string, string), (CommandHandler, CommandHandler)>();

        /// <summary>
        /// Registering the same group and name again replaces both handlers. The key is ordered
        /// group first, although the parameters give the name first.
        /// </summary>
        public void RegisterCommandHandlers(string name, string group, CommandHandler invokeHandler, CommandHandler updateHandler = null)
        {
            _handlers[(group, name)] = (invokeHandler, updateHandler);
        }

        public void UnregisterCommandHandlers(string name, string group)
        {
            _handlers.Remove((group, name));
        }

        public CommandStatus UpdateCommand(ICommand command, object target)
        {
            return Run(command, target, false);
        }

        public CommandStatus InvokeCommand(ICommand command, object target)
        {
            return Run(command, target, true);
        }

        /// <summary>
        /// Status starts as Handled and the handler may change it through ref; a registered command
        /// whose selected handler is null returns Handled without any call.
        /// </summary>
        private CommandStatus Run(ICommand command, object target, bool invoke)
        {
            if (!_handlers.TryGetValue((command.Group, command.Name), out var handlers))
                return CommandStatus.Unhandled;
            CommandStatus status = CommandStatus.Handled;
            (invoke ? handlers.Invoke : handlers.Update)?.Invoke(command, ref status, target);
            return status;
        }
    }
}
