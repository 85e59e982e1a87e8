using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.Shell
{
    /// <summary>
    /// The shell's commands: what modules add, where command bars place them, and the targets that
    /// handle them. A command goes to the targets in the order they were added, until one handles it.
    /// The popup of an object (GetPopupProvider) holds the commands on no bar that its handlers
    /// leave visible for it.
    /// </summary>
    public class CommandService : ICommandsIntegration, ICommandBarService, IShellIntegration, IPopupService, ICommandService, IShortcutManager
    {
        public class Command : ICommand
        {
            public string Name { get; internal set; }
            public string Group { get; internal set; }
            public string Category { get; internal set; }
            public string Text { get; internal set; }
            public string ToolTip { get; internal set; }
            public int ImageId { get; internal set; }
            public bool Enabled { get; set; }
            public bool Visible { get; set; }
            public bool Checked { get; set; }
        }

        /// <summary>
        /// A bar (menu) and what stands on it; Control is null for a sub-bar.
        /// </summary>
        public class BarItem
        {
            public string Name { get; internal set; }
            public string Text { get; internal set; }
            public string Parent { get; internal set; }
            public int Order { get; internal set; }
            public bool BeginGroup { get; internal set; }
            public Command Control { get; internal set; }
        }

        private readonly List<string> _groups = new List<string>();
        private readonly List<Command> _commands = new List<Command>();
        private readonly List<BarItem> _barItems = new List<BarItem>();
        private readonly List<ICommandTarget> _targets = new List<ICommandTarget>();

        public IList<string> Groups => _groups;

        public IEnumerable<Command> GetCommands(string group) => _commands.Where(c => c.Group == group);

        public Command Find(string name, string group) => _commands.FirstOrDefault(c => c.Name == name && c.Group == group);

        /// <summary>
        /// Whether a command stands on a bar (a menu).
        /// </summary>
        public bool IsPlaced(Command command) => _barItems.Any(b => b.Control == command);

        /// <summary>
        /// The sub-bars and commands placed on a bar, by order.
        /// </summary>
        public IEnumerable<BarItem> GetBarItems(string barName) => _barItems.Where(b => b.Parent == barName).OrderBy(b => b.Order);

        public void Add(string name, string group, string category, string text, string toolTip, int imageId, CommandBehaviour behavior = CommandBehaviour.Default)
        {
            _commands.Add(new Command
            {
                Name = name, Group = group, Category = category, Text = text, ToolTip = toolTip, ImageId = imageId,
                Enabled = (behavior & CommandBehaviour.DefaultDisabled) == 0,
                Visible = (behavior & CommandBehaviour.DefaultInvisible) == 0,
                Checked = (behavior & CommandBehaviour.DefaultChecked) != 0
            });
        }

        public bool Contains(string commandName, string commandGroup) => Find(commandName, commandGroup) != null;

        public void AddGroup(string name)
        {
            if (!ContainsGroup(name))
                _groups.Add(name);
        }

        public bool ContainsGroup(string name) => _groups.Contains(name);

        public void AddCommandBar(CommandBarType type, string name, string text, string parentBar, int order, bool beginGroup)
        {
            _barItems.Add(new BarItem { Name = name, Text = text, Parent = parentBar, Order = order, BeginGroup = beginGroup });
        }

        public void AddBarControl(CommandBarControlType type, string commandName, string commandGroup, string barName, int order)
        {
            _barItems.Add(new BarItem { Name = commandName, Parent = barName, Order = order, Control = Find(commandName, commandGroup) });
        }

        public void AddCommandTarget(ICommandTarget target) => _targets.Add(target);

        public void RemoveCommandTarget(ICommandTarget target) => _targets.Remove(target);

        /// <summary>
        /// Lets the handlers set the command's state; false when no target handles it.
        /// </summary>
        public bool Update(ICommand command, object instance) => GetTargets(instance).Any(t => t.UpdateCommand(command, instance) == CommandStatus.Handled);

        public bool Invoke(ICommand command, object instance) => GetTargets(instance).Any(t => t.InvokeCommand(command, instance) == CommandStatus.Handled);

        /// <summary>
        /// The targets that modules added, then, for a command on no object (a menu's), the active
        /// document where it is a command target.
        /// </summary>
        private IEnumerable<ICommandTarget> GetTargets(object instance)
        {
            var targets = _targets.ToList();
            if (instance == null && ServiceManager.Documents.ActiveDocument is ICommandTarget document)
                targets.Add(document);
            return targets;
        }

        public IPopupProvider GetPopupProvider(Type type) => new PopupProvider(this);

        private class PopupProvider : IPopupProvider, ICommandTarget
        {
            private readonly CommandService _commands;

            public PopupProvider(CommandService commands)
            {
                _commands = commands;
            }

            public string Title => string.Empty;

            public IList<CommandInfo> GetPopupCommands(object target, ICommand command)
            {
                return _commands._commands.Where(c => !_commands.IsPlaced(c) && _commands.Update(c, target) && c.Visible).Select(c => new CommandInfo { Command = c }).ToList();
            }

            public CommandStatus UpdateCommand(ICommand command, object target) => _commands.Update(command, target) ? CommandStatus.Handled : CommandStatus.Unhandled;

            public CommandStatus InvokeCommand(ICommand command, object target) => _commands.Invoke(command, target) ? CommandStatus.Handled : CommandStatus.Unhandled;
        }
    }
}
