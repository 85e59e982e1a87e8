/*
 * Builds a modal dialog: a category tree on the left, the page area filling the rest, and OK and
 * Cancel at the bottom. ShowPage creates pages lazily and keeps them in _loaded. All pages live in
 * one panel and only the selected one is visible, so edits on hidden pages survive switching.
 * Apply asks every loaded page to validate before any page applies, and only then closes with OK.
 * FormClosed discards the changes of every loaded page on any other result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Devart.Shell
{
    /// <summary>
    /// Tools › Options: the exported option pages, by category and order. A page is created and
    /// loaded when first shown; OK validates and applies the loaded pages, Cancel discards them.
    /// </summary>
    public class OptionsDialog : Form
    {
        /// <summary>
        /// With HideSelection off, the current page stays highlighted while focus is inside the
        /// page.
        /// </summary>
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Left, Width = 200, HideSelection = false };
        private readonly Panel _pagePanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
        /// <summary>
        /// Pages in the order they were first shown; only these are validated, applied or
        /// discarded, so pages never opened are never touched.
        /// </summary>
        private readonly List<BaseOptionsControl> _loaded = new List<BaseOptionsControl>();

        public OptionsDialog()
        {
            Text = "Options";
            Size = new Size(800, 500);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK has no DialogResult, so the form stays open until Apply succeeds; Cancel closes
            // at once.
            var ok = new Button { Text = "OK" };
            ok.Click += (s, e) => Apply();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            // The fill panel is added first so that the tree and button row, added later, are
            // docked before it and it takes the remaining space.
            Controls.Add(_pagePanel);
            Controls.Add(_tree);
            Controls.Add(buttons);
            FillTree();
            // The handler is attached after FillTree, so the first selection below raises it and
            // shows the first page.
            _tree.AfterSelect += (s, e) => ShowPage(e.Node);
            // Cancel, Escape and the close box all lead here without OK, so every loaded page
            // discards its changes.
            FormClosed += (s, e) => { if (DialogResult != DialogResult.OK) _loaded.ForEach(p => p.DiscardChanges()); };
            if (_tree.Nodes.Count > 0)
                _tree.SelectedNode = _tree.Nodes[0];
        }

        private void FillTree()
        {
            var pages = ServiceManager.Exports.Select(t => (Type: t, Page: t.GetCustomAttribute<OptionPageAttribute>()))
                .Where(p => p.Page != null && (string.IsNullOrEmpty(p.Page.Feature) || ServiceManager.Features.IsAvailable(p.Page.Feature))).ToList();
            // Only the first category attribute found per category name is kept; it supplies that
            // category's order and caption.
            var categories = pages.SelectMany(p => p.Type.GetCustomAttributes<OptionPageCategoryAttribute>()).GroupBy(c => c.Category).ToDictionary(g => g.Key, g => g.First());
            // Categories without an attribute sort last and show their raw name.
            foreach (var category in pages.GroupBy(p => p.Page.Category).OrderBy(g => categories.TryGetValue(g.Key, out var c) ? c.Order : int.MaxValue))
            {
                var node = _tree.Nodes.Add(categories.TryGetValue(category.Key, out var c) ? ResourceText.Get(c.Resource, c.Name) : category.Key);
                foreach (var page in category.OrderBy(p => p.Page.Order))
                    node.Nodes.Add(new TreeNode(ResourceText.Get(page.Page.Resource, page.Page.Name)) { Tag = page.Type });
            }
            _tree.ExpandAll();
        }

        /// <summary>
        /// A category shows its first page.
        /// </summary>
        private void ShowPage(TreeNode node)
        {
            // Only page nodes carry a Type in Tag; selecting a category node selects its first
            // child, which raises AfterSelect again for that child.
            if (!(node.Tag is Type type))
            {
                if (node.Nodes.Count > 0)
                    _tree.SelectedNode = node.Nodes[0];
                return;
            }
            BaseOptionsControl page = _loaded.FirstOrDefault(p => p.GetType() == type);
            if (page == null)
            {
                page = (BaseOptionsControl)Activator.CreateInstance(type, true);
                page.Dock = DockStyle.Fill;
                page.LoadToControls();
                _loaded.Add(page);
                _pagePanel.Controls.Add(page);
            }
            // Other loaded pages are hidden rather than removed, so their controls keep their
            // edits.
            foreach (Control control in _pagePanel.Controls)
                control.Visible = control == page;
        }

        private void Apply()
        {
            foreach (BaseOptionsControl page in _loaded)
            {
                try
                {
                    // A page that returns false or throws MessageException stops Apply; only the
                    // exception shows a warning.
                    if (page.ValidateControls())
                        continue;
                }
                catch (MessageException ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Selects the failing page's node so the user lands on it; no page is applied.
                _tree.SelectedNode = _tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => (Type)n.Tag == page.GetType());
                return;
            }
            _loaded.ForEach(p => p.ApplyChanges());
            DialogResult = DialogResult.OK;
        }
    }
}
