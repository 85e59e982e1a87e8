/*
 * Lets a module add its commands and groups through the given ICommandsIntegration.
 */
namespace Devart.Shell.Integration.Interfaces
{
    public interface IModuleCommands
    {
        void RegisterCommands(ICommandsIntegration commands);
    }
}
