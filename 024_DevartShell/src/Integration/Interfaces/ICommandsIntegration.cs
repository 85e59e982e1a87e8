namespace Devart.Shell.Integration.Interfaces
{
    public interface ICommandsIntegration
    {
        /// <summary>
        /// imageId and behavior set the command's default look and state; behavior flags may be
        /// combined, and default to none.
        /// </summary>
        void Add(string name, string group, string category, string text, string toolTip, int imageId, CommandBehaviour behavior = CommandBehaviour.Default);
        bool Contains(string commandName, string commandGroup);
        void AddGroup(string name);
        bool ContainsGroup(string name);
    }
}
