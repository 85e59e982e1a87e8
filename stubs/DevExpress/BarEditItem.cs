// Stands in for DevExpress's DevExpress.XtraBars.BarEditItem (DevExpress is not to be used): an editor
// on a bar. Its Edit, a combo box's settings (RepositoryItemComboBox and MRU edit), has one editor,
// shown in the bar that links the item; EditValue is the editor's text, and EditValueChanged is raised
// when either changes.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        private RepositoryItem _edit;
        private object _editValue;

        public event EventHandler EditValueChanged;

        public RepositoryItem Edit
        {
            get => _edit;
            set
            {
                if (Editor != null)
                {
                    Editor.TextChanged -= OnEditorTextChanged;
                }
                _edit = value;
                if (Editor != null)
                {
                    Editor.TextChanged += OnEditorTextChanged;
                    ShowValue();
                }
            }
        }

        public object EditValue
        {
            get => _editValue;
            set
            {
                if (Equals(_editValue, value))
                {
                    return;
                }
                _editValue = value;
                ShowValue();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Kept only: the item is as wide as its link says (or the editor).
        /// </summary>
        public bool AutoFillWidth { get; set; }

        private const int DefaultEditorWidth = 150;

        private ComboBoxEdit Editor => (_edit as RepositoryItemComboBox)?.Editor;

        internal override ToolStripItem NewToolStripItem(bool inMenu)
        {
            if (inMenu || Editor == null)
            {
                return base.NewToolStripItem(inMenu);
            }
            // The editor sits in a panel of the item's own, so that the item's disposal leaves it.
            // An editor that was given no width of its own gets a combo box's usual one.
            var panel = new EditorPanel { Width = Math.Max(Editor.Width, DefaultEditorWidth), Height = Editor.Height };
            Editor.Dock = DockStyle.Fill;
            panel.Controls.Add(Editor);
            ShowValue();
            return new ToolStripControlHost(panel);
        }

        internal override void ReleaseToolStripItem(ToolStripItem item)
        {
            if (item is ToolStripControlHost host && Editor != null)
            {
                host.Control.Controls.Remove(Editor);
            }
            base.ReleaseToolStripItem(item);
        }

        internal override void UpdateToolStripItem(ToolStripItem item)
        {
            if (!(item is ToolStripControlHost))
            {
                base.UpdateToolStripItem(item);
                return;
            }
            item.ToolTipText = Hint;
            item.Enabled = Enabled;
            item.Available = Visibility != BarItemVisibility.Never;
        }

        private void ShowValue()
        {
            string text = Convert.ToString(_editValue);
            if (Editor != null && Editor.Text != text)
            {
                Editor.Text = text;
            }
        }

        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            if (Convert.ToString(_editValue) != Editor.Text)
            {
                EditValue = Editor.Text;
            }
        }

        /// <summary>
        /// Keeps the size it is given when the bar lays its items out (a panel would shrink to its
        /// docked editor's).
        /// </summary>
        private sealed class EditorPanel : Panel
        {
            public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize) => Size;
        }
    }
}
