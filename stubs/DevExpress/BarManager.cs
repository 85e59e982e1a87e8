// Stands in for DevExpress's DevExpress.XtraBars.BarManager and its item and bar collections (DevExpress
// is not to be used): the bars and items of a control. Once Form is set and no BeginInit is open, each
// bar docked at an edge is shown on Form as a WinForms tool strip (see Bar); EndInit and setting Form
// show them again, and Images gives the items' images.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        private Control _form;
        private ImageList _images;
        private int _initCount;

        public BarManager()
        {
            Items = new BarItems(this);
            Bars = new Bars(this);
        }

        public BarManager(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public BarItems Items { get; }

        public Bars Bars { get; }

        /// <summary>
        /// Kept only: the items' ids are the designer's.
        /// </summary>
        public int MaxItemId { get; set; }

        /// <summary>
        /// The editors' settings the bars' edit items use.
        /// </summary>
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();

        /// <summary>
        /// The control the bars are shown on.
        /// </summary>
        public Control Form
        {
            get => _form;
            set
            {
                if (_form == value)
                {
                    return;
                }
                foreach (Bar bar in Bars)
                {
                    bar.Hide();
                }
                _form = value;
                UpdateBars();
            }
        }

        public ImageList Images
        {
            get => _images;
            set
            {
                _images = value;
                foreach (Bar bar in Bars)
                {
                    bar.UpdateImages();
                }
                foreach (BarItem item in Items)
                {
                    item.UpdateToolStripItems();
                }
            }
        }

        internal bool IsInitializing => _initCount > 0;

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0)
            {
                _initCount--;
            }
            UpdateBars();
        }

        internal void UpdateBars()
        {
            if (_initCount > 0 || _form == null)
            {
                return;
            }
            foreach (Bar bar in Bars)
            {
                bar.Show(_form);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Bar bar in Bars)
                {
                    bar.Hide();
                }
            }
            base.Dispose(disposing);
        }
    }

    public class BarItems : Collection<BarItem>
    {
        private readonly BarManager _manager;

        internal BarItems(BarManager manager)
        {
            _manager = manager;
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.Manager = _manager;
            item.UpdateToolStripItems();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Manager = null;
            base.RemoveItem(index);
        }
    }

    public class Bars : Collection<Bar>
    {
        private readonly BarManager _manager;

        internal Bars(BarManager manager)
        {
            _manager = manager;
        }

        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars)
            {
                Add(bar);
            }
        }

        protected override void InsertItem(int index, Bar bar)
        {
            base.InsertItem(index, bar);
            bar.Manager = _manager;
            _manager.UpdateBars();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Hide();
            this[index].Manager = null;
            base.RemoveItem(index);
        }
    }
}
