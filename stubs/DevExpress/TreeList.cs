// Stands in for DevExpress's DevExpress.XtraTreeList.TreeList (DevExpress is not to be used): a WinForms
// tree view, one line a node showing the node's first value, with a check box a node while
// OptionsView.ShowCheckBoxes is set. AfterCheckNode follows the user's checks only; setting a node's
// CheckState, CheckAll and UncheckAll raise none.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeView _treeView;
        private readonly List<TreeListNode> _nodesById = new List<TreeListNode>();
        private object _selectImageList;
        private bool _showingChecked;

        public TreeList()
        {
            _treeView = new TreeView
            {
                Dock = DockStyle.Fill,
                HideSelection = false,
                FullRowSelect = true
            };
            _treeView.AfterCheck += (s, e) =>
            {
                if (_showingChecked)
                {
                    return;
                }
                var node = (TreeListNode)e.Node.Tag;
                node.SetCheckedByUser(e.Node.Checked);
                AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
            };
            Controls.Add(_treeView);
            // The focus goes to the tree view.
            SetStyle(ControlStyles.Selectable, false);
            Columns = new TreeListColumnCollection();
            Nodes = new TreeListNodes(_treeView.Nodes);
            OptionsBehavior = new TreeListOptionsBehavior();
            OptionsView = new TreeListOptionsView(_treeView);
        }

        public event NodeEventHandler AfterCheckNode;

        public TreeListColumnCollection Columns { get; }

        public TreeListNodes Nodes { get; }

        public TreeListOptionsBehavior OptionsBehavior { get; }

        public TreeListOptionsView OptionsView { get; }

        /// <summary>
        /// The nodes' images: an ImageList (the tree view takes no other kind).
        /// </summary>
        public object SelectImageList
        {
            get => _selectImageList;
            set
            {
                _selectImageList = value;
                _treeView.ImageList = value as ImageList;
            }
        }

        /// <summary>
        /// nodeData: the node's values, one a column (an object[]; another object is one value).
        /// parentNodeId: the Id of the node to add it under (nodes are numbered from 0 as they are
        /// appended), -1 for the top level. The tree view's check boxes are its state images, so
        /// stateImageIndex is not used.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex, CheckState checkState)
        {
            object[] values = nodeData as object[] ?? new[] { nodeData };
            var treeNode = new TreeNode(values.Length == 0 ? string.Empty : Convert.ToString(values[0]))
            {
                ImageIndex = imageIndex,
                SelectedImageIndex = selectImageIndex
            };
            var node = new TreeListNode(this, _nodesById.Count, values, treeNode);
            _nodesById.Add(node);
            if (parentNodeId >= 0 && parentNodeId < _nodesById.Count - 1)
            {
                _nodesById[parentNodeId].TreeNode.Nodes.Add(treeNode);
            }
            else
            {
                _treeView.Nodes.Add(treeNode);
            }
            node.CheckState = checkState;
            return node;
        }

        /// <summary>
        /// The checked nodes (not the grayed ones) at every level, in the tree's order.
        /// </summary>
        public List<TreeListNode> GetAllCheckedNodes()
        {
            var nodes = new List<TreeListNode>();
            AddCheckedNodes(_treeView.Nodes, nodes);
            return nodes;
        }

        public void CheckAll()
        {
            SetAllNodes(CheckState.Checked);
        }

        public void UncheckAll()
        {
            SetAllNodes(CheckState.Unchecked);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void ShowChecked(TreeListNode node, bool isChecked)
        {
            if (node.TreeNode.Checked == isChecked)
            {
                return;
            }
            _showingChecked = true;
            try
            {
                node.TreeNode.Checked = isChecked;
            }
            finally
            {
                _showingChecked = false;
            }
        }

        private static void AddCheckedNodes(TreeNodeCollection treeNodes, List<TreeListNode> nodes)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                var node = (TreeListNode)treeNode.Tag;
                if (node.CheckState == CheckState.Checked)
                {
                    nodes.Add(node);
                }
                AddCheckedNodes(treeNode.Nodes, nodes);
            }
        }

        private void SetAllNodes(CheckState checkState)
        {
            foreach (TreeListNode node in _nodesById)
            {
                node.CheckState = checkState;
            }
        }
    }

    public class TreeListOptionsBehavior
    {
        internal TreeListOptionsBehavior()
        {
        }

        /// <summary>
        /// Kept only: the stand-in edits no cell in place (its check boxes work either way).
        /// </summary>
        public bool Editable { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        private readonly TreeView _treeView;

        internal TreeListOptionsView(TreeView treeView)
        {
            _treeView = treeView;
        }

        public bool ShowCheckBoxes
        {
            get => _treeView.CheckBoxes;
            set => _treeView.CheckBoxes = value;
        }

        /// <summary>
        /// Whether the top-level nodes have lines and expand buttons.
        /// </summary>
        public bool ShowRoot
        {
            get => _treeView.ShowRootLines;
            set => _treeView.ShowRootLines = value;
        }

        /// <summary>
        /// Kept only, as are ShowHorzLines, ShowVertLines and ShowIndicator: the tree view has no
        /// column headers, grid lines or indicator column.
        /// </summary>
        public bool ShowColumns { get; set; } = true;

        public bool ShowHorzLines { get; set; } = true;

        public bool ShowVertLines { get; set; } = true;

        public bool ShowIndicator { get; set; } = true;
    }
}
