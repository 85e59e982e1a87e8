/*
 * Lets the user choose a folder from whatever an IFileSystemBrowserProvider exposes. The
 * constructor adds one node per root. A node's subfolders are loaded only when it is first
 * expanded, and a placeholder child marks it as not yet loaded. Selecting a node copies its path,
 * kept in Tag, into the text box, and that text is what SelectedPath returns; a typed path comes
 * back exactly as typed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Devart.Shell.Controls
{
    /// <summary>
    /// Picks a folder of the provider's file system: a tree of its folders (a node's children read
    /// as it is expanded) and the path chosen, which can be typed unless IsReadOnlySelectedPath.
    /// </summary>
    public class FolderBrowserForm : Form
    {
        private readonly IFileSystemBrowserProvider provider;
        private readonly TreeView tvFolders = new TreeView { Name = "tvFolders", Dock = DockStyle.Fill, HideSelection = false };
        private readonly TextBox edPath = new TextBox { Name = "edPath", Dock = DockStyle.Bottom };

        public FolderBrowserForm(IFileSystemBrowserProvider provider, string path)
        {
            this.provider = provider;
            Text = ShellSR.BrowseFolder;
            Size = new System.Drawing.Size(400, 460);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            var btOk = new Button { Name = "btOk", Text = GlossaryRes.OkButton, DialogResult = DialogResult.OK, AutoSize = true };
            var btCancel = new Button { Name = "btCancel", Text = GlossaryRes.CancelButton, DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { btCancel, btOk });
            // Docking follows the reverse of the order of addition: the buttons, added last, take
            // the bottom edge first, the path box sits above them, and the tree fills the rest.
            Controls.Add(tvFolders);
            Controls.Add(edPath);
            Controls.Add(buttons);
            AcceptButton = btOk;
            CancelButton = btCancel;
            foreach (string root in provider.GetRoots())
            {
                tvFolders.Nodes.Add(CreateNode(root, root));
            }
            tvFolders.BeforeExpand += (s, e) => LoadChildren(e.Node);
            tvFolders.AfterSelect += (s, e) => edPath.Text = (string)e.Node.Tag;
            // Sets only the text box; no tree node is selected to match it.
            SelectedPath = path;
        }

        public bool IsReadOnlySelectedPath
        {
            get => edPath.ReadOnly;
            set => edPath.ReadOnly = value;
        }

        public string SelectedPath
        {
            get => edPath.Text;
            set => edPath.Text = value ?? string.Empty;
        }

        /// <summary>
        /// The untagged empty child makes the expand glyph appear before the node's subfolders are
        /// known.
        /// </summary>
        private TreeNode CreateNode(string text, string path)
        {
            var node = new TreeNode(text) { Tag = path };
            node.Nodes.Add(new TreeNode());
            return node;
        }

        private void LoadChildren(TreeNode node)
        {
            // Only a node whose sole child is the untagged placeholder still needs loading. A
            // loaded node has tagged children or none at all, so it is never read twice.
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
            {
                return;
            }
            node.Nodes.Clear();
            try
            {
                // OrderBy reads the whole listing before yielding, so a failure while listing adds
                // no nodes. The placeholder is already gone, so the node stays empty and is not
                // retried.
                foreach (string directory in provider.GetDirectories((string)node.Tag).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
                {
                    node.Nodes.Add(CreateNode(Path.GetFileName(directory), directory));
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
