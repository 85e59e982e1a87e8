namespace Devart.Shell
{
    /// <summary>
    /// The folders of the program's data that ShellService.GetDirectory gives.
    /// </summary>
    public enum ShellDirectoryType
    {
        ShellCommonData
    }
}
