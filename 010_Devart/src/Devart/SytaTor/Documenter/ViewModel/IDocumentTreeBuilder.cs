namespace Devart.SytaTor.Documenter.ViewModel
{
	/// <summary>
	/// Builds the document tree of a documentation's root; with filters, only the databases they
	/// name are checked.
	/// </summary>
	public interface IDocumentTreeBuilder
	{
		TreeViewModel Build(DocModel root, string[] treeFilters);
	}
}
