namespace Devart.SytaTor.Repository
{
    /// <summary>
    /// Texts of reading a server's objects.
    /// </summary>
    internal static class RepositorySR
    {
        public static string DatabaseNotFound => "The server has no schema {0}";
        public static string ReaderFailed => "{0} could not be read: {1}";
    }
}
