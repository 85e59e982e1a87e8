namespace Devart.Shell
{
    /// <summary>
    /// Common words the parts show.
    /// </summary>
    public static class GlossaryRes
    {
        public static string General => "General";
    }
}
