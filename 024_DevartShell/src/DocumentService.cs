/*
 * Keeps the open documents as tabs of one TabControl, mapping each document to its TabPage. Open
 * puts the view on a new page and selects it; CreateDocumentWindow opens a Document through its
 * initial view and wraps that page in a DocumentWindow; Close undoes Open, dropping the map entry
 * before the page leaves the tabs. Tabs must be set before Open, CreateDocumentWindow or Close.
 * Tool-window lookups and the deactivation event pass straight to ServiceManager.ToolWindows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell.Common.Document;

namespace Devart.Shell
{
    public interface IDocument
    {
        string Name { get; }

        string Moniker { get; }

        /// <summary>
        /// The window showing the document, or null.
        /// </summary>
        IDocumentWindow Window { get; }
    }

    /// <summary>
    /// The open documents, each a tab of the main window's Documents; ActiveDocument is the
    /// selected tab's.
    /// </summary>
    public interface IDocumentService
    {
        IDocument ActiveDocument { get; }

        /// <summary>
        /// The open document of that name or moniker, or null.
        /// </summary>
        IDocument FindDocument(string name);

        /// <summary>
        /// The first name prefix + number + extension (from 1) that no open document has.
        /// </summary>
        string NewDocumentName(string prefix, string extension);

        void Open(IDocument document, Control view);

        void Close(IDocument document);
    }

    internal class DocumentService : IDocumentService, IWindowService
    {
        private readonly Dictionary<IDocument, TabPage> _pages = new Dictionary<IDocument, TabPage>();

        public TabControl Tabs { get; set; }

        /// <summary>
        /// With no page matching the selected tab (or Tabs unset), FirstOrDefault gives a default
        /// pair, whose Key is null.
        /// </summary>
        public IDocument ActiveDocument => _pages.FirstOrDefault(p => p.Value == Tabs?.SelectedTab).Key;

        /// <summary>
        /// A name may match either a document's Name or its Moniker; the first match wins.
        /// </summary>
        public IDocument FindDocument(string name) => _pages.Keys.FirstOrDefault(d => d.Name == name || d.Moniker == name);

        public string NewDocumentName(string prefix, string extension)
        {
            int number = 1;
            // Example: with Query1.sql and Query3.sql open, prefix "Query" and extension ".sql"
            // give Query2.sql, since the first gap is taken.
            while (FindDocument(prefix + number + extension) != null)
                number++;
            return prefix + number + extension;
        }

        public void Open(IDocument document, Control view)
        {
            view.Dock = DockStyle.Fill;
            var page = new TabPage(document.Name) { Controls = { view } };
            // Add throws for a document already open, so Tabs is left unchanged in that case.
            _pages.Add(document, page);
            Tabs.TabPages.Add(page);
            Tabs.SelectedTab = page;
        }

        public IDocumentWindow CreateDocumentWindow(Document document)
        {
            Open(document, document.GetView(document.InitialView).Control);
            // The page lookup succeeds because Open has just stored this document's page.
            return document.Window = new DocumentWindow(Tabs, _pages[document]);
        }

        public IToolWindow FindToolWindow(Guid id) => ServiceManager.ToolWindows.Find(id);

        public IWin32Window DialogOwner => ServiceManager.MainWindow;

        public event WindowEventHandler WindowDeactivated
        {
            add => ServiceManager.ToolWindows.WindowDeactivated += value;
            remove => ServiceManager.ToolWindows.WindowDeactivated -= value;
        }

        public void Close(IDocument document)
        {
            (document as Document)?.OnClosing();
            // The indexer throws for a document that was never opened here.
            TabPage page = _pages[document];
            _pages.Remove(document);
            // Else Mono's TabControl, entered as the focused page goes, reads the removed page's index.
            Tabs.Focus();
            Tabs.TabPages.Remove(page);
            // Disposing the page also disposes the view placed on it by Open.
            page.Dispose();
            (document as Document)?.Dispose();
        }

        private class DocumentWindow : IDocumentWindow, IWin32Window
        {
            private readonly TabControl tabs;
            private readonly TabPage page;

            public DocumentWindow(TabControl tabs, TabPage page)
            {
                this.tabs = tabs;
                this.page = page;
            }

            public string Caption
            {
                get => page.Text;
                set => page.Text = value;
            }

            public void Show() => tabs.SelectedTab = page;

            public IntPtr Handle => page.Handle;
        }
    }
}
