namespace Devart.Shell
{
    /// <summary>
    /// A code editor's text as a language service sees it.
    /// </summary>
    public interface IEditorSource
    {
        /// <summary>
        /// The scope the editor's text belongs to.
        /// </summary>
        string Moniker { get; set; }
    }
}
