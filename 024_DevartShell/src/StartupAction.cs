namespace Devart.Shell
{
    /// <summary>
    /// What the shell shows at startup (Environment › General).
    /// </summary>
    public enum StartupAction
    {
        None,
        ShowStartupPage,
        LoadLastProject,
        ShowDataComparison,
        ShowSchemaComparison,
        CreateNewQuery,
        CreateNewSql,
        ShowEmptyEnvironment
    }
}
