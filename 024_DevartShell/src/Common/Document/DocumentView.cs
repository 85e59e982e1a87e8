using System.Windows.Forms;

namespace Devart.Shell.Common.Document
{
    /// <summary>
    /// One view of a document: its name and the control that shows it.
    /// </summary>
    public class DocumentView : IDocumentView
    {
        public DocumentView(Document document, string name, string caption, string description, string help, int imageId)
        {
            Name = name;
        }

        public string Name { get; }

        public Control Control { get; set; }
    }
}
