namespace Devart.SytaTor.Documenter.ViewModel
{
	/// <summary>
	/// Builds the tree of a described database's objects under the node.
	/// </summary>
	public interface IDatabaseTreeBuilder
	{
		void Build(TreeNodeViewModel node, IDocModel root);
	}
}
