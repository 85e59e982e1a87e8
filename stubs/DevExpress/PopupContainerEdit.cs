// Stands in for DevExpress's DevExpress.XtraEditors.PopupContainerEdit (DevExpress is not to be used): a
// read-only WinForms text box with a drop-down button. The button, F4 or Alt+Down shows
// Properties.PopupControl under the editor in a borderless form, after QueryPopUp (whose Cancel keeps it
// shut); OnPopupClosed then says how it closed (see PopupCloseMode). The text is set by the code; while
// it is empty, Properties.NullValuePrompt stands in it, grayed.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PopupContainerEdit : Control
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_NCRBUTTONDOWN = 0x00A4;

        private readonly TextBox _textBox;
        private readonly Button _button;
        private readonly ToolTip _toolTip;
        private readonly ClickFilter _clickFilter;
        private Form _popupForm;
        private bool _popupOpen;
        private string _text;
        private string _toolTipText;

        public PopupContainerEdit()
        {
            Properties = new RepositoryItemPopupContainerEdit(this);
            _textBox = new TextBox
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                BackColor = SystemColors.Window
            };
            _textBox.KeyDown += (s, e) => HandleCloseUpKey(e);
            _button = new Button
            {
                Dock = DockStyle.Right,
                TabStop = false,
                Width = _textBox.PreferredHeight
            };
            _button.Paint += (s, e) => DrawArrow(e.Graphics, _button.ClientRectangle);
            // While the popup is open, a click on the button closes it before the button sees it.
            _button.Click += (s, e) => ShowPopup();
            _toolTip = new ToolTip();
            _clickFilter = new ClickFilter(this);
            Controls.Add(_textBox);
            Controls.Add(_button);
            SetStyle(ControlStyles.Selectable, false);
            Size = DefaultSize;
            UpdateDisplay();
        }

        public event CancelEventHandler QueryPopUp;

        public RepositoryItemPopupContainerEdit Properties { get; }

        public override string Text
        {
            get => _text ?? string.Empty;
            set
            {
                _text = value;
                UpdateDisplay();
                OnTextChanged(EventArgs.Empty);
            }
        }

        public string ToolTip
        {
            get => _toolTipText;
            set
            {
                _toolTipText = value;
                _toolTip.SetToolTip(_textBox, value);
                _toolTip.SetToolTip(_button, value);
            }
        }

        protected override Size DefaultSize => new Size(150, 20);

        /// <summary>
        /// Shows the popup, no smaller than PopupFormMinSize and no narrower than the editor, unless
        /// QueryPopUp cancels it.
        /// </summary>
        public void ShowPopup()
        {
            PopupContainerControl control = Properties.PopupControl;
            if (_popupOpen || control == null)
            {
                return;
            }
            var e = new CancelEventArgs();
            QueryPopUp?.Invoke(this, e);
            if (e.Cancel)
            {
                return;
            }
            if (_popupForm == null || control.Parent != _popupForm)
            {
                CreatePopupForm(control);
            }
            Size minSize = Properties.PopupFormMinSize;
            var size = new Size(Math.Max(Math.Max(control.Width, minSize.Width), Width), Math.Max(control.Height, minSize.Height));
            // Below the editor, or above it where the screen has no room below.
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            Point location = PointToScreen(new Point(0, Height));
            if (location.Y + size.Height > screen.Bottom)
            {
                location.Y = Math.Max(screen.Top, location.Y - Height - size.Height);
            }
            location.X = Math.Max(screen.Left, Math.Min(location.X, screen.Right - size.Width));
            _popupForm.Bounds = new Rectangle(location, size);
            _popupOpen = true;
            Application.AddMessageFilter(_clickFilter);
            _popupForm.Show(FindForm());
            control.SelectNextControl(null, true, true, true, true);
        }

        public void ClosePopup()
        {
            ClosePopup(PopupCloseMode.Normal, true);
        }

        internal void UpdateDisplay()
        {
            if (_textBox == null)
            {
                return;
            }
            bool prompt = _text == null || (_text.Length == 0 && Properties.NullValuePromptShowForEmptyValue);
            if (prompt && !string.IsNullOrEmpty(Properties.NullValuePrompt))
            {
                _textBox.ForeColor = SystemColors.GrayText;
                _textBox.Text = Properties.NullValuePrompt;
            }
            else
            {
                _textBox.ForeColor = SystemColors.WindowText;
                _textBox.Text = Text;
            }
            // The text box takes the focus without selecting the text.
            _textBox.Select(0, 0);
        }

        /// <summary>
        /// Called once the popup has closed.
        /// </summary>
        protected virtual void OnPopupClosed(PopupCloseMode closeMode)
        {
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // One line high, as the text box is.
            base.SetBoundsCore(x, y, width, _textBox == null ? height : _textBox.PreferredHeight, specified);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _textBox.Focus();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                ClosePopup(PopupCloseMode.Immediate, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClosePopup(PopupCloseMode.Immediate, false);
                DisposePopupForm();
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void CreatePopupForm(PopupContainerControl control)
        {
            DisposePopupForm();
            _popupForm = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                KeyPreview = true,
                Padding = new Padding(1)
            };
            _popupForm.Paint += (s, e) =>
            {
                Rectangle border = _popupForm.ClientRectangle;
                border.Width--;
                border.Height--;
                e.Graphics.DrawRectangle(SystemPens.ControlDark, border);
            };
            _popupForm.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    ClosePopup(PopupCloseMode.Cancel, true);
                }
                else
                {
                    HandleCloseUpKey(e);
                }
            };
            // Another window taking the focus closes the popup as a click outside it does.
            _popupForm.Deactivate += (s, e) => ClosePopup(PopupCloseMode.Cancel, false);
            _popupForm.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    ClosePopup(PopupCloseMode.Cancel, true);
                }
            };
            control.Dock = DockStyle.Fill;
            _popupForm.Controls.Add(control);
        }

        private void DisposePopupForm()
        {
            if (_popupForm != null)
            {
                // The popup control is the caller's: it is taken out of the form, not disposed.
                _popupForm.Controls.Clear();
                _popupForm.Dispose();
                _popupForm = null;
            }
        }

        private void HandleCloseUpKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.KeyCode == Keys.Down && e.Alt))
            {
                e.Handled = true;
                if (_popupOpen)
                {
                    ClosePopup(PopupCloseMode.CloseUpKey, true);
                }
                else
                {
                    ShowPopup();
                }
            }
        }

        private void ClosePopup(PopupCloseMode closeMode, bool focusEditor)
        {
            // Hiding the form deactivates it, which comes back here: the first call closes.
            if (!_popupOpen)
            {
                return;
            }
            _popupOpen = false;
            Application.RemoveMessageFilter(_clickFilter);
            bool popupHadFocus = _popupForm.ContainsFocus;
            _popupForm.Hide();
            if (focusEditor && popupHadFocus)
            {
                FindForm()?.Activate();
                _textBox.Focus();
            }
            OnPopupClosed(closeMode);
        }

        private static void DrawArrow(Graphics graphics, Rectangle bounds)
        {
            int x = bounds.Left + bounds.Width / 2;
            int y = bounds.Top + bounds.Height / 2;
            Point[] arrow = { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
            graphics.FillPolygon(SystemBrushes.ControlText, arrow);
        }

        /// <summary>
        /// While the popup is open: a click outside it closes it (Cancel) and goes on to where it was
        /// made; a click on the drop-down button closes it (ButtonClick) and goes no further.
        /// </summary>
        private class ClickFilter : IMessageFilter
        {
            private readonly PopupContainerEdit _owner;

            public ClickFilter(PopupContainerEdit owner)
            {
                _owner = owner;
            }

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_LBUTTONDOWN && m.Msg != WM_RBUTTONDOWN && m.Msg != WM_MBUTTONDOWN
                    && m.Msg != WM_NCLBUTTONDOWN && m.Msg != WM_NCRBUTTONDOWN)
                {
                    return false;
                }
                Control target = Control.FromChildHandle(m.HWnd);
                if (target != null && target.FindForm() == _owner._popupForm)
                {
                    return false;
                }
                if (target == _owner._button)
                {
                    _owner.ClosePopup(PopupCloseMode.ButtonClick, true);
                    return true;
                }
                _owner.ClosePopup(PopupCloseMode.Cancel, false);
                return false;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupContainerEdit : RepositoryItem
    {
        private readonly PopupContainerEdit _owner;
        private string _nullValuePrompt;
        private bool _nullValuePromptShowForEmptyValue;

        internal RepositoryItemPopupContainerEdit(PopupContainerEdit owner)
        {
            _owner = owner;
        }

        public PopupContainerControl PopupControl { get; set; }

        public Size PopupFormMinSize { get; set; }

        /// <summary>
        /// The stand-in's popup has no close button or size grip, which is what false asks.
        /// </summary>
        public bool ShowPopupCloseButton { get; set; } = true;

        public string NullValuePrompt
        {
            get => _nullValuePrompt;
            set
            {
                _nullValuePrompt = value;
                _owner.UpdateDisplay();
            }
        }

        /// <summary>
        /// The prompt stands also in an empty text, not only before any text is set.
        /// </summary>
        public bool NullValuePromptShowForEmptyValue
        {
            get => _nullValuePromptShowForEmptyValue;
            set
            {
                _nullValuePromptShowForEmptyValue = value;
                _owner.UpdateDisplay();
            }
        }
    }
}
