using Devart.Shell.Core.Interfaces.Services.Command;

namespace Devart.Shell.Integration.Interfaces
{
    public interface IShellIntegration
    {
        /// <summary>
        /// The shell sends commands to the targets added here until they are removed.
        /// </summary>
        void AddCommandTarget(ICommandTarget target);
        void RemoveCommandTarget(ICommandTarget target);
    }
}
