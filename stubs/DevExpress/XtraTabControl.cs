// Stands in for DevExpress's DevExpress.XtraTab.XtraTabControl, its page collection and its
// SelectedPageChanged event (DevExpress is not to be used): a WinForms tab control of XtraTabPages.
// SelectedPageChanged is raised whenever the selected page becomes another, by the user or the code
// (with or without a window handle); not when the first page added becomes the selected one, nor when
// the last page is removed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }

        public XtraTabPage Page { get; }
    }

    public class XtraTabControl : TabControl
    {
        private XtraTabPage _selectedPage;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public new XtraTabPageCollection TabPages { get; }

        /// <summary>
        /// The selected page's index, -1 while there is no page.
        /// </summary>
        public int SelectedTabPageIndex
        {
            get => SelectedIndex;
            set
            {
                SelectedIndex = value;
                CheckSelectedPage();
            }
        }

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set
            {
                SelectedTab = value;
                CheckSelectedPage();
            }
        }

        internal TabPageCollection BasePages => base.TabPages;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            CheckSelectedPage();
        }

        /// <summary>
        /// Tells SelectedPageChanged when the selected page is not the one last told of.
        /// </summary>
        internal void CheckSelectedPage()
        {
            XtraTabPage page = SelectedTabPage;
            if (page == _selectedPage)
            {
                return;
            }
            XtraTabPage previous = _selectedPage;
            _selectedPage = page;
            if (page != null)
            {
                // The page on show is visible, whatever its Visible was set to before.
                page.Visible = true;
            }
            if (previous != null && page != null)
            {
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, page));
            }
        }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl _owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            _owner = owner;
        }

        public int Count => _owner.BasePages.Count;

        public XtraTabPage this[int index] => (XtraTabPage)_owner.BasePages[index];

        public void Add(XtraTabPage page)
        {
            _owner.BasePages.Add(page);
            _owner.CheckSelectedPage();
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages)
            {
                _owner.BasePages.Add(page);
            }
            _owner.CheckSelectedPage();
        }

        public void Remove(XtraTabPage page)
        {
            _owner.BasePages.Remove(page);
            _owner.CheckSelectedPage();
        }

        public int IndexOf(XtraTabPage page) => _owner.BasePages.IndexOf(page);

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            foreach (TabPage page in _owner.BasePages)
            {
                yield return (XtraTabPage)page;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
