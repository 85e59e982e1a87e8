namespace Devart.Shell.Common.Document
{
    /// <summary>
    /// What a document was opened on.
    /// </summary>
    public interface IDocumentData
    {
    }

    /// <summary>
    /// The data of a document opened on nothing but itself.
    /// </summary>
    public class DocumentData : IDocumentData
    {
    }

    /// <summary>
    /// The window (tab) showing a document.
    /// </summary>
    public interface IDocumentWindow
    {
        string Caption { get; set; }

        void Show();
    }
}
