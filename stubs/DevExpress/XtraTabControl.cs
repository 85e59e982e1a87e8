// Stands in for DevExpress's DevExpress.XtraTab.XtraTabControl, its page collection and its
// SelectedPageChanging and SelectedPageChanged events (DevExpress is not to be used): a WinForms tab
// control of XtraTabPages. SelectedPageChanged is raised whenever the selected page becomes another, by
// the user or the code (with or without a window handle); not when the first page added becomes the
// selected one, nor when the last page is removed. SelectedPageChanging comes first when the user or
// the code selects another page, and can keep the page selected; a page removed or added changes the
// selection untold of there. ShowTabHeader False hides the headers: the pages take the whole control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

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

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class TabPageChangingEventArgs : EventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }

        public XtraTabPage Page { get; }

        /// <summary>
        /// Set to keep PrevPage selected.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public class XtraTabControl : TabControl
    {
        private XtraTabPage _selectedPage;
        private DefaultBoolean _showTabHeader = DefaultBoolean.Default;
        // Set while the collection puts the selection back after an insertion.
        private bool _restoring;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
        }

        public event TabPageChangingEventHandler SelectedPageChanging;

        public event TabPageChangedEventHandler SelectedPageChanged;

        /// <summary>
        /// False hides the page headers; True and Default show them.
        /// </summary>
        public DefaultBoolean ShowTabHeader
        {
            get => _showTabHeader;
            set
            {
                _showTabHeader = value;
                Rectangle display = DisplayRectangle;
                foreach (TabPage page in base.TabPages)
                {
                    page.Bounds = display;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Without headers the pages take the whole control.
        /// </summary>
        public override Rectangle DisplayRectangle => _showTabHeader == DefaultBoolean.False ? ClientRectangle : base.DisplayRectangle;

        public new XtraTabPageCollection TabPages { get; }

        /// <summary>
        /// The selected page's index, -1 while there is no page.
        /// </summary>
        public int SelectedTabPageIndex
        {
            get => SelectedIndex;
            set
            {
                if (!IsHandleCreated && value >= 0 && value < TabPages.Count && !AllowSelect(TabPages[value]))
                {
                    return;
                }
                SelectedIndex = value;
                CheckSelectedPage();
            }
        }

        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set
            {
                if (!IsHandleCreated && value != null && !AllowSelect(value))
                {
                    return;
                }
                SelectedTab = value;
                CheckSelectedPage();
            }
        }

        internal TabPageCollection BasePages => base.TabPages;

        /// <summary>
        /// With a window handle the tab control tells of each page about to be selected (by the
        /// user or the code) here.
        /// </summary>
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            if (e.Action == TabControlAction.Selecting && !AllowSelect(e.TabPage as XtraTabPage))
            {
                e.Cancel = true;
            }
            base.OnSelecting(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            CheckSelectedPage();
        }

        /// <summary>
        /// Runs the change of the pages, then selects the page again (untold) if it changed the
        /// selection; SelectedPageChanged then tells of what is left changed.
        /// </summary>
        internal void RestoreSelection(Action change, XtraTabPage selected)
        {
            _restoring = true;
            try
            {
                change();
                if (selected != null && SelectedTab != selected && base.TabPages.Contains(selected))
                {
                    SelectedTab = selected;
                }
            }
            finally
            {
                _restoring = false;
            }
            CheckSelectedPage();
        }

        /// <summary>
        /// Raises SelectedPageChanging for a page about to be selected instead of another; false
        /// when a handler cancels it.
        /// </summary>
        private bool AllowSelect(XtraTabPage page)
        {
            XtraTabPage previous = _selectedPage;
            if (_restoring || page == null || previous == null || page == previous)
            {
                return true;
            }
            var args = new TabPageChangingEventArgs(previous, page);
            SelectedPageChanging?.Invoke(this, args);
            return !args.Cancel;
        }

        /// <summary>
        /// Tells SelectedPageChanged when the selected page is not the one last told of.
        /// </summary>
        internal void CheckSelectedPage()
        {
            XtraTabPage page = SelectedTabPage;
            if (page == _selectedPage || _restoring)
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

        /// <summary>
        /// Puts the page at the index; the selected page stays selected.
        /// </summary>
        public void Insert(int index, XtraTabPage page)
        {
            XtraTabPage selected = _owner.SelectedTabPage;
            _owner.RestoreSelection(() => _owner.BasePages.Insert(index, page), selected);
        }

        public bool Contains(XtraTabPage page) => _owner.BasePages.Contains(page);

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
