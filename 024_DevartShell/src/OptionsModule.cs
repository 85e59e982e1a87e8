/*
 * Adds the Options command to the Shell group and places its button on the Tools menu. Its handler
 * shows a new OptionsDialog modally over the main window and disposes it on close.
 */
using Devart.Shell.Core.Interfaces.Services.Command;
using Devart.Shell.Integration.Interfaces;

namespace Devart.Shell
{
    /// <summary>
    /// Tools › Options opens the Options dialog.
    /// </summary>
    [Module("3B9E6C41-8D2A-4F17-A5C3-7E0D9B1F2A64", false)]
    internal class OptionsModule : ModuleBase
    {
        public override void RegisterCommands(ICommandsIntegration commands)
        {
            commands.AddGroup("Shell");
            commands.Add("Options", "Shell", "Tools", "&Options...", "Sets the program's options", -1);
            // Only the button placement is done here; what the command does comes from the handler
            // registered in RegisterCommandHandlers.
            ServiceManager.CommandBars.AddBarControl(CommandBarControlType.Button, "Options", "Shell", "ToolsMenu", 1000);
        }

        protected override void RegisterCommandHandlers()
        {
            CommandTarget.RegisterCommandHandlers("Options", "Shell", (ICommand command, ref CommandStatus status, object instance) =>
            {
                // A fresh dialog on each run, so its pages load the current values.
                using (var dialog = new OptionsDialog())
                    dialog.ShowDialog(ServiceManager.MainWindow);
            });
        }
    }
}
