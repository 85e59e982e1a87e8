// Stands in for DevExpress's DevExpress.XtraEditors.BaseEdit (DevExpress is not to be used): the base of
// the editors, a control holding the WinForms editor that does the editing, as tall as that editor;
// EditValue is the value edited, Text the editor's text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public abstract class BaseEdit : Control
    {
        // The editor's own height, taken before it is docked (Mono's NumericUpDown gives no usable
        // preferred height).
        private readonly int editorHeight;

        protected BaseEdit(Control editor)
        {
            Editor = editor;
            editorHeight = editor.Height;
            editor.Dock = DockStyle.Fill;
            Controls.Add(editor);
            Size = new Size(100, editorHeight);
            editor.TextChanged += (s, e) => OnTextChanged(e);
        }

        /// <summary>
        /// Raised when the user or the code changes the value.
        /// </summary>
        public event EventHandler EditValueChanged;

        public abstract object EditValue { get; set; }

        /// <summary>
        /// As wide as it is made, as tall as its editor wants (a layout asks this of an auto-sized cell).
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return new Size(Width, editorHeight);
        }

        public override string Text
        {
            get => Editor?.Text ?? base.Text;
            set
            {
                if (Editor == null)
                {
                    base.Text = value;
                }
                else
                {
                    Editor.Text = value;
                }
            }
        }

        /// <summary>
        /// The WinForms editor inside.
        /// </summary>
        protected Control Editor { get; }

        protected void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Editor.Focus();
        }

        /// <summary>
        /// Keeps the editor's height.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, Editor == null ? height : editorHeight, specified);
        }
    }
}
