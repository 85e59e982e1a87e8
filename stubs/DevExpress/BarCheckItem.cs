// Stands in for DevExpress's DevExpress.XtraBars.BarCheckItem (DevExpress is not to be used): a button
// that is checked or not, shown pressed in bars and with a check mark in popup menus. A click toggles
// Checked (raising CheckedChanged) and then raises ItemClick.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarCheckItem : BarItem
    {
        private bool _checked;

        public event ItemClickEventHandler CheckedChanged;

        /// <summary>
        /// Setting it raises CheckedChanged when it changes.
        /// </summary>
        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                UpdateToolStripItems();
                CheckedChanged?.Invoke(Manager ?? (object)this, new ItemClickEventArgs(this));
            }
        }

        internal override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }

        internal override void UpdateToolStripItem(ToolStripItem item)
        {
            base.UpdateToolStripItem(item);
            if (item is ToolStripButton button)
            {
                button.Checked = _checked;
            }
            else if (item is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = _checked;
            }
        }
    }
}
