/*
 * Base for shell modules. A subclass overrides only the hooks it needs. Attach gives the module a
 * fresh CommandTarget and adds it to the shell before RegisterCommandHandlers runs, so handlers
 * register on a target the shell already knows. Detach removes that target and drops the shell
 * reference.
 */
using Devart.Shell.Integration.Interfaces;

namespace Devart.Shell
{
    /// <summary>
    /// The shell calls RegisterServices, then RegisterCommands, then Attach; Attach registers the
    /// module's command handlers.
    /// </summary>
    public abstract class ModuleBase : IModuleBase, IModuleServices, IModuleCommands
    {
        private IShellIntegration _shellIntegration;

        protected CommandTarget CommandTarget { get; private set; }

        public virtual void RegisterServices(IServicesIntegration services)
        {
        }

        public virtual void RegisterCommands(ICommandsIntegration commands)
        {
        }

        public virtual void Attach(IShellIntegration shellIntegration)
        {
            _shellIntegration = shellIntegration;
            // A new target is made on every Attach; Detach clears only the shell reference, not
            // CommandTarget.
            CommandTarget = new CommandTarget();
            shellIntegration.AddCommandTarget(CommandTarget);
            RegisterCommandHandlers();
        }

        protected virtual void RegisterCommandHandlers()
        {
        }

        public virtual void Detach()
        {
            // The null-conditional call makes a Detach before Attach, or a second Detach, do
            // nothing.
            _shellIntegration?.RemoveCommandTarget(CommandTarget);
            _shellIntegration = null;
        }
    }
}
