// Stands in for DevExpress's DevExpress.XtraTreeList.Nodes.TreeListNode and its collection (DevExpress is
// not to be used): a TreeList's node, backed by a WinForms tree node, with its values (one a column),
// tag and check state. A grayed node shows unchecked, as the tree view has no grayed box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly TreeList _owner;
        private readonly object[] _values;
        private CheckState _checkState;

        internal TreeListNode(TreeList owner, int id, object[] values, TreeNode treeNode)
        {
            _owner = owner;
            Id = id;
            _values = values;
            TreeNode = treeNode;
            treeNode.Tag = this;
        }

        public object Tag { get; set; }

        public CheckState CheckState
        {
            get => _checkState;
            set
            {
                _checkState = value;
                _owner.ShowChecked(this, value == CheckState.Checked);
            }
        }

        internal int Id { get; }

        internal TreeNode TreeNode { get; }

        /// <summary>
        /// The node's value in the column, as text; empty when the node has no value there.
        /// </summary>
        public string GetDisplayText(TreeListColumn column)
        {
            int index = column.AbsoluteIndex;
            return index < _values.Length ? Convert.ToString(_values[index]) : string.Empty;
        }

        /// <summary>
        /// The user checked or unchecked the node in the tree view, which shows it already.
        /// </summary>
        internal void SetCheckedByUser(bool isChecked)
        {
            _checkState = isChecked ? CheckState.Checked : CheckState.Unchecked;
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeNodeCollection _treeNodes;

        internal TreeListNodes(TreeNodeCollection treeNodes)
        {
            _treeNodes = treeNodes;
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            foreach (TreeNode treeNode in _treeNodes)
            {
                yield return (TreeListNode)treeNode.Tag;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
