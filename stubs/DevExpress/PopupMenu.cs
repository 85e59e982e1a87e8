// Stands in for DevExpress's DevExpress.XtraBars.PopupMenu (DevExpress is not to be used): a context menu
// of bar items. ShowPopup builds a WinForms context menu strip from LinksPersistInfo as they are then (a
// menu item an item, a separator before each BeginGroup) and shows it at the screen point.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip _menu;

        public PopupMenu()
        {
            LinksPersistInfo = new LinksInfo(null);
        }

        public PopupMenu(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        /// <summary>
        /// The BarManager whose Images give the items' images.
        /// </summary>
        public BarManager Manager { get; set; }

        public LinksInfo LinksPersistInfo { get; }

        public void ShowPopup(Point screenPoint)
        {
            if (_menu == null)
            {
                _menu = new ContextMenuStrip();
            }
            ReleaseItems();
            _menu.ImageList = Manager?.Images;
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (link.Item == null)
                {
                    continue;
                }
                if (link.BeginGroup && _menu.Items.Count > 0)
                {
                    _menu.Items.Add(new ToolStripSeparator());
                }
                _menu.Items.Add(link.Item.CreateToolStripItem(true));
            }
            _menu.Show(screenPoint);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _menu != null)
            {
                ReleaseItems();
                _menu.Dispose();
                _menu = null;
            }
            base.Dispose(disposing);
        }

        private void ReleaseItems()
        {
            var items = new ToolStripItem[_menu.Items.Count];
            _menu.Items.CopyTo(items, 0);
            _menu.Items.Clear();
            foreach (ToolStripItem item in items)
            {
                (item.Tag as BarItem)?.ReleaseToolStripItem(item);
                item.Dispose();
            }
        }
    }
}
