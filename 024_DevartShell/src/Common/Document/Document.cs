using System;
using System.Collections.Generic;

namespace Devart.Shell.Common.Document
{
    /// <summary>
    /// A document of views; ServiceManager.Windows.CreateDocumentWindow shows its initial view as
    /// a tab of the main window. Closing the tab calls OnClosing, then Dispose.
    /// </summary>
    public abstract class Document : IDocument, IDisposable
    {
        private readonly Dictionary<string, DocumentView> views = new Dictionary<string, DocumentView>();

        protected Document(IDocumentData data)
        {
        }

        public string Name { get; set; }

        public string Moniker { get; set; }

        public int ImageId { get; set; } = -1;

        /// <summary>
        /// The category (environment) of the document's connection.
        /// </summary>
        public int CategoryId { get; set; }

        public string InitialView { get; set; }

        /// <summary>
        /// The window showing the document; null until it is shown.
        /// </summary>
        public IDocumentWindow Window { get; internal set; }

        public DocumentView GetView(string name)
        {
            return views[name];
        }

        protected void RegisterView(DocumentView view)
        {
            views.Add(view.Name, view);
        }

        public virtual void OnClosing()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (DocumentView view in views.Values)
                {
                    view.Control?.Dispose();
                }
            }
        }
    }
}
