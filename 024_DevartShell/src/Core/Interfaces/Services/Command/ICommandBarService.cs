namespace Devart.Shell.Core.Interfaces.Services.Command
{
    public enum CommandBarType
    {
        MainMenu
    }

    public enum CommandBarControlType
    {
        Button
    }

    /// <summary>
    /// Places commands on bars (menus). A bar is named; order sorts the entries of a bar.
    /// </summary>
    public interface ICommandBarService
    {
        void AddCommandBar(CommandBarType type, string name, string text, string parentBar, int order, bool beginGroup);
        void AddBarControl(CommandBarControlType type, string commandName, string commandGroup, string barName, int order);
    }
}
