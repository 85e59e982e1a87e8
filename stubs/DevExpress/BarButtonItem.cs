// Stands in for DevExpress's DevExpress.XtraBars.BarButtonItem and BarButtonStyle (DevExpress is not to
// be used): a push button in bars, a menu item in popup menus. With ButtonStyle Check a click toggles
// Down, shown pressed (checked), and raises DownChanged before ItemClick.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle
    {
        Default,
        Check
    }

    public class BarButtonItem : BarItem
    {
        private BarButtonStyle _buttonStyle;
        private bool _down;

        public event ItemClickEventHandler DownChanged;

        public BarButtonStyle ButtonStyle
        {
            get => _buttonStyle;
            set
            {
                _buttonStyle = value;
                UpdateToolStripItems();
            }
        }

        /// <summary>
        /// Whether a Check button is pressed; setting it raises DownChanged when it changes.
        /// </summary>
        public bool Down
        {
            get => _down;
            set
            {
                if (_down == value)
                {
                    return;
                }
                _down = value;
                UpdateToolStripItems();
                DownChanged?.Invoke(Manager ?? (object)this, new ItemClickEventArgs(this));
            }
        }

        internal override void OnClick()
        {
            if (_buttonStyle == BarButtonStyle.Check)
            {
                Down = !Down;
            }
            base.OnClick();
        }

        internal override void UpdateToolStripItem(ToolStripItem item)
        {
            base.UpdateToolStripItem(item);
            bool pressed = _buttonStyle == BarButtonStyle.Check && _down;
            if (item is ToolStripButton button)
            {
                button.Checked = pressed;
            }
            else if (item is ToolStripMenuItem menuItem)
            {
                menuItem.Checked = pressed;
            }
        }
    }
}
