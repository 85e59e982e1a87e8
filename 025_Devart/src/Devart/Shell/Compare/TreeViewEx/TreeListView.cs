/*
 * Paints a tree as a flat list of rows under an optional header of column captions. The node
 * collections are given this control. RecalcLayout and the NotifyBefore/AfterNodeExpand calls
 * rebuild _rows by a depth-first walk of expanded nodes and resize the scroll bar. Painting and
 * hit-testing then index _rows starting from the scroll bar's value. Selection is a list, but a
 * click replaces it with the single clicked node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Shell.Compare.TreeViewEx
{
	/// <summary>
	/// A tree whose rows are split into columns. The first column holds the tree lines: each level
	/// is indented, and a node with children has a box that expands or collapses it on a click. A
	/// click elsewhere on a row selects and focuses its node.
	/// </summary>
	public class TreeListView : Control
	{
		/// <summary>
		/// Pixels per tree level; the first column also reserves one Indent for the expand box.
		/// </summary>
		private const int Indent = 16;

		private readonly TreeListColumnCollection _columns;
		private readonly TreeListViewNodes _nodes;
		/// <summary>
		/// Nodes painted with the highlight colour; exposed as the live list, so changes made
		/// through the property also need a repaint.
		/// </summary>
		private readonly List<Node> _nodesSelection = new List<Node>();
		/// <summary>
		/// The nodes now shown, top to bottom: every top-level node, and the children of each
		/// expanded node shown.
		/// </summary>
		private readonly List<Node> _rows = new List<Node>();
		private readonly VScrollBar _vScrollBar;
		/// <summary>
		/// May be null; it gets a focus rectangle only while the control has focus.
		/// </summary>
		private Node _focusedNode;

		public TreeListView()
		{
			_columns = new TreeListColumnCollection(this);
			_nodes = new TreeListViewNodes(this);
			_vScrollBar = new VScrollBar();
			_vScrollBar.Dock = DockStyle.Right;
			_vScrollBar.Visible = false;
			// Scrolling only moves the first row painted, so a repaint is all it needs.
			_vScrollBar.ValueChanged += delegate { Invalidate(); };
			// UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint; Selectable lets a
			// click give the control focus.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;
			this.Controls.Add(_vScrollBar);
		}

		public TreeListColumnCollection Columns
		{
			get { return _columns; }
		}

		public TreeListViewNodes Nodes
		{
			get { return _nodes; }
		}

		public List<Node> NodesSelection
		{
			get { return _nodesSelection; }
		}

		public Node FocusedNode
		{
			get { return _focusedNode; }
			set
			{
				_focusedNode = value;
				Invalidate();
			}
		}

		public bool IsDesignMode()
		{
			return DesignMode;
		}

		/// <summary>
		/// Rebuilds the list of rows shown after nodes were added, removed, expanded or collapsed.
		/// </summary>
		public void RecalcLayout()
		{
			// The whole list is rebuilt on every call, so the cost grows with the number of
			// visible nodes rather than with the size of the change.
			_rows.Clear();
			AddRows(_nodes);
			UpdateScrollBar();
			Invalidate();
		}

		/// <summary>
		/// When a node collapses, focus and selection on the nodes it hides move to the node.
		/// </summary>
		public void NotifyBeforeNodeExpand(Node node, bool expanding)
		{
			if (expanding)
				return;
			// For example, collapsing A while its grandchild is focused moves focus to A.
			if (_focusedNode != null && IsDescendant(_focusedNode, node))
				FocusedNode = node;
			// The collapsed node is added only if a hidden node was selected, and never twice.
			if (_nodesSelection.RemoveAll(n => IsDescendant(n, node)) > 0 && !_nodesSelection.Contains(node))
				_nodesSelection.Add(node);
		}

		public void NotifyAfterNodeExpand(Node node, bool expanded)
		{
			// Expanding and collapsing both change which rows are shown.
			RecalcLayout();
		}

		private int RowHeight
		{
			get { return Font.Height + 4; }
		}

		private int HeaderHeight
		{
			// With no columns there is no header row.
			get { return _columns.Count > 0 ? RowHeight : 0; }
		}

		private int VisibleRowCount
		{
			// Only whole rows count, at least 1; for example, a height of 200 with header and row
			// heights of 17 gives 10.
			get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight); }
		}

		private void AddRows(NodeCollection nodes)
		{
			foreach (Node node in nodes)
			{
				// Depth-first, so each node's shown descendants directly follow it, in collection
				// order.
				_rows.Add(node);
				if (node.Expanded)
					AddRows(node.Nodes);
			}
		}

		private static bool IsDescendant(Node node, Node ancestor)
		{
			// Walks up the parent chain; a node is not its own descendant.
			for (Node parent = node.Parent; parent != null; parent = parent.Parent)
			{
				if (parent == ancestor)
					return true;
			}
			return false;
		}

		private void UpdateScrollBar()
		{
			int visibleRows = VisibleRowCount;
			bool needed = _rows.Count > visibleRows;
			_vScrollBar.Visible = needed;
			if (needed)
			{
				_vScrollBar.Minimum = 0;
				// Maximum is the last row index and LargeChange one page, so the thumb stops at
				// the last full page. For example, 25 rows with 10 visible allow values 0 to 15.
				_vScrollBar.Maximum = _rows.Count - 1;
				_vScrollBar.LargeChange = visibleRows;
				_vScrollBar.SmallChange = 1;
				// Clamps the top row after rows were removed or the control grew.
				_vScrollBar.Value = Math.Min(_vScrollBar.Value, _rows.Count - visibleRows);
			}
			else
			{
				// Everything fits, so drawing starts at the first row.
				_vScrollBar.Value = 0;
			}
		}

		/// <summary>
		/// The column widths from the left; with no columns the node's first value fills the row.
		/// </summary>
		private List<KeyValuePair<int, int>> GetColumnBounds()
		{
			List<KeyValuePair<int, int>> bounds = new List<KeyValuePair<int, int>>();
			// Leaves out the scroll bar when it is shown; this width is used only when there are
			// no columns.
			int width = ClientSize.Width - (_vScrollBar.Visible ? _vScrollBar.Width : 0);
			if (_columns.Count == 0)
			{
				bounds.Add(new KeyValuePair<int, int>(0, width));
				return bounds;
			}
			int x = 0;
			// Columns lie left to right at their own widths. For example, widths 100 and 80 give
			// (0,100) and (100,80), and the row spans 180 even in a wider control.
			foreach (TreeListColumn column in _columns)
			{
				bounds.Add(new KeyValuePair<int, int>(x, column.Width));
				x += column.Width;
			}
			return bounds;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			List<KeyValuePair<int, int>> bounds = GetColumnBounds();
			int rowHeight = RowHeight;
			const TextFormatFlags textFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;

			for (int c = 0; c < _columns.Count; c++)
			{
				Rectangle header = new Rectangle(bounds[c].Key, 0, bounds[c].Value, rowHeight);
				g.FillRectangle(SystemBrushes.Control, header);
				g.DrawRectangle(SystemPens.ControlDark, header.X, header.Y, header.Width - 1, header.Height - 1);
				TextRenderer.DrawText(g, _columns[c].Caption, Font, Rectangle.Inflate(header, -3, 0), SystemColors.ControlText, textFlags);
			}

			int y = HeaderHeight;
			// Starts at the scroll bar's top row and stops once past the bottom edge, so only
			// visible rows are drawn.
			for (int i = _vScrollBar.Value; i < _rows.Count && y < ClientSize.Height; i++, y += rowHeight)
			{
				Node node = _rows[i];
				bool selected = _nodesSelection.Contains(node);
				Color foreColor = selected ? SystemColors.HighlightText : ForeColor;
				// The highlight spans the total width of the columns, not the whole control.
				int rowWidth = bounds[bounds.Count - 1].Key + bounds[bounds.Count - 1].Value;
				Rectangle row = new Rectangle(0, y, rowWidth, rowHeight);
				if (selected)
					g.FillRectangle(SystemBrushes.Highlight, row);

				for (int c = 0; c < bounds.Count; c++)
				{
					Rectangle cell = new Rectangle(bounds[c].Key, y, bounds[c].Value, rowHeight);
					if (c == 0)
					{
						int indent = node.Level * Indent;
						if (node.Nodes.Count > 0)
						{
							// The 8-pixel box is centred in its level's Indent slot; at level 2 it
							// starts 32 + 3 pixels into the cell.
							Rectangle box = new Rectangle(cell.X + indent + (Indent - 9) / 2, y + (rowHeight - 9) / 2, 8, 8);
							g.FillRectangle(SystemBrushes.Window, box);
							g.DrawRectangle(SystemPens.ControlDark, box);
							// The minus is always drawn; the vertical stroke below turns it into a
							// plus while collapsed.
							g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
							if (!node.Expanded)
								g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
						}
						// Text starts after the indent and the box slot, for example 48 pixels in
						// at level 2.
						cell.X += indent + Indent;
						cell.Width -= indent + Indent;
					}
					// Cell c shows node value c; with no columns the single cell shows value 0.
					TextRenderer.DrawText(g, Convert.ToString(node[c]), Font, cell, foreColor, textFlags);
				}

				if (node == _focusedNode && Focused)
					ControlPaint.DrawFocusRectangle(g, row, foreColor, selected ? SystemColors.Highlight : BackColor);
			}
			base.OnPaint(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button != MouseButtons.Left || e.Y < HeaderHeight)
				return;
			// Maps the click to a row. For example, header and row heights of 17, scroll value 5
			// and Y of 60 give row 5 + 2 = 7.
			int index = _vScrollBar.Value + (e.Y - HeaderHeight) / RowHeight;
			if (index >= _rows.Count)
				return;

			Node node = _rows[index];
			int indent = node.Level * Indent;
			// The whole Indent-wide slot at the node's level toggles, not just the drawn box, and
			// a toggle leaves selection and focus alone.
			if (node.Nodes.Count > 0 && e.X >= indent && e.X < indent + Indent)
			{
				node.Expanded = !node.Expanded;
				return;
			}
			_nodesSelection.Clear();
			_nodesSelection.Add(node);
			FocusedNode = node;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (!_vScrollBar.Visible)
				return;
			// Each 120-unit wheel notch moves MouseWheelScrollLines rows; for example, a Delta of
			// -120 with 3 lines scrolls down 3 rows, clamped to the last full page.
			int value = _vScrollBar.Value - e.Delta / 120 * SystemInformation.MouseWheelScrollLines;
			_vScrollBar.Value = Math.Max(0, Math.Min(value, _rows.Count - VisibleRowCount));
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// A new height changes how many rows fit.
			UpdateScrollBar();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// The focus rectangle depends on Focused, so gaining focus repaints.
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// The same holds for losing focus, which removes the rectangle.
			Invalidate();
		}
	}
}
