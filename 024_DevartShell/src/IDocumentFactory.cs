namespace Devart.Shell
{
    /// <summary>
    /// Makes the documents of a kind: a new one (fileName null) or one opened from its file.
    /// </summary>
    public interface IDocumentFactory
    {
        IDocument CreateDocument(string fileName);
    }
}
