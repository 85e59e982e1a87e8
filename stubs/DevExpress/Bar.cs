// Stands in for DevExpress's DevExpress.XtraBars.Bar, BarDockStyle and OptionsBar (DevExpress is not to
// be used): a toolbar of a BarManager. A bar docked at an edge (DockStyle Top, Bottom, Left or Right) is
// shown as a WinForms tool strip docked there on the manager's Form, outside the form's other docked
// controls; a Standalone bar is shown at the top of its StandaloneBarDockControl; a bar docked nowhere
// (None, Standalone without a dock control) is not shown. Its buttons are its LinksPersistInfo's items,
// built again when the links change; a link's user-defined Width sizes its item.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
        Standalone
    }

    [System.Flags]
    public enum BarCanDockStyle
    {
        None = 0,
        Floating = 1,
        Top = 2,
        Left = 4,
        Right = 8,
        Bottom = 16,
        Standalone = 32,
        All = Floating | Top | Left | Right | Bottom | Standalone
    }

    public class Bar
    {
        private ToolStrip _toolStrip;
        private string _text;
        private BarDockStyle _dockStyle;

        public Bar()
        {
            LinksPersistInfo = new LinksInfo(OnLinksChanged);
            OptionsBar = new OptionsBar(this);
        }

        public string BarName { get; set; }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                if (_toolStrip != null)
                {
                    _toolStrip.Text = value;
                }
            }
        }

        public BarDockStyle DockStyle
        {
            get => _dockStyle;
            set
            {
                _dockStyle = value;
                Manager?.UpdateBars();
            }
        }

        public LinksInfo LinksPersistInfo { get; }

        /// <summary>
        /// Kept only: the stand-in's bars are not dragged.
        /// </summary>
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;

        /// <summary>
        /// Kept only: each bar docked at an edge takes its own row.
        /// </summary>
        public int DockCol { get; set; }

        public int DockRow { get; set; }

        /// <summary>
        /// Where a Standalone bar is shown.
        /// </summary>
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }

        public OptionsBar OptionsBar { get; }

        public BarManager Manager { get; internal set; }

        /// <summary>
        /// Shows the bar on the control (or takes it off when it is docked nowhere), outermost.
        /// </summary>
        internal void Show(Control form)
        {
            DockStyle dock = ToDockStyle(_dockStyle);
            if (_dockStyle == BarDockStyle.Standalone && StandaloneBarDockControl != null)
            {
                form = StandaloneBarDockControl;
                dock = System.Windows.Forms.DockStyle.Top;
            }
            if (dock == System.Windows.Forms.DockStyle.None)
            {
                Hide();
                return;
            }
            if (_toolStrip == null)
            {
                _toolStrip = new ToolStrip();
            }
            _toolStrip.Dock = dock;
            _toolStrip.Text = _text;
            _toolStrip.Name = BarName;
            _toolStrip.ImageList = Manager?.Images;
            _toolStrip.GripStyle = OptionsBar.DrawDragBorder ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
            if (_toolStrip.Parent != form)
            {
                _toolStrip.Parent?.Controls.Remove(_toolStrip);
                form.Controls.Add(_toolStrip);
            }
            // The last of the controls is docked first, so the bar comes outside the others.
            form.Controls.SetChildIndex(_toolStrip, form.Controls.Count - 1);
            BuildItems();
        }

        internal void Hide()
        {
            if (_toolStrip == null)
            {
                return;
            }
            ReleaseItems();
            _toolStrip.Parent?.Controls.Remove(_toolStrip);
            _toolStrip.Dispose();
            _toolStrip = null;
        }

        internal void UpdateOptions()
        {
            if (_toolStrip != null)
            {
                _toolStrip.GripStyle = OptionsBar.DrawDragBorder ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
            }
        }

        internal void UpdateImages()
        {
            if (_toolStrip != null)
            {
                _toolStrip.ImageList = Manager?.Images;
            }
        }

        private static DockStyle ToDockStyle(BarDockStyle dockStyle)
        {
            switch (dockStyle)
            {
                case BarDockStyle.Top:
                    return System.Windows.Forms.DockStyle.Top;
                case BarDockStyle.Bottom:
                    return System.Windows.Forms.DockStyle.Bottom;
                case BarDockStyle.Left:
                    return System.Windows.Forms.DockStyle.Left;
                case BarDockStyle.Right:
                    return System.Windows.Forms.DockStyle.Right;
                default:
                    return System.Windows.Forms.DockStyle.None;
            }
        }

        private void OnLinksChanged()
        {
            if (_toolStrip != null && Manager != null && !Manager.IsInitializing)
            {
                BuildItems();
            }
        }

        private void BuildItems()
        {
            ReleaseItems();
            _toolStrip.SuspendLayout();
            foreach (LinkPersistInfo link in LinksPersistInfo)
            {
                if (link.Item == null)
                {
                    continue;
                }
                if (link.BeginGroup && _toolStrip.Items.Count > 0)
                {
                    _toolStrip.Items.Add(new ToolStripSeparator());
                }
                ToolStripItem item = link.Item.CreateToolStripItem(false);
                if ((link.UserDefine & BarLinkUserDefines.Width) != 0)
                {
                    item.AutoSize = false;
                    item.Width = link.Width;
                }
                item.Available &= link.Visible;
                _toolStrip.Items.Add(item);
            }
            _toolStrip.ResumeLayout();
        }

        private void ReleaseItems()
        {
            var items = new ToolStripItem[_toolStrip.Items.Count];
            _toolStrip.Items.CopyTo(items, 0);
            _toolStrip.Items.Clear();
            foreach (ToolStripItem item in items)
            {
                (item.Tag as BarItem)?.ReleaseToolStripItem(item);
                item.Dispose();
            }
        }
    }

    public class OptionsBar
    {
        private readonly Bar _bar;
        private bool _drawDragBorder = true;

        internal OptionsBar(Bar bar)
        {
            _bar = bar;
        }

        /// <summary>
        /// Kept only: the stand-in's bars have no customization button.
        /// </summary>
        public bool AllowQuickCustomization { get; set; } = true;

        /// <summary>
        /// Whether the bar shows a grip at its start.
        /// </summary>
        public bool DrawDragBorder
        {
            get => _drawDragBorder;
            set
            {
                _drawDragBorder = value;
                _bar.UpdateOptions();
            }
        }

        /// <summary>
        /// Kept only: a docked tool strip takes its whole row (or column) anyway.
        /// </summary>
        public bool UseWholeRow { get; set; }

        /// <summary>
        /// Kept only: the stand-in's bars have no close button.
        /// </summary>
        public bool DisableClose { get; set; }

        /// <summary>
        /// Kept only: the stand-in's bars are not customized.
        /// </summary>
        public bool DisableCustomization { get; set; }
    }
}
