namespace Devart.Shell
{
    /// <summary>
    /// The host the program runs in; Vs is the short name of VisualStudio.
    /// </summary>
    public enum IdeType
    {
        Standalone,
        Cmd,
        DataEdit,
        VisualStudio,
        Vs = VisualStudio,
        VSTA,
        SQLToolsPowerShell
    }
}
