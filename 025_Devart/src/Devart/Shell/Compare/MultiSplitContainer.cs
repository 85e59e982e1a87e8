/*
 * Arranges up to three panels side by side inside a middle host, and that host between optional
 * top and bottom panels, with draggable splitters between visible neighbours. Two SplitLayout
 * instances, one per axis, keep a relative share for each panel. Dragging a splitter captures
 * shares from the current sizes, double-clicking resets them to equal, and resizes or visibility
 * changes turn them back into splitter positions. Layout work is batched by a nesting counter that
 * switches window redrawing off for the outermost batch. Event wiring and the first arrangement
 * wait for the window handle, and position updates are posted through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Interop;
namespace Devart.Shell.Compare
{
    public class MultiSplitContainer : FixedControl
    {
        #region Fields
        /// <summary>
        /// Windows message that switches redrawing of a window on (wParam 1) or off (wParam 0);
        /// sent by SetLayoutActive.
        /// </summary>
        private const int WmSetRedraw = 0x000B;
        private HostPanel leftPanel;
        private HostPanel centerPanel;
        private HostPanel rightPanel;
        private HostPanel topPanel;
        /// <summary>
        /// Hosts the left, center and right panels and the vertical splitters, and itself sits
        /// between the top and bottom panels, so it is both a panel of the top-to-bottom axis and
        /// the area of the side-by-side axis.
        /// </summary>
        private FixedPanel middlePanel;
        private HostPanel bottomPanel;
        private DoubleBufferedSplitter verticalSplitter1;
        private DoubleBufferedSplitter verticalSplitter2;
        private DoubleBufferedSplitter horizontalSplitter1;
        private DoubleBufferedSplitter horizontalSplitter2;
        /// <summary>
        /// Nesting depth of BeginSplitUpdate/EndSplitUpdate batches; while nonzero, the
        /// splitter-moved handlers leave the stored shares alone.
        /// </summary>
        private int updateCount;
        /// <summary>
        /// Set by Dispose so that split updates already queued through BeginInvoke return early.
        /// </summary>
        private bool isDisposed;
        /// <summary>
        /// Lays out left, center and right along the width, using the vertical splitters.
        /// </summary>
        private SplitLayout _vertical;
        /// <summary>
        /// Lays out top, middle and bottom along the height, using the horizontal splitters.
        /// </summary>
        private SplitLayout _horizontal;
        #endregion

        #region Constructor
        public MultiSplitContainer()
        {
            InitializeComponent();

            // Side-by-side axis: its splitters are parented to middlePanel, 40 pixels thick, with
            // at least 70 pixels per panel.
            _vertical = new SplitLayout(this, middlePanel, true, leftPanel, centerPanel, rightPanel, verticalSplitter1, verticalSplitter2);
            _vertical.SetMinPanelSize(70);
            _vertical.SetSplitterThickness(40);

            // Top-to-bottom axis: its splitters are parented to the container itself.
            _horizontal = new SplitLayout(this, this, false, topPanel, middlePanel, bottomPanel, horizontalSplitter1, horizontalSplitter2);
            _horizontal.SetMinPanelSize(70);
            _horizontal.SetSplitterThickness(5);

            // Only left and right start shown. VisibleChanged handlers are not attached yet, so
            // OnHandleCreated arranges for these settings itself.
            TopPanel.Visible = false;
            CenterPanel.Visible = false;
            BottomPanel.Visible = false;
        }

        #endregion

        #region Properties

        public HostPanel LeftPanel
        {
            get { return leftPanel; }
        }
        public HostPanel CenterPanel
        {
            get { return centerPanel; }
        }
        public HostPanel RightPanel
        {
            get { return rightPanel; }
        }
        public HostPanel TopPanel
        {
            get { return topPanel; }
        }
        public HostPanel BottomPanel
        {
            get { return bottomPanel; }
        }
        public Panel MiddleHostPanel
        {
            get { return middlePanel; }
        }
        /// <summary>
        /// Thickness of both vertical splitters; setting it also recomputes the container's minimum
        /// width.
        /// </summary>
        public int SplitterWidth
        {
            get { return _vertical.GetSplitterThickness(); }
            set { _vertical.SetSplitterThickness(value); }
        }
        public int SplitterHeight
        {
            get { return _horizontal.GetSplitterThickness(); }
            set { _horizontal.SetSplitterThickness(value); }
        }
        public int MinimumPanelHeight
        {
            get { return _horizontal.GetMinPanelSize(); }
            set { _horizontal.SetMinPanelSize(value); }
        }
        public int MinimumPanelWidth
        {
            get { return _vertical.GetMinPanelSize(); }
            set { _vertical.SetMinPanelSize(value); }
        }
        /// <summary>
        /// Yields both vertical splitters whether or not they are currently shown.
        /// </summary>
        public IEnumerable<DoubleBufferedSplitter> VericalSplitters
        {
            get
            {
                yield return verticalSplitter1;
                yield return verticalSplitter2;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Maps a vertical splitter to the two visible panels it separates. With all three visible,
        /// splitter 1 gives left/center and splitter 2 center/right. With two adjacent panels
        /// visible only splitter 1 maps, and splitter 2 gives nulls. With only left and right
        /// visible, any splitter gives that pair. Both outputs stay null when fewer than two panels
        /// are visible.
        /// </summary>
        public void ObtainVerticalPanelsBySplitter(DoubleBufferedSplitter splitter, out HostPanel panel1, out HostPanel panel2)
        {
            panel1 = null;
            panel2 = null;

            if (LeftPanel.Visible && CenterPanel.Visible && RightPanel.Visible)
            {
                if (splitter == verticalSplitter1)
                {
                    panel1 = LeftPanel;
                    panel2 = CenterPanel;
                }
                else if (splitter == verticalSplitter2)
                {
                    panel1 = CenterPanel;
                    panel2 = RightPanel;
                }
            }
            else if (LeftPanel.Visible && CenterPanel.Visible)
            {
                if (splitter == verticalSplitter1)
                {
                    panel1 = LeftPanel;
                    panel2 = CenterPanel;
                }
                else if (splitter == verticalSplitter2)
                {
                    panel1 = null;
                    panel2 = null;
                }
            }
            else if (CenterPanel.Visible && RightPanel.Visible)
            {
                if (splitter == verticalSplitter1)
                {
                    panel1 = CenterPanel;
                    panel2 = RightPanel;
                }
                else if (splitter == verticalSplitter2)
                {
                    panel1 = null;
                    panel2 = null;
                }
            }
            else if (LeftPanel.Visible && RightPanel.Visible)
            {
                panel1 = LeftPanel;
                panel2 = RightPanel;
            }
        }

        /// <summary>
        /// Opens a layout batch; only the outermost call turns redrawing off, so nested batches
        /// such as ApplySplitPositions inside UpdateAndRedrawPanels add nothing. Every call needs a
        /// matching EndSplitUpdate, or redrawing stays off.
        /// </summary>
        public void BeginSplitUpdate()
        {
            if (updateCount == 0)
            {
                SetLayoutActive(false);
            }

            updateCount++;
        }

        /// <summary>
        /// Redrawing resumes, and the control repaints, only when the count returns to zero.
        /// </summary>
        public void EndSplitUpdate()
        {
            updateCount--;

            if (updateCount == 0)
            {
                SetLayoutActive(true);
            }
        }
        #endregion

        #region Protected members

        /// <summary>
        /// Handlers are attached here and removed in OnHandleDestroyed, so a recreated handle gets
        /// one subscription each. The arrangement that follows applies the visibility set in the
        /// constructor.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            verticalSplitter1.SplitterMoved += VerticalSplitterMoved;
            verticalSplitter1.DoubleClick += VerticalSplitterDoubleClick;
            verticalSplitter2.SplitterMoved += VerticalSplitterMoved;
            verticalSplitter2.DoubleClick += VerticalSplitterDoubleClick;

            horizontalSplitter1.SplitterMoved += HorizontalSplitterMoved;
            horizontalSplitter1.DoubleClick += HorizontalSplitterDoubleClick;
            horizontalSplitter2.SplitterMoved += HorizontalSplitterMoved;
            horizontalSplitter2.DoubleClick += HorizontalSplitterDoubleClick;

            leftPanel.VisibleChanged += OnChildPanelVisibleChanged;
            centerPanel.VisibleChanged += OnChildPanelVisibleChanged;
            rightPanel.VisibleChanged += OnChildPanelVisibleChanged;
            topPanel.VisibleChanged += OnChildPanelVisibleChanged;
            bottomPanel.VisibleChanged += OnChildPanelVisibleChanged;
            middlePanel.VisibleChanged += OnChildPanelVisibleChanged;

            PerformPanelsRearrange();
            RedrawSplits();
        }


        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            verticalSplitter1.SplitterMoved -= VerticalSplitterMoved;
            verticalSplitter1.DoubleClick -= VerticalSplitterDoubleClick;
            verticalSplitter2.SplitterMoved -= VerticalSplitterMoved;
            verticalSplitter2.DoubleClick -= VerticalSplitterDoubleClick;

            horizontalSplitter1.SplitterMoved -= HorizontalSplitterMoved;
            horizontalSplitter1.DoubleClick -= HorizontalSplitterDoubleClick;
            horizontalSplitter2.SplitterMoved -= HorizontalSplitterMoved;
            horizontalSplitter2.DoubleClick -= HorizontalSplitterDoubleClick;

            leftPanel.VisibleChanged -= OnChildPanelVisibleChanged;
            centerPanel.VisibleChanged -= OnChildPanelVisibleChanged;
            rightPanel.VisibleChanged -= OnChildPanelVisibleChanged;
            topPanel.VisibleChanged -= OnChildPanelVisibleChanged;
            bottomPanel.VisibleChanged -= OnChildPanelVisibleChanged;
            middlePanel.VisibleChanged -= OnChildPanelVisibleChanged;
        }


        /// <summary>
        /// A new size changes the available length, so positions are recomputed from the stored
        /// shares rather than left where docking put them.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RedrawSplits();
        }

        /// <summary>
        /// The body runs once; the flag it sets also stops queued split updates. The base class is
        /// disposed only when a window handle exists.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            isDisposed = true;

            if (IsHandleCreated)
                base.Dispose(disposing);
        }

        #endregion

        #region Private member

        #region Event handlers

        /// <summary>
        /// Inside an open batch redrawing is already off, so this handler neither suspends nor
        /// resumes it. Otherwise it suspends redrawing just around the re-docking. Split positions
        /// are applied later by the posted update.
        /// </summary>
        private void OnChildPanelVisibleChanged(object sender, EventArgs e)
        {
            bool preventUpdate = updateCount > 0;
            if (!preventUpdate)
                SetLayoutActive(false);

            try
            {
                PerformPanelsRearrange();
                RedrawSplits();
            }
            finally
            {
                if (!preventUpdate)
                    SetLayoutActive(true);
            }
        }

        /// <summary>
        /// Double-clicking either splitter of an axis makes all panels of that axis equal again.
        /// </summary>
        private void VerticalSplitterDoubleClick(object sender, EventArgs e)
        {
            _vertical.ResetPanelWeights();
        }
        private void HorizontalSplitterDoubleClick(object sender, EventArgs e)
        {
            _horizontal.ResetPanelWeights();
        }

        /// <summary>
        /// Skipped during a batch, so positions the code sets itself are not written back as
        /// shares; only moves outside batches update them.
        /// </summary>
        private void HorizontalSplitterMoved(object sender, SplitterEventArgs e)
        {
            if (updateCount != 0)
                return;

            _horizontal.CapturePanelWeights();
        }

        private void VerticalSplitterMoved(object sender, SplitterEventArgs e)
        {
            if (updateCount != 0)
                return;

            _vertical.CapturePanelWeights();
        }

        #endregion Event handlers

        /// <summary>
        /// Queues the update on the message loop instead of running it now, so it sees sizes after
        /// the current layout. BeginInvoke needs a handle, hence the check.
        /// </summary>
        private void RedrawSplits()
        {
            if (!IsHandleCreated)
                return;

            BeginInvoke((MethodInvoker)UpdateAndRedrawPanels);
        }
        /// <summary>
        /// Applies both axes inside one batch, so redrawing is switched off once around both.
        /// </summary>
        private void UpdateAndRedrawPanels()
        {
            if (isDisposed)
                return;

            BeginSplitUpdate();

            try
            {
                _vertical.ApplySplitPositions();
                _horizontal.ApplySplitPositions();
            }
            finally
            {
                EndSplitUpdate();
            }
        }

        private void PerformPanelsRearrange()
        {
            _vertical.PeformPanelsRearrange();
            _horizontal.PeformPanelsRearrange();
        }

        /// <summary>
        /// Sends WM_SETREDRAW to the container's own window. On resume, the control and all its
        /// children are invalidated because painting was skipped while redrawing was off.
        /// </summary>
        private void SetLayoutActive(bool active)
        {
            NativeMethods.SendMessage(Handle, WmSetRedraw, active ? 1 : 0, 0);

            if (active)
                Invalidate(true);
        }

        /// <summary>
        /// Creates the panels and splitters with their initial docking. PeformPanelsRearrange and
        /// ApplySplitPositions later reset docking, splitter parents and positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.middlePanel = new FixedPanel();
            this.centerPanel = new HostPanel(false);
            this.verticalSplitter2 = new DoubleBufferedSplitter();
            this.rightPanel = new HostPanel(false);
            this.verticalSplitter1 = new DoubleBufferedSplitter();
            this.leftPanel = new HostPanel(true);
            this.topPanel = new HostPanel(false);
            this.bottomPanel = new HostPanel(false);
            this.horizontalSplitter1 = new DoubleBufferedSplitter();
            this.horizontalSplitter2 = new DoubleBufferedSplitter();
            this.middlePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // AutoScrollOffset
            // 
            this.AutoScrollOffset = new System.Drawing.Point(10, 10);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // middlePanel
            // 
            this.middlePanel.Controls.Add(this.centerPanel);
            this.middlePanel.Controls.Add(this.verticalSplitter2);
            this.middlePanel.Controls.Add(this.rightPanel);
            this.middlePanel.Controls.Add(this.verticalSplitter1);
            this.middlePanel.Controls.Add(this.leftPanel);
            this.middlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.middlePanel.Location = new System.Drawing.Point(0, 172);
            this.middlePanel.Name = "topHost";
            this.middlePanel.Size = new System.Drawing.Size(853, 205);
            this.middlePanel.TabIndex = 0;
            // 
            // centerPanel
            // 
            this.centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.centerPanel.Location = new System.Drawing.Point(282, 0);
            this.centerPanel.Name = "centerPanel";
            this.centerPanel.Size = new System.Drawing.Size(232, 205);
            this.centerPanel.TabIndex = 0;
            // 
            // verticalSplitter2
            // 
            this.verticalSplitter2.Dock = System.Windows.Forms.DockStyle.Right;
            this.verticalSplitter2.Location = new System.Drawing.Point(514, 0);
            this.verticalSplitter2.Name = "verticalSplitter2";
            this.verticalSplitter2.Size = new System.Drawing.Size(40, 205);
            this.verticalSplitter2.TabIndex = 1;
            this.verticalSplitter2.TabStop = false;
            // 
            // rightPanel
            // 
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(554, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(299, 205);
            this.rightPanel.TabIndex = 2;
            // 
            // verticalSplitter1
            // 
            this.verticalSplitter1.Location = new System.Drawing.Point(242, 0);
            this.verticalSplitter1.Name = "verticalSplitter1";
            this.verticalSplitter1.Size = new System.Drawing.Size(40, 205);
            this.verticalSplitter1.TabIndex = 3;
            this.verticalSplitter1.TabStop = false;
            // 
            // leftPanel
            // 
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(242, 205);
            this.leftPanel.TabIndex = 4;
            // 
            // topPanel
            // 
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(200, 100);
            this.topPanel.TabIndex = 4;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 417);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(853, 164);
            this.bottomPanel.TabIndex = 2;
            // 
            // horizontalSplitter1
            // 
            this.horizontalSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.horizontalSplitter1.Location = new System.Drawing.Point(0, 0);
            this.horizontalSplitter1.Name = "horizontalSplitter1";
            this.horizontalSplitter1.Size = new System.Drawing.Size(853, 172);
            this.horizontalSplitter1.TabIndex = 3;
            this.horizontalSplitter1.TabStop = false;
            // 
            // horizontalSplitter2
            // 
            this.horizontalSplitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.horizontalSplitter2.Location = new System.Drawing.Point(0, 377);
            this.horizontalSplitter2.Name = "horizontalSplitter2";
            this.horizontalSplitter2.Size = new System.Drawing.Size(853, 40);
            this.horizontalSplitter2.TabIndex = 1;
            this.horizontalSplitter2.TabStop = false;
            // 
            // MultiSplitContainer
            // 
            this.Controls.Add(this.middlePanel);
            this.Controls.Add(this.horizontalSplitter2);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.horizontalSplitter1);
            this.Controls.Add(this.topPanel);
            this.Name = "MultiSplitContainer";
            this.Size = new System.Drawing.Size(853, 581);
            this.middlePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Nested Types
        /// <summary>
        /// Drives one axis of three panels and two splitters. It docks the visible panels, shows
        /// only the splitters needed between them, and keeps the owner's minimum size in step. It
        /// also converts per-panel shares into splitter positions and back. When horizontal is true
        /// the panels run along the owner's width, otherwise along its height.
        /// </summary>
        private class SplitLayout
        {
            public readonly DoubleBufferedSplitter firstSplitter;
            public readonly DoubleBufferedSplitter secondSplitter;
            private readonly MultiSplitContainer parent;
            private readonly bool horizontal;
            /// <summary>
            /// Control that shown splitters are parented to; it holds the three panels.
            /// </summary>
            private readonly Control rect;
            private readonly Panel panel1;
            private readonly Panel panel2;
            private readonly Panel panel3;
            //relative share, 1.0 by default means equal
            public readonly Dictionary<Panel, double> Map = new Dictionary<Panel, double>();
            public SplitLayout(MultiSplitContainer parent, Control middlePanel, bool horizontal, Panel panel1, Panel panel2, Panel panel3, DoubleBufferedSplitter firstSplitter, DoubleBufferedSplitter secondSplitter)
            {
                this.parent = parent;
                this.rect = middlePanel;
                this.horizontal = horizontal;
                this.panel1 = panel1;
                this.panel2 = panel2;
                this.panel3 = panel3;
                Map.Add(panel1, 1.0);
                Map.Add(panel2, 1.0);
                Map.Add(panel3, 1.0);
                this.firstSplitter = firstSplitter;
                this.secondSplitter = secondSplitter;
            }


            /// <summary>
            /// Reads the owner container's width or height, even for the side-by-side axis whose
            /// panels live in middlePanel, which is fill-docked in the container.
            /// </summary>
            public int GetAvailableLength()
            {
                return horizontal ? parent.Width : parent.Height;
            }
            /// <summary>
            /// Reads only the first splitter; SetSplitterThickness keeps both equal.
            /// </summary>
            public int GetSplitterThickness()
            {
                return horizontal ? firstSplitter.Width : firstSplitter.Height;
            }

            public void SetSplitterThickness(int value)
            {
                if (horizontal)
                {
                    firstSplitter.Width = value;
                    secondSplitter.Width = value;
                }
                else
                {
                    firstSplitter.Height = value;
                    secondSplitter.Height = value;
                }

                UpdateOwnerMinimumSize();
            }

            public int GetMinPanelSize()
            {
                return firstSplitter.MinSize;
            }
            /// <summary>
            /// MinSize limits the panel a splitter resizes and MinExtra the space left for the
            /// fill-docked panel, so both sides of each splitter keep at least this many pixels.
            /// </summary>
            public void SetMinPanelSize(int value)
            {
                firstSplitter.MinSize = value;
                firstSplitter.MinExtra = value;
                secondSplitter.MinSize = value;
                secondSplitter.MinExtra = value;

                UpdateOwnerMinimumSize();
            }

            public List<Panel> GetVisiblePanels()
            {
                List<Panel> result = new List<Panel>();

                foreach (var item in Map.Keys)
                {
                    if (item.Visible)
                        result.Add(item);
                }

                return result;
            }
            /// <summary>
            /// Smallest length that fits each visible panel at its minimum plus the splitters
            /// between them. Example: three panels at 70 with 40-pixel splitters need 3*70 + 2*40 =
            /// 290. With no visible panels the result is 0.
            /// </summary>
            public int ComputeMinimumLength()
            {
                int count = GetVisiblePanels().Count;
                int splitters = Math.Max(0, count - 1);
                return (count * GetMinPanelSize()) + (splitters * GetSplitterThickness());
            }
            /// <summary>
            /// Changes only this axis's dimension of the owner's MinimumSize and keeps the other.
            /// </summary>
            public void UpdateOwnerMinimumSize()
            {
                Size minSize = parent.MinimumSize;
                if (horizontal)
                    minSize.Width = ComputeMinimumLength();
                else
                    minSize.Height = ComputeMinimumLength();
                parent.MinimumSize = minSize;
            }

            /// <summary>
            /// Re-docks after a visibility change, collapsing hidden panels to an empty size. With
            /// three visible, panel1 docks to the leading edge, panel3 to the trailing edge, and
            /// panel2 fills. With two, the first visible one docks to the leading edge and the
            /// other fills. A single panel fills.
            /// </summary>
            public void PeformPanelsRearrange()
            {
                foreach (var panel in Map.Keys)
                {
                    if (!panel.Visible)
                        panel.Size = Size.Empty;
                }

                var visiblePanels = GetVisiblePanels();

                int panelCount = visiblePanels.Count;
                // The second splitter is shown only when all three panels are visible, the first
                // whenever two or more are.
                SetVisibility(secondSplitter, panelCount > 2);
                SetVisibility(firstSplitter, panelCount > 1);

                var fillStyle = horizontal ? DockStyle.Left : DockStyle.Top;
                var shrinkReverseStyle = horizontal ? DockStyle.Right : DockStyle.Bottom;

                if (panel1.Visible)
                    panel1.Dock = panelCount > 1 ? fillStyle : DockStyle.Fill;
                if (panel2.Visible)
                    panel2.Dock = panelCount == 2 && panel3.Visible ? fillStyle : DockStyle.Fill;
                if (panel3.Visible)
                    panel3.Dock = panelCount == 3 ? shrinkReverseStyle : DockStyle.Fill;

                // Fill-docked panels move to the front of the z-order, which WinForms docks last,
                // so they take the space the edge panels and splitters leave. This must follow
                // SetVisibility, which brings the splitters to the front.
                foreach (var p in visiblePanels)
                {
                    if (p.Dock == DockStyle.Fill)
                        p.BringToFront();
                }

                // The visible count may have changed, so the minimum size is recomputed.
                UpdateOwnerMinimumSize();
            }
            /// <summary>
            /// Divides the length left after the visible splitters in proportion to the visible
            /// panels' shares. The first splitter gets the leading panel's part (panel1, or panel2
            /// when panel1 is hidden) and the second the trailing one's (panel3, or panel2), since
            /// the second splitter is docked to the trailing edge. Example: width 800, 40-pixel
            /// splitters, three equal shares give (800-80)/3 = 240 each. Each position is capped at
            /// 800 - 2*(70+40) = 580.
            /// </summary>
            public void ApplySplitPositions()
            {
                if (parent.isDisposed)
                    return;

                parent.BeginSplitUpdate();

                try
                {
                    if (firstSplitter.Visible || secondSplitter.Visible)
                    {
                        int initialBoundSize = GetAvailableLength();
                        int initialSize = GetAvailableLength();

                        if (firstSplitter.Visible)
                            initialSize -= GetSplitterThickness();

                        if (secondSplitter.Visible)
                            initialSize -= GetSplitterThickness();

                        double percentSum = 0;
                        var visiblePanels = GetVisiblePanels();
                        foreach (var p in visiblePanels)
                        {
                            percentSum += Map[p];
                        }

                        int constraintedSize = GetAvailableLength() - (visiblePanels.Count - 1) * (GetMinPanelSize() + GetSplitterThickness());

                        //do it 2 times since setting a splitter can change the boundaries
                        for (int t = 0; t < 2; ++t)
                        {
                            bool isSet = true;
                            // Skipped once the owner's length differs from its start value, since
                            // the sizes computed above no longer fit. isSet goes false when a
                            // splitter did not keep the exact value, for example when clamped by
                            // MinSize or MinExtra, and that triggers the second pass.
                            if (firstSplitter.Visible && GetAvailableLength() == initialBoundSize)
                            {
                                Panel control = panel1.Visible ? panel1 : panel2;
                                int sp = Math.Min(constraintedSize, (int)Math.Round(Map[control] * initialSize / percentSum));
                                firstSplitter.SplitPosition = sp;
                                isSet &= firstSplitter.SplitPosition == sp;
                            }
                            if (secondSplitter.Visible && GetAvailableLength() == initialBoundSize)
                            {
                                Panel control = panel3.Visible ? panel3 : panel2;
                                int sp = Math.Min(constraintedSize, (int)Math.Round(Map[control] * initialSize / percentSum));
                                secondSplitter.SplitPosition = sp;
                                isSet &= secondSplitter.SplitPosition == sp;
                            }

                            if (isSet)
                                break;
                        }
                    }
                }
                finally
                {
                    parent.EndSplitUpdate();
                }
            }

            /// <summary>
            /// Resets the shares of all panels to equal and reapplies the split positions.
            /// </summary>
            public void ResetPanelWeights()
            {
                // Iterates a copy of the keys, because assigning values while enumerating the
                // dictionary's own key collection throws.
                foreach (var item in new List<Panel>(Map.Keys))
                {
                    Map[item] = 1.0;
                }
                ApplySplitPositions();
            }
            /// <summary>
            /// Records shares from the sizes the user dragged to, scaled to sum to about the number
            /// of visible panels, matching the default of 1.0 each. MaxBound is the length minus
            /// the visible splitters, and coeff is 3 when both splitters show. Example: width 800,
            /// one 40-pixel splitter, panels 300 and 460 give MaxBound 760 and shares 300*2/760 ≈
            /// 0.79 and 460*2/760 ≈ 1.21.
            /// </summary>
            public void CapturePanelWeights()
            {
                int coeff = 2;
                int MaxBound = GetAvailableLength() - GetSplitterThickness();

                if (firstSplitter.Visible && secondSplitter.Visible)
                {
                    coeff++;
                    MaxBound -= GetSplitterThickness();
                }

                //calculate shares of panels based on size of panels
                var visiblePanels = GetVisiblePanels();
                foreach (var p in visiblePanels)
                {
                    Map[p] = (horizontal ? p.Width : p.Height) * coeff / (double)MaxBound;
                }
            }
            /// <summary>
            /// A hidden splitter is detached from its parent so it takes no part in docking; a
            /// shown one is reattached and moved to the front.
            /// </summary>
            private void SetVisibility(DoubleBufferedSplitter splitter, bool show)
            {
                splitter.Visible = show;
                if (show)
                {
                    splitter.Parent = rect;
                    splitter.BringToFront();
                }
                else
                    splitter.Parent = null;

            }
        }

        #endregion
    }
}
