namespace Devart.SytaTor
{
    /// <summary>
    /// What becomes of an error met reading a server: Ignore (noted, the work goes on), Break (the
    /// work stops); in the GUI QuerySkip asks the user, AlwaysSkip goes on without asking, Raise
    /// stops.
    /// </summary>
    public enum ErrorHandlingMode
    {
        Ignore,
        Break,
        QuerySkip,
        AlwaysSkip,
        Raise
    }
}
