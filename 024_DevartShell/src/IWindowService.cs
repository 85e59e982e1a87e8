using Devart.Shell.Common.Document;

namespace Devart.Shell
{
    public interface IWindowService
    {
        /// <summary>
        /// Opens the document's initial view in a new window (tab) and shows it.
        /// </summary>
        IDocumentWindow CreateDocumentWindow(Document document);
    }
}
