using System.Collections.Generic;
using System.Linq;
using Devart.Shell.Common;

namespace Devart.SytaTor.DeclarationRepository
{
	/// <summary>
	/// A kind of name and the kinds its members may be (ChildrenMask, the union of the children's
	/// types).
	/// </summary>
	public class TypesTreeNode
	{
		private readonly List<TypesTreeNode> children = new List<TypesTreeNode>();

		public TypesTreeNode(BitSet type)
		{
			Type = type;
		}

		public BitSet Type { get; }

		public TypesTreeNode Parent { get; private set; }

		public IList<TypesTreeNode> Children => children;

		public BitSet ChildrenMask { get; private set; }

		public TypesTreeNode Add(TypesTreeNode child)
		{
			child.Parent = this;
			children.Add(child);
			ChildrenMask |= child.Type;
			return child;
		}

		/// <summary>
		/// The node of this kind itself or under it, nearest first; null when there is none.
		/// </summary>
		public TypesTreeNode Find(BitSet type)
		{
			if (Type == type)
			{
				return this;
			}
			return children.Select(c => c.Find(type)).FirstOrDefault(n => n != null);
		}
	}
}
