/*
 * Contract for a module that attaches to a shell integration and detaches.
 */
namespace Devart.Shell.Integration.Interfaces
{
    public interface IModuleBase
    {
        void Attach(IShellIntegration shellIntegration);
        void Detach();
    }
}
