using System.Collections.Generic;

namespace Devart.SytaTor.Documenter.ViewModel
{
	/// <summary>
	/// A node of the Documenter document's trees: a documentation object (or a section of them)
	/// with its caption, image and check box.
	/// </summary>
	public class TreeNodeViewModel
	{
		public TreeNodeViewModel(string text, bool hasChildren)
		{
			Text = text;
			HasChildren = hasChildren;
		}

		public string Text { get; }

		/// <summary>
		/// Whether the node shows as expandable.
		/// </summary>
		public bool HasChildren { get; }

		public DocModel DocModel { get; set; }

		public int ImageIndex { get; set; } = -1;

		public bool Checked { get; set; }

		/// <summary>
		/// Whether the tree's filter may hide the node.
		/// </summary>
		public bool AllowFilter { get; set; } = true;

		public IList<TreeNodeViewModel> Nodes { get; } = new List<TreeNodeViewModel>();

		public bool HasNodes => Nodes.Count > 0;
	}
}
