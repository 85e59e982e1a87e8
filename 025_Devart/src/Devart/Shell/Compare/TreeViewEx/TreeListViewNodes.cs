/*
 * Root node collection of a TreeListView that batches layout work. BeginUpdate and EndUpdate nest
 * through a counter, and only the outermost EndUpdate calls the owner's RecalcLayout. Expand
 * notifications are not forwarded while an update is open or in design mode. Clearing or removing
 * nodes also takes them, with all their descendants, out of the owner's selection and focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Devart.Common;

namespace Devart.Shell.Compare.TreeViewEx
{
	public class TreeListViewNodes : NodeCollection
	{
		private TreeListView _owner;
		private int _updateCount;

		public TreeListViewNodes(TreeListView owner)
			: base(null)
		{
			_owner = owner;
		}

		public bool IsInUpdate
		{
			get { return (_updateCount > 0); }
		}

		public void BeginUpdate()
		{
			_updateCount++;
		}

		public void EndUpdate()
		{
			// An unmatched EndUpdate is ignored, so the counter never goes below zero.
			if (_updateCount == 0)
				return;
			_updateCount--;

			// If we're not updating any more recalc all rows.
			if (!IsInUpdate)
				_owner.RecalcLayout();
		}

		public override void Clear()
		{
			// Wrapping the whole clear in an update means RecalcLayout runs once, after the
			// selection and focus are reset, unless an outer update is still open.
			BeginUpdate();

			base.Clear();

			_owner.NodesSelection.Clear();
			_owner.FocusedNode = null;

			EndUpdate();
		}

		public override void NodetifyBeforeExpand(Node nodeToExpand, bool expanding)
		{
			if (_owner.IsDesignMode())
				return;

			if (IsInUpdate)
				return;

			_owner.NotifyBeforeNodeExpand(nodeToExpand, expanding);
		}

		public override void NodetifyAfterExpand(Node nodeToExpand, bool expanded)
		{
			if (_owner.IsDesignMode())
				return;

			if (IsInUpdate)
				return;

			_owner.NotifyAfterNodeExpand(nodeToExpand, expanded);
		}

		public override void NotifyRemoveNode(Node nodeToRemove)
		{
			base.NotifyRemoveNode(nodeToRemove);

			// Recurses over the children so that no descendant of a removed node stays selected or
			// focused.
			foreach (Node node in nodeToRemove.Nodes)
			{
				NotifyRemoveNode(node);
			}

			if (_owner.NodesSelection.Contains(nodeToRemove))
				_owner.NodesSelection.Remove(nodeToRemove);

			if (_owner.FocusedNode == nodeToRemove)
				_owner.FocusedNode = null;
		}

		#region Internal
		protected override void UpdateNodeCount(int oldvalue, int newvalue)
		{
			// Each node count change ends with a layout recalc, unless an outer update is open.
			BeginUpdate();
			base.UpdateNodeCount(oldvalue, newvalue);
			EndUpdate();
		}

		protected override int GetFieldIndex(string fieldname)
		{
			TreeListColumn col = _owner.Columns[fieldname];
			if (col != null)
				return col.Index;
			// Returns -1 for a field name that has no matching column.
			return -1;
		}
		#endregion
	}
}
