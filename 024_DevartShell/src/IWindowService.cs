using System;
using Devart.Shell.Common.Document;

namespace Devart.Shell
{
    public interface IWindowService
    {
        /// <summary>
        /// Opens the document's initial view in a new window (tab) and shows it.
        /// </summary>
        IDocumentWindow CreateDocumentWindow(Document document);

        /// <summary>
        /// The main window's tool window of that id, or null when it has none.
        /// </summary>
        IToolWindow FindToolWindow(Guid id);

        /// <summary>
        /// The owner of the dialogs the parts show (the main window).
        /// </summary>
        System.Windows.Forms.IWin32Window DialogOwner { get; }

        /// <summary>
        /// Raised as a tool window stops being the one its panel shows.
        /// </summary>
        event WindowEventHandler WindowDeactivated;
    }
}
